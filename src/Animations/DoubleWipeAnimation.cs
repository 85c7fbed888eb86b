/*
 * Builds a two-sided wipe. Two linear gradients are layered in one drawing brush used as the
 * owner's OpacityMask. Each gradient is rotated about an opposite corner, so their white halves
 * sweep toward the diagonal together. Two angle animations with the same timing and range drive
 * the rotations. OnCompleted restores the previous mask, and Effect is stored in the save info.
 */
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Animation;
using Sytazo.Paint.Framework.Animations;

namespace Sytazo.Paint.Animation.Effects.Animations
{
    /// <summary>
    /// 双向拉幕
    /// </summary>
    public class DoubleWipeAnimation : DirectAnimation
    {
        internal DoubleWipeAnimation()
        {
        }
        public DoubleWipeAnimation(UIElement owner) : base(owner)
        {
        }

        private AnimationEffect _effect;
        public AnimationEffect Effect
        {
            get => _effect;
            set
            {
                if (_effect != value)
                {
                    _effect = value;
                    OnPropertyChanged(nameof(Effect));
                }
            }
        }
        
        /// <summary>
        /// Holds the mask in place before the effect; InitializeStoryboard sets it and OnCompleted
        /// restores it.
        /// </summary>
        private Brush _oldOpacityMask;
        
        protected override void InitializeStoryboard()
        {
            // The default Pad spread colours everything before offset 0 white and everything past
            // 0.1 transparent, leaving a soft edge 0.1 wide.
            var s0 = new GradientStop
            {
                Offset = 0,
                Color = Colors.White,
            };
            var s1 = new GradientStop
            {
                Offset = 0.1,
                Color = Colors.Transparent,
            };

            // brush0 runs left to right and rotates about the default centre (0,0), the top-left
            // corner of the unit square. At angle 0 only a strip 0.1 wide at the left edge is
            // white.
            var brush0 = new LinearGradientBrush
            {
                StartPoint = new Point(0, 0),
                EndPoint = new Point(1, 0),
                Transform = new RotateTransform(),
                GradientStops = new GradientStopCollection
                {
                    s0,
                    s1,
                },
            };

            var s3 = new GradientStop
            {
                Offset = 0,
                Color = Colors.White,
            };
            var s4 = new GradientStop
            {
                Offset = 0.1,
                Color = Colors.Transparent,
            };

            // brush1 mirrors brush0. It runs right to left along the bottom edge and rotates about
            // (1,1), the bottom-right corner, so at angle 0 only a strip at the right edge is
            // white.
            var brush1 = new LinearGradientBrush
            {
                StartPoint = new Point(1, 1),
                EndPoint = new Point(0, 1),
                Transform = new RotateTransform
                {
                    CenterX = 1,
                    CenterY = 1,
                },
                GradientStops = new GradientStopCollection
                {
                    s3,
                    s4,
                },
            };

            // Both brushes paint the same unit square. The layered mask is therefore opaque
            // wherever either one is white, and the DrawingBrush stretches that square over the
            // element.
            var brush = new DrawingBrush
            {
                Drawing = new DrawingGroup
                {
                    Children = new DrawingCollection
                    {
                        new GeometryDrawing
                        {
                            Brush = brush0,
                            Geometry = new RectangleGeometry(new Rect(0, 0, 1, 1)),
                        },
                        new GeometryDrawing
                        {
                            Brush = brush1,
                            Geometry = new RectangleGeometry(new Rect(0, 0, 1, 1)),
                        }
                    }
                }
            };
            
            // The mask is saved only outside a run, so a rebuild does not store this brush.
            if (!IsAnimating)
                _oldOpacityMask = Owner.OpacityMask;
            Owner.OpacityMask = brush;
            
            var s0a = new DoubleAnimation
            {
                Duration = Duration,
                AccelerationRatio = AccelerationRatio,
                DecelerationRatio = DecelerationRatio,
            };
            
            var s1a = new DoubleAnimation
            {
                Duration = Duration,
                AccelerationRatio = AccelerationRatio,
                DecelerationRatio = DecelerationRatio,
            };

            // Worked trace at -45: brush0 is white below the diagonal from (0,0) to (1,1), where y
            // ≥ x, for example (0.2,0.8). brush1 is white above it, so together they cover the
            // whole element; at 0 only the two edge strips are white. LightToDark goes from 0 to
            // -45 and DarkToLight from -45 to 0, with both brushes in step.
            switch (Effect)
            {
                case AnimationEffect.LightToDark:
                    s0a.From = 0;
                    s0a.To = -45;
                    s1a.From = 0;
                    s1a.To = -45;
                    break;
                case AnimationEffect.DarkToLight:
                    s0a.From = -45;
                    s0a.To = 0;
                    s1a.From = -45;
                    s1a.To = 0;
                    break;
            }

            Storyboard.SetTarget(s0a, Owner);
            // Children[0] and Children[1] follow the order of the DrawingCollection above.
            // Swapping the drawings swaps which brush each animation turns.
            Storyboard.SetTargetProperty(s0a, new PropertyPath("OpacityMask.Drawing.Children[0].Brush.Transform.Angle"));

            Storyboard.SetTarget(s1a, Owner);
            Storyboard.SetTargetProperty(s1a, new PropertyPath("OpacityMask.Drawing.Children[1].Brush.Transform.Angle"));

            CustomStoryboard.Children.Clear();
            CustomStoryboard.Children.Add(s0a);
            CustomStoryboard.Children.Add(s1a);
        }

        protected override void OnCompleted()
        {
            // Removes the mask animation, then restores the saved brush before base completion.
            Owner.BeginAnimation(UIElement.OpacityMaskProperty, null);
            Owner.OpacityMask = _oldOpacityMask;
            base.OnCompleted();
        }

        protected override AnimationSaveInfo GetSaveInfoData()
        {
            var saveInfo = base.GetSaveInfoData();
            saveInfo.Effect = Effect;

            return saveInfo;
        }

        /// <summary>
        /// A saved Effect is applied only if present, ahead of base data.
        /// </summary>
        protected override void SetSaveInfoData(AnimationSaveInfo saveInfo)
        {
            if (saveInfo.Effect.HasValue)
            {
                Effect = saveInfo.Effect.Value;
            }

            base.SetSaveInfoData(saveInfo);
        }
    }
}
