// Stand-in: the real WaveTransitionEffect is a GPU pixel shader from the Blend SDK
// (Microsoft.Expression.Effects), a package not served here. This class keeps the effect's
// properties so the library's code runs, and draws with the base's pass-through shader (a
// renderer is not rebuilt).

using System.Windows;
using Microsoft.Xaml.Behaviors.Media;

namespace Microsoft.Expression.Media.Effects
{
    /// <summary>
    /// Reveals the new image through a sine wave that distorts both images.
    /// </summary>
    public class WaveTransitionEffect : TransitionEffect
    {
        /// <summary>
        /// Identifies the <see cref="Magnitude"/> dependency property (constant register 1).
        /// </summary>
        public static readonly DependencyProperty MagnitudeProperty =
            DependencyProperty.Register(nameof(Magnitude), typeof(double), typeof(WaveTransitionEffect),
                new UIPropertyMetadata(0.1, PixelShaderConstantCallback(1)));

        /// <summary>
        /// Identifies the <see cref="Phase"/> dependency property (constant register 2).
        /// </summary>
        public static readonly DependencyProperty PhaseProperty =
            DependencyProperty.Register(nameof(Phase), typeof(double), typeof(WaveTransitionEffect),
                new UIPropertyMetadata(14.0, PixelShaderConstantCallback(2)));

        /// <summary>
        /// Identifies the <see cref="Frequency"/> dependency property (constant register 3).
        /// </summary>
        public static readonly DependencyProperty FrequencyProperty =
            DependencyProperty.Register(nameof(Frequency), typeof(double), typeof(WaveTransitionEffect),
                new UIPropertyMetadata(20.0, PixelShaderConstantCallback(3)));

        /// <summary>
        /// Creates the effect with magnitude 0.1, phase 14 and frequency 20.
        /// </summary>
        public WaveTransitionEffect()
        {
            UpdateShaderValue(MagnitudeProperty);
            UpdateShaderValue(PhaseProperty);
            UpdateShaderValue(FrequencyProperty);
        }

        /// <summary>
        /// Gets or sets the height of the wave, as a fraction of the image size.
        /// </summary>
        public double Magnitude
        {
            get { return (double)GetValue(MagnitudeProperty); }
            set { SetValue(MagnitudeProperty, value); }
        }

        /// <summary>
        /// Gets or sets the phase of the wave, in radians.
        /// </summary>
        public double Phase
        {
            get { return (double)GetValue(PhaseProperty); }
            set { SetValue(PhaseProperty, value); }
        }

        /// <summary>
        /// Gets or sets how many waves run across the image.
        /// </summary>
        public double Frequency
        {
            get { return (double)GetValue(FrequencyProperty); }
            set { SetValue(FrequencyProperty, value); }
        }
    }
}
