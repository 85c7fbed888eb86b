/*
 * Combines a fade-in and a whirl-in on the same element into one composed animation. An
 * acceleration ratio of 0.3 and a deceleration ratio of 0.7 make the motion slow toward its end.
 * Only the owner constructor builds the children; the internal parameterless one adds none.
 */
namespace Sytazo.Paint.Animation.Effects.Animations.Extensions
{
    using System.Windows;

    using Sytazo.Paint.Framework;
    using Sytazo.Paint.Framework.Animations;

    public class WhirlFadeInAnimation : ComposedAnimation
    {
        internal WhirlFadeInAnimation() {}

        public WhirlFadeInAnimation(Element owner) : base(owner)
        {
            Initialize(owner);
        }

        private void Initialize(Element owner)
        {
            AccelerationRatio = 0.3;
            DecelerationRatio = 0.7;

            // Duration and both ratios are copied once at construction, so each child keeps the
            // values this object had when Initialize ran.
            FadeInAnimation fadeInAnimation = new(owner)
                                              {
                                                  Duration          = Duration,
                                                  AccelerationRatio = AccelerationRatio,
                                                  DecelerationRatio = DecelerationRatio,
                                              };
            WhirlInAnimation whirlInAnimation = new(owner)
                                                {
                                                    Duration          = Duration,
                                                    AccelerationRatio = AccelerationRatio,
                                                    DecelerationRatio = DecelerationRatio,
                                                };
            // Clearing first ensures that exactly these two children are present.
            Children.Clear();
            Children.Add(fadeInAnimation);
            Children.Add(whirlInAnimation);
        }
    }
}
