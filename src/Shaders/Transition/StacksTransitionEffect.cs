// Stand-in: the project's pixel shader for this effect is a GPU renderer that can't be
// compiled here. This class is a plain stand-in for it: it keeps the effect's properties so
// the animations run, and draws with the base's pass-through shader.

using Microsoft.Xaml.Behaviors.Media;

namespace Sytazo.Paint.Animation.Effects.Shaders.Transition
{
    /// <summary>
    /// Builds the new image up from stacked strips. Progress may run past 1 (the animation runs
    /// it to 10).
    /// </summary>
    public class StacksTransitionEffect : TransitionEffect
    {
    }
}
