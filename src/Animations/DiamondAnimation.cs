/*
 * Builds a diamond-lattice reveal. The owner's OpacityMask becomes a tiled drawing brush, and a
 * single animation rotates the white square inside each tile. The tiles are mirrored, so the
 * rotating corners form diamonds. OnCompleted restores the previous mask, and only Effect is added
 * to the save info.
 */
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Animation;
using Sytazo.Paint.Framework.Animations;
using Rect = System.Windows.Rect;

namespace Sytazo.Paint.Animation.Effects.Animations
{
    /// <summary>
    /// 晶格动画
    /// </summary>
    public class DiamondAnimation : DirectAnimation
    {
        internal DiamondAnimation()
        {
        }
        public DiamondAnimation(UIElement owner) : base(owner)
        {
        }

        /// <summary>
        /// Gives the tile size in device-independent pixels. The setter raises change notification
        /// on every assignment, including an unchanged value.
        /// </summary>
        private Size _diamondSize = new Size(15, 15);
        public Size DiamondSize
        {
            get => _diamondSize;
            set
            {
                _diamondSize = value;
                OnPropertyChanged(nameof(DiamondSize));
            }
        }

        private AnimationEffect _effect;
        public AnimationEffect Effect
        {
            get => _effect;
            set
            {
                if (_effect == value)
                {
                    return;
                }
                _effect = value;
                OnPropertyChanged(nameof(Effect));
            }
        }
        
        /// <summary>
        /// Holds the mask in place before the effect; InitializeStoryboard sets it and OnCompleted
        /// restores it.
        /// </summary>
        private Brush _oldOpacityMask;
        
        protected override void InitializeStoryboard()
        {
            
            // Each tile is DiamondSize pixels and shows the drawing's 0..1 square. FlipXY mirrors
            // neighbouring tiles, so the rotating corner at (1,1) meets its mirrored copies and
            // forms diamond shapes.
            var brush = new DrawingBrush
            {
                ViewportUnits = BrushMappingMode.Absolute,
                Viewport = new Rect(0, 0, DiamondSize.Width, DiamondSize.Height),
                TileMode = TileMode.FlipXY,
                Viewbox = new Rect(0, 0, 1, 1),
                ViewboxUnits = BrushMappingMode.Absolute,
                Drawing = new GeometryDrawing
                {
                    Brush = Brushes.White,
                    Geometry = new RectangleGeometry(new Rect(-1, -1, 2, 2))
                    {
                        Transform = new RotateTransform
                        {
                            CenterX = 1,
                            CenterY = 1,
                            Angle = 90,
                        },
                    }
                }
            };
            
            // The mask is captured only when not already animating, so a rebuild mid-run keeps the
            // original mask.
            if (!IsAnimating)
                _oldOpacityMask = Owner.OpacityMask;
            Owner.OpacityMask = brush;

            var rotateAngleAnimation = new DoubleAnimation
            {
                Duration = Duration,
                AccelerationRatio = AccelerationRatio,
                DecelerationRatio = DecelerationRatio,
            };

            // Trace of the rotation about (1,1). At 90 the 2×2 rectangle maps to x 1..3 and y
            // -1..1, touching the 0..1 viewbox only along x = 1, so the tile is transparent. At 0
            // it spans -1..1 and covers the viewbox, so the tile is white. LightToDark runs from
            // 90 to 0; any other effect runs from 0 to 90.
            rotateAngleAnimation.From = Effect == AnimationEffect.LightToDark ? 90 : 0;
            rotateAngleAnimation.To = Effect == AnimationEffect.LightToDark ? 0 : 90;

            Storyboard.SetTarget(rotateAngleAnimation, Owner);
            // The path walks Drawing, Geometry and Transform as those exact types. Changing any of
            // them in the brush above breaks the target.
            Storyboard.SetTargetProperty(rotateAngleAnimation,
                new PropertyPath(
                    "OpacityMask.(DrawingBrush.Drawing).(GeometryDrawing.Geometry).(RectangleGeometry.Transform).(RotateTransform.Angle)"));

            CustomStoryboard.Children.Clear();
            CustomStoryboard.Children.Add(rotateAngleAnimation);
        }

        protected override void OnCompleted()
        {
            // Removes any running mask animation before reassigning the saved mask, then lets the
            // base finish.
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
        /// Effect is applied only when saved; base data follows.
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
