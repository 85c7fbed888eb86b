/*
 * Slides the owner in from outside its parent. For the chosen Orientation it computes a start
 * offset that puts the element's transformed bounds just past the matching parent edge by
 * MarginTolerance, then ends at zero offset.
 */
using Sytazo.Paint.Framework;
using Sytazo.Paint.Framework.Animations;
using System;
using System.Windows;

namespace Sytazo.Paint.Animation.Effects.Animations.Extensions;

public class TranslateInAnimation : TranslateAnimation {
    internal TranslateInAnimation() {
    }

    public TranslateInAnimation(Sytazo.Paint.Framework.Element owner) : base(owner) {
    }

    protected override void InitializeStoryboard() {
        // With no Element owner, or a parent that is not a FrameworkElement, StartPoint keeps its
        // previous value and only EndPoint is reset.
        if (OwnerElement?.Parent is FrameworkElement parentElement) {
            var bounds = OwnerElement.TransformedBounds();

            switch (Orientation) {
                case AnimationOrientation.Left:
                    // The offset is added to the bounds. Example: Left 100, Width 50, margin 25
                    // gives -175, which moves the right edge from 150 to -25, 25 units beyond the
                    // parent's left edge.
                    StartPoint = new Point(-bounds.Left - bounds.Width - MarginTolerance.Left, 0);
                    break;
                case AnimationOrientation.Right:
                    // Example: parent width 800, Left 100, margin 25 gives 725, which moves the
                    // left edge to 825, 25 beyond the right edge.
                    StartPoint = new Point(parentElement.ActualWidth - bounds.Left + MarginTolerance.Right, 0);
                    break;
                case AnimationOrientation.Up:
                    StartPoint = new Point(0, -bounds.Top - bounds.Height - MarginTolerance.Top);
                    break;
                case AnimationOrientation.Down:
                    StartPoint = new Point(0, parentElement.ActualHeight- bounds.Top + MarginTolerance.Bottom);
                    break;
                case AnimationOrientation.UpLeft:
                    // Each diagonal combines the horizontal and vertical formulas of its two
                    // sides.
                    StartPoint = new Point(-bounds.Left - bounds.Width - MarginTolerance.Left, -bounds.Top - bounds.Height - MarginTolerance.Top);
                    break;
                case AnimationOrientation.UpRight:
                    StartPoint = new Point(parentElement.ActualWidth- bounds.Left + MarginTolerance.Right, -bounds.Top - bounds.Height - MarginTolerance.Top);
                    break;
                case AnimationOrientation.DownRight:
                    StartPoint = new Point(parentElement.ActualWidth - bounds.Left + MarginTolerance.Right, parentElement.ActualHeight - bounds.Top + MarginTolerance.Bottom);
                    break;
                case AnimationOrientation.DownLeft:
                    StartPoint = new Point(-bounds.Left - bounds.Width - MarginTolerance.Left, parentElement.ActualHeight - bounds.Top + MarginTolerance.Bottom);
                    break;
                default:
                    // An orientation value not covered above throws.
                    throw new InvalidOperationException();
            }
        }

        // Set outside the parent check, so the move always ends at zero offset, the element's
        // laid-out position.
        EndPoint = new Point(0, 0);

        base.InitializeStoryboard();
    }
}
