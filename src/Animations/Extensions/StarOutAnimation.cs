/*
 * Star hide that decelerates throughout. It starts from a square whose side is the owner's larger
 * actual dimension (200×120 gives 200×200) and always shrinks to 0×0.
 */
using Sytazo.Storage.Standard;
using System;
using System.Windows;

namespace Sytazo.Paint.Animation.Effects.Animations.Extensions;

public class StarOutAnimation : StarAnimation {
    internal StarOutAnimation() {
        Initialize();
    }

    public StarOutAnimation(UIElement owner) : base(owner) {
        Initialize();
    }

    protected override void InitializeStoryboard() {
        // If the owner is not a FrameworkElement, StartSize is left unchanged, but EndSize is
        // still forced to zero below.
        if (Owner is FrameworkElement element) {
            var width = element.ActualWidth;
            var height = element.ActualHeight;
            var size = Math.Max(width, height);
            base.StartSize = (Sytazo.Storage.Standard.Size) new System.Windows.Size(size, size);
        }

        base.EndSize = (Sytazo.Storage.Standard.Size) new System.Windows.Size(0, 0);
        base.InitializeStoryboard();
    }

    private void Initialize() {
        base.AccelerationRatio = 0.0;
        base.DecelerationRatio = 1.0;
    }
}
