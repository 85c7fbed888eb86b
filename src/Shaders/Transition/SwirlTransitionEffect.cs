// Stand-in: the project's pixel shader for this effect is a GPU renderer that can't be
// compiled here. This class is a plain stand-in for it: it keeps the effect's properties so
// the animations run, and draws with the base's pass-through shader.

using Microsoft.Xaml.Behaviors.Media;

namespace Sytazo.Paint.Animation.Effects.Shaders.Transition
{
    /// <summary>
    /// Twists the old image into a swirl about the centre while the new one appears.
    /// </summary>
    public class SwirlTransitionEffect : TransitionEffect
    {
        /// <summary>
        /// Identifies the <see cref="TwistAmount"/> dependency property (constant register 1).
        /// </summary>
        public static readonly DependencyProperty TwistAmountProperty =
            DependencyProperty.Register(nameof(TwistAmount), typeof(double), typeof(SwirlTransitionEffect),
                new UIPropertyMetadata(20.0, PixelShaderConstantCallback(1)));

        /// <summary>
        /// Creates the effect with a twist amount of 20.
        /// </summary>
        public SwirlTransitionEffect()
        {
            UpdateShaderValue(TwistAmountProperty);
        }

        /// <summary>
        /// Gets or sets how strongly the image is twisted.
        /// </summary>
        public double TwistAmount
        {
            get { return (double)GetValue(TwistAmountProperty); }
            set { SetValue(TwistAmountProperty, value); }
        }
    }
}
