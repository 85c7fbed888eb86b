/*
 * Slides the owner out of its parent from zero offset. Its end offset puts the transformed bounds
 * just past a parent edge by MarginTolerance, on the side opposite the orientation's name: Left
 * exits past the right edge and Up past the bottom.
 */
using Sytazo.Paint.Framework;
using Sytazo.Paint.Framework.Animations;
using System;
using System.Windows;

namespace Sytazo.Paint.Animation.Effects.Animations.Extensions;

public class TranslateOutAnimation : TranslateAnimation {
    internal TranslateOutAnimation() {
    }

    public TranslateOutAnimation(Sytazo.Paint.Framework.Element owner) : base(owner) {
    }

    protected override void InitializeStoryboard() {
        // With no Element owner, or a parent that is not a FrameworkElement, EndPoint keeps its
        // previous value and only StartPoint is reset.
        if (OwnerElement?.Parent is FrameworkElement parentElement) {
            var bounds = OwnerElement.TransformedBounds();

            switch (Orientation) {
                case AnimationOrientation.Left:
                    // Example: parent width 800, Left 100, margin 25 gives 725, which puts the
                    // element's left edge at 825, beyond the parent's right edge.
                    EndPoint = new Point(parentElement.ActualWidth - bounds.Left + MarginTolerance.Right, 0);
                    break;
                case AnimationOrientation.Right:
                    EndPoint = new Point(-bounds.Left - bounds.Width - MarginTolerance.Left, 0);
                    break;
                case AnimationOrientation.Up:
                    EndPoint = new Point(0, parentElement.ActualHeight - bounds.Top + MarginTolerance.Bottom);
                    break;
                case AnimationOrientation.Down:
                    // Example: Top 60, Height 40, margin 25 gives -125, which moves the bottom
                    // edge from 100 to -25, above the parent's top.
                    EndPoint = new Point(0, -bounds.Top - bounds.Height - MarginTolerance.Top);
                    break;
                case AnimationOrientation.UpLeft:
                    // The diagonals pair the horizontal and vertical formulas, each pointing away
                    // from the named sides.
                    EndPoint = new Point(parentElement.ActualWidth - bounds.Left + MarginTolerance.Right, parentElement.ActualHeight - bounds.Top + MarginTolerance.Bottom);
                    break;
                case AnimationOrientation.UpRight:
                    EndPoint = new Point(-bounds.Left - bounds.Width - MarginTolerance.Left, parentElement.ActualHeight - bounds.Top + MarginTolerance.Bottom);
                    break;
                case AnimationOrientation.DownRight:
                    EndPoint = new Point(-bounds.Left - bounds.Width - MarginTolerance.Left, -bounds.Top - bounds.Height - MarginTolerance.Top);
                    break;
                case AnimationOrientation.DownLeft:
                    EndPoint = new Point(parentElement.ActualWidth - bounds.Left + MarginTolerance.Right, -bounds.Top - bounds.Height - MarginTolerance.Top);
                    break;
                default:
                    // An orientation value not covered above throws.
                    throw new InvalidOperationException();
            }
        }

        // Set outside the parent check, so the move always starts at zero offset.
        StartPoint = new Point(0, 0);

        base.InitializeStoryboard();
    }
}
