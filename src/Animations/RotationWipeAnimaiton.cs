/*
 * Builds a rotating wipe. The owner's OpacityMask becomes a linear gradient, white at its start
 * edge, and a single animation turns that gradient about the element's top-left corner. The white
 * side sweeps over the element or away from it. OnCompleted removes the animation and restores the
 * earlier mask, and Effect is kept in the save info.
 */
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Animation;
using Sytazo.Paint.Framework.Animations;

namespace Sytazo.Paint.Animation.Effects.Animations
{
    /// <summary>
    /// 旋转拉幕
    /// </summary>
    public class RotationWipeAnimaiton : DirectAnimation
    {
        internal RotationWipeAnimaiton()
        {
        }
        public RotationWipeAnimaiton(UIElement owner) : base(owner)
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
        /// Holds the owner's mask before the effect; it is set in InitializeStoryboard and restored
        /// in OnCompleted.
        /// </summary>
        private Brush _oldOpacityMask;
        
        protected override void InitializeStoryboard()
        {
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

            // The gradient runs left to right, white at 0 and transparent from 0.1 on, with Pad
            // spread. The rotation uses the default centre (0,0), the top-left corner.
            var brush = new LinearGradientBrush
            {
                StartPoint = new Point(0, 0),
                EndPoint = new Point(1, 0),
                Transform = new RotateTransform
                {
                    Angle = 0,
                },
                GradientStops = new GradientStopCollection
                {
                    s0,
                    s1,
                },
            };

            // The mask is saved only when not animating, so a rebuild mid-run keeps the original
            // mask.
            if (!IsAnimating)
                _oldOpacityMask = Owner.OpacityMask;
            Owner.OpacityMask = brush;

            var rotateAngleAnimation = new DoubleAnimation
            {
                Duration = Duration,
                AccelerationRatio = AccelerationRatio,
                DecelerationRatio = DecelerationRatio,
            };

            // Trace: at 0 only a strip at the left edge is white. At -90 the gradient's white side
            // faces the whole element, since every point has y ≥ 0, so the mask is fully opaque.
            // LightToDark sweeps from 0 to -90 and DarkToLight from -90 to 0.
            switch (Effect)
            {
                case AnimationEffect.LightToDark:
                    rotateAngleAnimation.From = 0;
                    rotateAngleAnimation.To = -90;
                    break;
                case AnimationEffect.DarkToLight:
                    rotateAngleAnimation.From = -90;
                    rotateAngleAnimation.To = 0;
                    break;
            }

            Storyboard.SetTarget(rotateAngleAnimation, Owner);
            // The path reaches the brush's Transform directly, so the mask must remain a brush
            // whose Transform is a RotateTransform.
            Storyboard.SetTargetProperty(rotateAngleAnimation, new PropertyPath("OpacityMask.Transform.Angle"));

            CustomStoryboard.Children.Clear();
            CustomStoryboard.Children.Add(rotateAngleAnimation);
        }

        protected override void OnCompleted()
        {
            // Drops the mask animation so the saved brush, assigned next, is what shows.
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
        /// A saved Effect is applied only when present, before base data.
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
