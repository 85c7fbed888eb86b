/*
 * Makes the owner blink by fading its Opacity from 1 to 0 and back, repeating enough times to fill
 * Duration. Magnitude picks the length of one fade, and RepeatTimes derives the count from
 * Duration and that length. FillBehavior.Stop lets the opacity return to its base value when the
 * storyboard ends.
 */
using System;
using System.Windows;
using System.Windows.Media.Animation;

namespace Sytazo.Paint.Animation.Effects.Animations
{
    public class FlickerAnimation : MagnitudeAnimation
    {
        /// <summary>
        /// Any magnitude other than Weak or Strong uses the medium length.
        /// </summary>
        protected TimeSpan OnceFlickerDuration
        {
            get
            {
                return Magnitude switch
                {
                    Framework.Animations.AnimationMagnitude.Weak => TimeSpan.FromMilliseconds(OnceWeakMilliseconds),
                    Framework.Animations.AnimationMagnitude.Strong => TimeSpan.FromMilliseconds(OnceStrongMilliseconds),
                    _ => TimeSpan.FromMilliseconds(OnceMediumMilliseconds),
                };
            }
        }

        public override double RepeatTimes
        {
            get
            {
                // Durations under 50 ms give a repeat count of 0.
                if (Duration.TotalMilliseconds < 50) return 0;

                double times = 1;

                switch (Magnitude)
                {
                    case Framework.Animations.AnimationMagnitude.Weak:
                        // Each repeat is one fade out plus the automatic reverse, hence the
                        // division by 2. With Duration 1000 ms and a 100 ms fade, this gives 5
                        // blinks. Magnitudes not listed keep times at 1.
                        times = Duration.TotalMilliseconds / OnceWeakMilliseconds / 2;
                        break;
                    case Framework.Animations.AnimationMagnitude.Medium:
                        times = Duration.TotalMilliseconds / OnceMediumMilliseconds / 2;
                        break;
                    case Framework.Animations.AnimationMagnitude.Strong:
                        times = Duration.TotalMilliseconds / OnceStrongMilliseconds / 2;
                        break;
                    default:
                        break;
                }

                // A count below 1 is raised to 1. Otherwise Math.Round rounds halves to even, so
                // 2.5 becomes 2.
                if (times < 1) return 1;

                return Math.Round(times);
            }
        }

        internal FlickerAnimation() 
        {
            IsFrequencyCompatibility = true;
        }

        public FlickerAnimation(UIElement owner) : base(owner) 
        {
            IsFrequencyCompatibility = true;
        }

        protected override void InitializeStoryboard()
        {
            // Duration here is one fade, not the whole animation: AutoReverse doubles each
            // iteration, and RepeatBehavior repeats it RepeatTimes times.
            var anim = new DoubleAnimation
            {
                Duration = OnceFlickerDuration,
                From = 1,
                To = 0,
                FillBehavior = FillBehavior.Stop,
                RepeatBehavior = new RepeatBehavior(RepeatTimes),
                AutoReverse = true,
                EasingFunction = new PowerEase() { EasingMode = EasingMode.EaseInOut }
            };

            Storyboard.SetTarget(anim, Owner);
            Storyboard.SetTargetProperty(anim, new PropertyPath("Opacity"));

            CustomStoryboard.Children.Clear();
            CustomStoryboard.Children.Add(anim);
        }

        protected override void OnCompleted()
        {
            // Nothing was saved at start, so only the opacity animation is removed.
            Owner.BeginAnimation(UIElement.OpacityProperty, null);
            base.OnCompleted();
        }
    }
}
