// Stand-in: the real SlideInTransitionEffect is a GPU pixel shader from the Blend SDK
// (Microsoft.Expression.Effects), a package not served here. This class keeps the effect's
// properties so the library's code runs, and draws with the base's pass-through shader (a
// renderer is not rebuilt).

using System.Windows;
using Microsoft.Xaml.Behaviors.Media;

namespace Microsoft.Expression.Media.Effects
{
    /// <summary>
    /// The direction in which the new image slides in.
    /// </summary>
    public enum SlideDirection
    {
        /// <summary>
        /// Slides in from the left edge towards the right.
        /// </summary>
        LeftToRight,

        /// <summary>
        /// Slides in from the right edge towards the left.
        /// </summary>
        RightToLeft,

        /// <summary>
        /// Slides in from the top edge downwards.
        /// </summary>
        TopToBottom,

        /// <summary>
        /// Slides in from the bottom edge upwards.
        /// </summary>
        BottomToTop,
    }

    /// <summary>
    /// Slides the new image in over the old one in the direction of <see cref="SlideDirection"/>.
    /// </summary>
    public class SlideInTransitionEffect : TransitionEffect
    {
        /// <summary>
        /// Identifies the <see cref="SlideDirection"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty SlideDirectionProperty =
            DependencyProperty.Register(nameof(SlideDirection), typeof(SlideDirection), typeof(SlideInTransitionEffect),
                new PropertyMetadata(SlideDirection.LeftToRight));

        /// <summary>
        /// Gets or sets the direction in which the new image slides in.
        /// </summary>
        public SlideDirection SlideDirection
        {
            get { return (SlideDirection)GetValue(SlideDirectionProperty); }
            set { SetValue(SlideDirectionProperty, value); }
        }
    }
}
