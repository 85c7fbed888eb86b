// Stand-in: the project's pixel shader for this effect is a GPU renderer that can't be
// compiled here. This class is a plain stand-in for it: it keeps the effect's properties so
// the animations run, and draws with the base's pass-through shader.

using Microsoft.Xaml.Behaviors.Media;

namespace Sytazo.Paint.Animation.Effects.Shaders.Transition
{
    /// <summary>
    /// Rolls the image up like a scroll. Progress may run past 1 (the animation runs it to
    /// 1.25).
    /// </summary>
    public class ScrollTransitionEffect : TransitionEffect
    {
        /// <summary>
        /// Identifies the <see cref="Scale"/> dependency property (constant register 1).
        /// </summary>
        public static readonly DependencyProperty ScaleProperty =
            DependencyProperty.Register(nameof(Scale), typeof(double), typeof(ScrollTransitionEffect),
                new UIPropertyMetadata(1.0, PixelShaderConstantCallback(1)));

        /// <summary>
        /// Creates the effect with a scale of 1.
        /// </summary>
        public ScrollTransitionEffect()
        {
            UpdateShaderValue(ScaleProperty);
        }

        /// <summary>
        /// Gets or sets the aspect correction of the roll, width over height times a zoom factor.
        /// </summary>
        public double Scale
        {
            get { return (double)GetValue(ScaleProperty); }
            set { SetValue(ScaleProperty, value); }
        }
    }
}
