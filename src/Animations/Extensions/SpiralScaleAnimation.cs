/*
 * Base for scale animations that follow a spiral path. The path markup is stored by Initialize and
 * sent to UpdatePath, both then and again each time the storyboard is built, so a path set by a
 * subclass constructor is in effect before base.InitializeStoryboard runs.
 */
using Sytazo.Paint.Framework;
using System.Windows;
using System.Windows.Media;

namespace Sytazo.Paint.Animation.Effects.Animations.Extensions;

public abstract partial class SpiralScaleAnimation : PathScaleAnimation {
    internal SpiralScaleAnimation() {
        Initialize(_spiralPath);
    }

    protected SpiralScaleAnimation(UIElement owner) : base(owner) {
        Initialize(_spiralPath);
    }

    private PointCollection Points { get; set; }
    private BezierInfos Beziers { get; set; }
    private double _ratio = 1.0;

    /// <summary>
    /// 放大比率。
    /// </summary>
    protected double Ratio {
        get => _ratio;
        set {
            // Values of 1.0 or below are clamped, so 0.5 becomes 1.0.
            if (value <= 1.0) {
                value = 1.0;
            }

            _ratio = value;
        }
    }

    private double _height = 300.0;
    private string _spiralPath;

    protected void Initialize(string spiralPath) {
        _spiralPath = spiralPath;
        UpdatePath(_spiralPath);
    }

    protected override void InitializeStoryboard() {
        UpdatePath(_spiralPath);
        base.InitializeStoryboard();
    }
}
