/*
 * Wipes its owner in or out by masking it with a two-stop LinearGradientBrush whose stops slide
 * from offset 0 to 1 across the element. Effect decides whether the opaque color leads (Open,
 * revealing) or trails (Close, hiding), and Orientation sets the direction the brush runs. The
 * owner's mask from before the first wipe is held in the OriginalOpacityMask attached property,
 * set when the storyboard is built and restored and cleared in OnCompleted. Effect and Orientation
 * are saved and loaded with the animation.
 */
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Animation;

using Sytazo.Paint.Framework.Animations;

namespace Sytazo.Paint.Animation.Effects.Animations
{
    public class WipeAnimation : DirectAnimation
    {
        private AnimationEffect _effect;
        public AnimationEffect Effect
        {
            get
            {
                return _effect;
            }
            set
            {
                // The notification fires only when the value actually differs; Orientation below
                // follows the same rule.
                if (_effect != value)
                {
                    _effect = value;
                    OnPropertyChanged("Effect");
                }
            }
        }

        private AnimationOrientation _orientation;
        [AnimationProperty(AnimationProperty.Orientation)]
        public AnimationOrientation Orientation
        {
            get
            {
                return _orientation;
            }
            set
            {
                if (_orientation != value)
                {
                    _orientation = value;
                    OnPropertyChanged("Orientation");
                }
            }
        }

        internal WipeAnimation()
        {
        }

        public WipeAnimation(UIElement owner) : base(owner)
        {
        }

        protected override void InitializeStoryboard()
        {
            // Both stops start at offset 0, so beyond that point the brush shows the second stop's
            // color. That color is transparent for Open and opaque for Close, so Open starts
            // hidden and Close starts visible.
            var opaque = new GradientStop(Colors.White, 0);
            var transparent = new GradientStop(Colors.Transparent, 0);

            var brush = new LinearGradientBrush();
            switch (Effect)
            {
                case AnimationEffect.Open:
                    brush.GradientStops.Add(opaque);
                    brush.GradientStops.Add(transparent);
                    break;
                case AnimationEffect.Close:
                    brush.GradientStops.Add(transparent);
                    brush.GradientStops.Add(opaque);
                    break;
            }

            ApplyOrientation(brush);

            // The attached property keeps the mask from before the first wipe. It is recorded only
            // while unset (a null mask is recorded too), so a wipe that starts before another
            // completes doesn't record the wipe brush as the original.
            if (Owner.ReadLocalValue(OriginalOpacityMaskProperty) == DependencyProperty.UnsetValue)
                SetOriginalOpacityMask(Owner, Owner.OpacityMask);

            Owner.OpacityMask = brush;

            // The inherited DelayTime is reassigned on every build and used only as the lag of the
            // first stop. The second stop starts at once, so it runs ahead, and the band between
            // the two stops forms a soft edge.
            DelayTime = TimeSpan.FromMilliseconds(50);
            var firstStopAnimation = new DoubleAnimation
            {
                From = 0,
                To = 1,
                BeginTime = DelayTime,
                Duration = Duration,
                AccelerationRatio = AccelerationRatio,
                DecelerationRatio = DecelerationRatio,
            };

            // Take a 1 s duration with no acceleration or deceleration. At 0.5 s the second stop
            // sits at 0.5 and the first at 0.45, so for Open the element is opaque up to 0.45,
            // fades out by 0.5 and is hidden beyond.
            var secondStopAnimation = new DoubleAnimation
            {
                From = 0,
                To = 1,
                BeginTime = TimeSpan.FromMilliseconds(0),
                Duration = Duration,
                AccelerationRatio = AccelerationRatio,
                DecelerationRatio = DecelerationRatio,
            };

            // The stop animations address GradientStops[0] and [1] by index, so the order set in
            // the Effect switch decides which color each one moves.
            Storyboard.SetTarget(firstStopAnimation, Owner);
            Storyboard.SetTargetProperty(firstStopAnimation, new PropertyPath("OpacityMask.GradientStops[0].Offset"));

            Storyboard.SetTarget(secondStopAnimation, Owner);
            Storyboard.SetTargetProperty(secondStopAnimation, new PropertyPath("OpacityMask.GradientStops[1].Offset"));

            CustomStoryboard.Children.Clear();
            CustomStoryboard.Children.Add(firstStopAnimation);
            CustomStoryboard.Children.Add(secondStopAnimation);
        }

        protected override void OnCompleted()
        {
            Owner.BeginAnimation(UIElement.OpacityMaskProperty, null);
            // Restores the recorded mask, which is null if none was set, then clears the attached
            // value so the next wipe records afresh.
            Owner.OpacityMask = GetOriginalOpacityMask(Owner);
            Owner.ClearValue(OriginalOpacityMaskProperty);

            base.OnCompleted();
        }

        protected override AnimationSaveInfo GetSaveInfoData()
        {
            var saveInfo = base.GetSaveInfoData();
            saveInfo.Effect = Effect;
            saveInfo.Orientation = Orientation;
            return saveInfo;
        }

        protected override void SetSaveInfoData(AnimationSaveInfo saveInfo)
        {
            if (saveInfo.Orientation.HasValue)
                Orientation = saveInfo.Orientation.Value;

            if (saveInfo.Effect.HasValue)
                Effect = saveInfo.Effect.Value;

            base.SetSaveInfoData(saveInfo);
        }

        /// <summary>
        /// Brush points are relative to the owner's bounds, 0 to 1 on each axis. The default runs
        /// left to right, and any orientation not listed keeps it.
        /// </summary>
        public void ApplyOrientation(LinearGradientBrush brush)
        {
            var start = new Point(0, 0);
            var end = new Point(1, 0);

            switch (Orientation)
            {
                case AnimationOrientation.Down:
                    end = new Point(0, 1);
                    break;
                case AnimationOrientation.Left:
                    start = new Point(1, 0);
                    end = new Point(0, 0);
                    break;
                case AnimationOrientation.Up:
                    start = new Point(0, 1);
                    end = new Point(0, 0);
                    break;
                case AnimationOrientation.DownRight:
                    end = new Point(1, 1);
                    break;
                // LeftDown runs from the top-right corner to the bottom-left, LeftUp from
                // bottom-right to top-left, and RightUp from bottom-left to top-right.
                case AnimationOrientation.LeftDown:
                    start = new Point(1, 0);
                    end = new Point(0, 1);
                    break;
                case AnimationOrientation.LeftUp:
                    start = new Point(1, 1);
                    end = new Point(0, 0);
                    break;
                case AnimationOrientation.RightUp:
                    start = new Point(0, 1);
                    end = new Point(1, 0);
                    break;
            }

            brush.StartPoint = start;
            brush.EndPoint = end;
        }

        #region 依赖属性

        /// <summary>
        /// Attached property that holds the owner's mask from before the wipe. It is registered on
        /// WipeAnimation but set on the owner element, and its default is null.
        /// </summary>
        public static readonly DependencyProperty OriginalOpacityMaskProperty =
            DependencyProperty.RegisterAttached("OriginalOpacityMask", typeof(Brush), typeof(WipeAnimation), new PropertyMetadata(null));

        public static void SetOriginalOpacityMask(DependencyObject element, Brush value)
        {
            element.SetValue(OriginalOpacityMaskProperty, value);
        }

        public static Brush GetOriginalOpacityMask(DependencyObject element)
        {
            return (Brush)element.GetValue(OriginalOpacityMaskProperty);
        }

        #endregion
    }
}
