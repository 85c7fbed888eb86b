/*
 * Plays a ripple shader transition. The constructors set a RippleTransitionEffect with a
 * transparent input, and EffectAnimation drives its Progress, from 0 to 1 by default.
 */
using Microsoft.Expression.Media.Effects;
using System.Windows;

namespace Sytazo.Paint.Animation.Effects.Animations
{
    public class RippleEffectAnimation : EffectAnimation
    {
        internal RippleEffectAnimation()
        {
            Initialize();
        }

        public RippleEffectAnimation(UIElement owner) : base(owner) 
        {
            Initialize();
        }

        private void Initialize()
        {
            TransitionEffect = new RippleTransitionEffect()
            {
                Input = TransparentBrush,
            };
        }
    }
}
