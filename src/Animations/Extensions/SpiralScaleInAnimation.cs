/*
 * Spiral scale that grows the owner from zero to full size, decelerating throughout. Its path
 * visits the out variant's path points in reverse order and ends at the origin.
 */
using System.Windows;

namespace Sytazo.Paint.Animation.Effects.Animations.Extensions;

public class SpiralScaleInAnimation : SpiralScaleAnimation {
    public SpiralScaleInAnimation() {
        StartScale = new Size(0, 0);
        EndScale = new Size(1.0, 1.0);
        AccelerationRatio = 0;
        DecelerationRatio = 1;
        // This replaces the path the base constructor passed. C# runs a derived class's field
        // initializers before the base constructor, so _reversePath is already set here.
        Initialize(_reversePath);
    }

    public SpiralScaleInAnimation(UIElement owner) : base(owner) {
        StartScale = new Size(0, 0);
        EndScale = new Size(1.0, 1.0);
        AccelerationRatio = 0;
        DecelerationRatio = 1;
        Initialize(_reversePath);
    }

    private string _reversePath =
        "M-1250,50C-1250,-100 -400,-300 -150,-300 150,-300 300,-200 300,-50 300,150 150,200 50,200 -100,200 -150,100 -150,50 -150,0 -100,-50 -50,-50Q0,-50,0,0";
}
