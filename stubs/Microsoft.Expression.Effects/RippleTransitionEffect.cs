// Stand-in: the real RippleTransitionEffect is a GPU pixel shader from the Blend SDK
// (Microsoft.Expression.Effects), a package not served here. This class keeps the effect's
// properties so the library's code runs, and draws with the base's pass-through shader (a
// renderer is not rebuilt).

using Microsoft.Xaml.Behaviors.Media;

namespace Microsoft.Expression.Media.Effects
{
    /// <summary>
    /// Reveals the new image through rings rippling out from the centre.
    /// </summary>
    public class RippleTransitionEffect : TransitionEffect
    {
    }
}
