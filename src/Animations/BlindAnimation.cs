/*
 * Builds a blinds reveal for a WPF element. InitializeStoryboard replaces the owner's OpacityMask
 * with a striped gradient and fills CustomStoryboard with two animations that move the gradient
 * stops. OnCompleted drops the mask animation and puts the earlier mask back. Effect chooses which
 * stop leads and Direction chooses whether the stripes repeat across the width or the height. Both
 * values round-trip through the save-info overrides.
 */
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Animation;
using Sytazo.Paint.Framework.Animations;

namespace Sytazo.Paint.Animation.Effects.Animations
{
    /// <summary>
    /// 光影流动
    /// </summary>
    public class BlindAnimation : DirectAnimation
    {
        internal BlindAnimation()
        {
        }
        public BlindAnimation(UIElement owner) : base(owner)
        {
        }

        private AnimationEffect _effect;
        /// <summary>
        /// 动作效果：由暗到亮或由亮到暗
        /// </summary>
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

        private AnimationDirection _direction;
        [AnimationProperty(AnimationProperty.Direction)]
        public AnimationDirection Direction
        {
            get => _direction;
            set
            {
                if (_direction != value)
                {
                    _direction = value;
                    OnPropertyChanged(nameof(Direction));
                }
            }
        }
        
        /// <summary>
        /// Holds the mask the owner had before the effect. InitializeStoryboard writes it and
        /// OnCompleted assigns it back.
        /// </summary>
        private Brush _oldOpacityMask;
        
        protected override void InitializeStoryboard()
        {
            // Stop 0 is white, so it is opaque in the mask, and stop 1 is transparent. These
            // offsets are only defaults, because the Effect switch below rewrites them for both
            // known effects.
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

            // Repeat spread with a gradient vector one tenth of the bounding box long repeats the
            // white-to-transparent pattern ten times, giving ten stripes.
            var brush = new LinearGradientBrush
            {
                MappingMode = BrushMappingMode.RelativeToBoundingBox,
                SpreadMethod = GradientSpreadMethod.Repeat,
                GradientStops = new GradientStopCollection
                {
                    s0,
                    s1,
                },
            };

            // The mask is captured only when no run is in progress. Rebuilding the storyboard
            // mid-run therefore does not record this class's own brush as the mask to restore.
            if (!IsAnimating)
                _oldOpacityMask = Owner.OpacityMask;
            Owner.OpacityMask = brush;

            // Both offsets animate to 1 with identical timing and no From. Each one starts from
            // the offset set in the switch, so the band between the stops slides to the end of
            // every stripe.
            var s0a = new DoubleAnimation
            {
                To = 1,
                Duration = Duration,
                AccelerationRatio = AccelerationRatio,
                DecelerationRatio = DecelerationRatio,
            };
            var s1a = new DoubleAnimation
            {
                To = 1,
                Duration = Duration,
                AccelerationRatio = AccelerationRatio,
                DecelerationRatio = DecelerationRatio,
            };

            // In both cases the stop with the lower starting offset is held back 20 ms, so it
            // trails the other stop and their order is kept. A run lasts Duration plus 20 ms. For
            // LightToDark, white moves from 0 to 1 behind transparent moving from 0.1 to 1, so
            // white grows to fill each stripe.
            switch (Effect)
            {
                case AnimationEffect.LightToDark:
                    s0.Offset = 0;
                    s1.Offset = 0.1;
                    s0a.BeginTime = System.TimeSpan.FromMilliseconds(20);
                    break;
                case AnimationEffect.DarkToLight:
                    s0.Offset = 0.1;
                    s1.Offset = 0;
                    s1a.BeginTime = System.TimeSpan.FromMilliseconds(20);
                    break;
            }

            // Direction only sets the gradient vector. A value matched by neither case keeps WPF's
            // default vector from (0,0) to (1,1).
            switch (Direction)
            {
                case AnimationDirection.Vertical:
                    brush.StartPoint = new Point(0, 0);
                    brush.EndPoint = new Point(0, 0.1);
                    break;
                case AnimationDirection.Horizontal:
                    brush.StartPoint = new Point(0, 0);
                    brush.EndPoint = new Point(0.1, 0);
                    break;
            }

            // The paths index GradientStops by position in the collection. s0 must stay first and
            // s1 second in the brush initializer, or each animation drives the other stop.
            Storyboard.SetTarget(s0a, Owner);
            Storyboard.SetTargetProperty(s0a, new PropertyPath("OpacityMask.GradientStops[0].Offset"));

            Storyboard.SetTarget(s1a, Owner);
            Storyboard.SetTargetProperty(s1a, new PropertyPath("OpacityMask.GradientStops[1].Offset"));

            // Clearing first lets the storyboard be rebuilt many times without old children piling
            // up.
            CustomStoryboard.Children.Clear();
            CustomStoryboard.Children.Add(s0a);
            CustomStoryboard.Children.Add(s1a);
        }

        protected override void OnCompleted()
        {
            // Passing null removes any animation still applied to OpacityMask, so the restored
            // mask is not overridden by one.
            Owner.BeginAnimation(UIElement.OpacityMaskProperty, null);
            Owner.OpacityMask = _oldOpacityMask;
            base.OnCompleted();
        }

        protected override AnimationSaveInfo GetSaveInfoData()
        {
            var saveInfo = base.GetSaveInfoData();
            saveInfo.Effect = Effect;
            saveInfo.Direction = Direction;

            return saveInfo;
        }

        /// <summary>
        /// Only values present in the save info are applied; absent ones leave the current
        /// settings. Base data is applied after both properties.
        /// </summary>
        protected override void SetSaveInfoData(AnimationSaveInfo saveInfo)
        {
            if (saveInfo.Direction.HasValue)
            {
                Direction = saveInfo.Direction.Value;
            }

            if (saveInfo.Effect.HasValue)
            {
                Effect = saveInfo.Effect.Value;
            }

            base.SetSaveInfoData(saveInfo);
        }
    }
}
