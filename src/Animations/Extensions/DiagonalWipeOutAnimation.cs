/*
 * Configures the base wipe as an exit effect that runs diagonally to the right. Both constructors
 * apply these settings, and all storyboard work is left to WipeAnimation.
 */
namespace Sytazo.Paint.Animation.Effects.Animations.Extensions
{
    using System.Windows;

    using Sytazo.Paint.Framework;
    using Sytazo.Paint.Framework.Animations;
    using Sytazo.Paint.Framework.Partial;

    public class DiagonalWipeOutAnimation : WipeAnimation
    {
        internal DiagonalWipeOutAnimation()
        {
            Initialize();
        }

        public DiagonalWipeOutAnimation(UIElement owner) : base(owner)
        {
            Initialize();
        }

        private void Initialize()
        {
            Effect            = AnimationEffect.Out;
            Orientation       = AnimationOrientation.DiagonalRight;
        }
    }
}
