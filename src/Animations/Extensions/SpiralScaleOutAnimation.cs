/*
 * Spiral scale that shrinks the owner from full size to zero, accelerating throughout. Its path
 * starts at the origin and traces the in variant's points in reverse.
 */
using System.Windows;

namespace Sytazo.Paint.Animation.Effects.Animations.Extensions;

public class SpiralScaleOutAnimation : SpiralScaleAnimation {
    public SpiralScaleOutAnimation() {
        StartScale = new Size(1.0, 1.0);
        EndScale = new Size(0, 0);
        AccelerationRatio = 1;
        DecelerationRatio = 0;
        // This replaces the base constructor's path with _forwardPath, which its field initializer
        // has already assigned.
        Initialize(_forwardPath);
    }

    public SpiralScaleOutAnimation(UIElement owner) : base(owner) {
        StartScale = new Size(1.0, 1.0);
        EndScale = new Size(0, 0);
        AccelerationRatio = 1;
        DecelerationRatio = 0;
        Initialize(_forwardPath);
    }

    private string _forwardPath =
        "M0,0Q0,-50,-50,-50C-100,-50 -150,0 -150,50 -150,100 -100,200 50,200 150,200 300,150 300,-50 300,-200 150,-300 -150,-300 -400,-300 -1250,-100 -1250,50";
}
