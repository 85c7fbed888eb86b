/*
 * Plays a swirl shader transition whose twist strength comes from TwistAmount, 20 by default. The
 * value is copied into the effect at construction and again on every storyboard build, so changes
 * made after construction still reach the shader.
 */
using System.Windows;
using Sytazo.Paint.Animation.Effects.Shaders.Transition;

namespace Sytazo.Paint.Animation.Effects.Animations
{
    public class SwirlEffectAnimation : EffectAnimation
    {
        /// <summary>
        /// 漩涡动画的程度
        /// </summary>
        public double TwistAmount 
        { 
            get => _twistAmount; 
            set 
            {
                _twistAmount = value;
                OnPropertyChanged(nameof(TwistAmount));
            } 
        }

        private double _twistAmount = 20;

        internal SwirlEffectAnimation()
        {
            Initialize();
        }

        public SwirlEffectAnimation(UIElement owner):base(owner)
        {
            Initialize();
        }

        protected override void InitializeStoryboard()
        {
            // Copies the current amount before the base installs the effect.
            ApplyTwistAmount();
            base.InitializeStoryboard();
        }

        private void Initialize()
        {
            TransitionEffect = new SwirlTransitionEffect()
            { 
                Input = TransparentBrush,
                TwistAmount = TwistAmount
            };
        }

        private void ApplyTwistAmount()
        {
            // Does nothing if TransitionEffect is no longer a swirl effect.
            if (TransitionEffect is not SwirlTransitionEffect swirlTransition) return;
            swirlTransition.TwistAmount = TwistAmount;
        }
    }
}
