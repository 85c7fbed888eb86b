/*
 * Plays a wave shader transition shaped by Magnitude, Phase and Frequency, which default to 0.1,
 * 14 and 20. The values go into the WaveTransitionEffect at construction. They are copied again
 * each time the storyboard is built, before EffectAnimation installs the effect and animates
 * Progress, so later edits take effect on the next run.
 */
using Microsoft.Expression.Media.Effects;
using System.Windows;

namespace Sytazo.Paint.Animation.Effects.Animations
{
    public class WaveEffectAnimation : EffectAnimation
    {
        /// <summary>
        /// 水波程度
        /// </summary>
        public double Magnitude 
        {
            get => _magnitude; 
            set
            {
                // There is no range check or equality test, so every set raises a change notice.
                _magnitude = value;
                OnPropertyChanged(nameof(Magnitude));
            }
        }

        private double _magnitude = 0.1;

        /// <summary>
        /// 水波相位
        /// </summary>
        public double Phase
        {
            get => _phase; 
            set
            {
                _phase = value;
                OnPropertyChanged(nameof(Phase));
            }
        }

        private double _phase = 14;

        /// <summary>
        /// 水波频率
        /// </summary>
        public double Frequency
        {
            get => _frequency; 
            set
            {
                _frequency = value;
                OnPropertyChanged(nameof(Frequency));
            }
        }

        private double _frequency = 20;

        internal WaveEffectAnimation()
        {
            Initialize();
        }

        public WaveEffectAnimation(UIElement owner) : base(owner)
        {
            Initialize();
        }

        protected override void InitializeStoryboard()
        {
            // Runs first so the base installs an effect that carries the current values.
            ApplyParameters();
            base.InitializeStoryboard();
        }


        private void Initialize()
        {
            TransitionEffect = new WaveTransitionEffect()
            {
                Input = TransparentBrush,
                Magnitude = Magnitude,
                Phase = Phase,
                Frequency = Frequency,
            };
        }

        private void ApplyParameters() 
        {
            // Skipped silently if TransitionEffect is not a wave effect.
            if (TransitionEffect is not WaveTransitionEffect transitionEffect) return;

            transitionEffect.Magnitude = Magnitude;
            transitionEffect.Phase = Phase;
            transitionEffect.Frequency = Frequency;
            
        }
    }
}
