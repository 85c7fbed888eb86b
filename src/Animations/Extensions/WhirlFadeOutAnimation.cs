/*
 * Combines a fade-out and a whirl-out on the same element into one composed animation. The ratios
 * are the reverse of the fade-in version, 0.7 then 0.3, so the motion speeds up toward its end.
 * Only the owner constructor builds the children; the internal parameterless one adds none.
 */
namespace Sytazo.Paint.Animation.Effects.Animations.Extensions
{
    using System.Windows;

    using Sytazo.Paint.Framework;
    using Sytazo.Paint.Framework.Animations;

    public class WhirlFadeOutAnimation : ComposedAnimation
    {
        internal WhirlFadeOutAnimation() {}

        public WhirlFadeOutAnimation(Element owner) : base(owner)
        {
            Initialize(owner);
        }

        private void Initialize(Element owner)
        {
            AccelerationRatio = 0.7;
            DecelerationRatio = 0.3;

            // Each child copies Duration and both ratios once here, so later changes to this
            // object do not reach the children through this code.
            FadeOutAnimation fadeOutAnimation = new(owner)
                                                {
                                                    Duration          = Duration,
                                                    AccelerationRatio = AccelerationRatio,
                                                    DecelerationRatio = DecelerationRatio,
                                                };
            WhirlOutAnimation whirlOutAnimation = new(owner)
                                                  {
                                                      Duration          = Duration,
                                                      AccelerationRatio = AccelerationRatio,
                                                      DecelerationRatio = DecelerationRatio,
                                                  };
            // Clearing first ensures that exactly these two children are present.
            Children.Clear();
            Children.Add(fadeOutAnimation);
            Children.Add(whirlOutAnimation);
        }
    }
}
