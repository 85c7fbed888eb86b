/*
 * Star reveal that accelerates throughout. Before each storyboard build it sets the end size to a
 * square whose side is the larger of the owner's actual width and height, so an element of 200×120
 * gives 200×200.
 */
using Sytazo.Storage.Standard;
using System;
using System.Windows;

namespace Sytazo.Paint.Animation.Effects.Animations.Extensions;

public class StarInAnimation : StarAnimation {
    internal StarInAnimation() {
        Initialize();
    }

    public StarInAnimation(UIElement owner) : base(owner) {
        Initialize();
    }

    protected override void InitializeStoryboard() {
        // If the owner is not a FrameworkElement, EndSize keeps whatever value it already had.
        if (Owner is FrameworkElement element) {
            var width = element.ActualWidth;
            var height = element.ActualHeight;
            var size = Math.Max(width, height);
            base.EndSize = (Sytazo.Storage.Standard.Size) new System.Windows.Size(size, size);
        }

        base.InitializeStoryboard();
    }

    private void Initialize() {
        base.AccelerationRatio = 1.0;
        base.DecelerationRatio = 0.0;
    }
}
