// Stand-in: the project's pixel shader for this effect is a GPU renderer that can't be
// compiled here. This class is a plain stand-in for it: it keeps the effect's properties so
// the animations run, and draws with the base's pass-through shader.

using Microsoft.Xaml.Behaviors.Media;

namespace Sytazo.Paint.Animation.Effects.Shaders.Transition
{
    /// <summary>
    /// Reveals the new image in vertical bars of random position and width.
    /// </summary>
    public class RandomizedLinesVerticalTransitionEffect : TransitionEffect
    {
    }
}
