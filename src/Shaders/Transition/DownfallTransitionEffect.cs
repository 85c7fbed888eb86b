// Stand-in: the project's pixel shader for this effect is a GPU renderer that can't be
// compiled here. This class is a plain stand-in for it: it keeps the effect's properties so
// the animations run, and draws with the base's pass-through shader.

using Microsoft.Xaml.Behaviors.Media;

namespace Sytazo.Paint.Animation.Effects.Shaders.Transition
{
    /// <summary>
    /// Breaks the image into pieces that fall down, out of the element's bounds into the padded
    /// area.
    /// </summary>
    public class DownfallTransitionEffect : TransitionEffect
    {
        /// <summary>
        /// Grows the area the effect renders into beyond the element's bounds, in pixels.
        /// </summary>
        /// <param name="padding">The extra space on each side.</param>
        public void SetPadding(EffectPadding padding)
        {
            PaddingLeft = padding.PaddingLeft;
            PaddingTop = padding.PaddingTop;
            PaddingRight = padding.PaddingRight;
            PaddingBottom = padding.PaddingBottom;
        }
    }
}
