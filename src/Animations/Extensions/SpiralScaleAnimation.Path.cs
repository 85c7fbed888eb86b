using System.Linq;
using Sytazo.Paint.Framework;
using System.Windows;
using System.Windows.Media;

namespace Sytazo.Paint.Animation.Effects.Animations.Extensions;

public abstract partial class SpiralScaleAnimation {
    /// <summary>
    /// Rebuilds Points, Beziers and Path from the spiral's path markup, scaled by Ratio. The
    /// spiral is drawn for an element _height high, so a taller Element owner gets a wider spiral.
    /// A null markup, as the base constructor passes first, leaves the path empty.
    /// </summary>
    private void UpdatePath(string spiralPath) {
        if (Owner is Element element) {
            Ratio = element.Bounds.Height / _height;
        }

        var scale = new Matrix(Ratio, 0, 0, Ratio, 0, 0);
        var beziers = new BezierInfos();
        var points = spiralPath == null
            ? Enumerable.Empty<Point>()
            : PathGeometry.CreateFromGeometry(Geometry.Parse(spiralPath)).GetBezierPoints(beziers);

        Points = new PointCollection(points.Select(scale.Transform));
        Beziers = new BezierInfos();
        foreach (var bezier in beziers) {
            Beziers[bezier.Key] = (scale.Transform(bezier.Value.Control1), scale.Transform(bezier.Value.Control2));
        }

        Path.Figures.Clear();
        Path.AddGeometry(GeometryHelper.GetBezierGeometry(Points.ToList(), Beziers, false, true));
    }
}
