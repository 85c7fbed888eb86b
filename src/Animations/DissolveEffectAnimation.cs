/*
 * Plays a dissolve shader transition. After the base constructor sets the 0 to 1 progress range,
 * the constructors install a DissolveTransitionEffect with a transparent input for EffectAnimation
 * to drive.
 */
using Sytazo.Paint.Animation.Effects.Shaders.Transition;
using System.Windows;

namespace Sytazo.Paint.Animation.Effects.Animations
{
    public class DissolveEffectAnimation : EffectAnimation
    {
        internal DissolveEffectAnimation()
        {
            Initialize();
        }

        public DissolveEffectAnimation(UIElement owner) : base(owner)
        {
            Initialize();
        }

        private void Initialize()
        {
            TransitionEffect = new DissolveTransitionEffect()
            {
                Input = TransparentBrush,
            };
        }
    }
}
