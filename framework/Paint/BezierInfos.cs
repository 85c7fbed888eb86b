using System.Collections.Generic;
using System.Windows;

namespace Sytazo.Paint.Framework
{
    /// <summary>
    /// The control points of a curve's cubic Bezier segments, keyed by the index of the point each
    /// segment starts at. A segment with no entry is a straight line.
    /// </summary>
    public class BezierInfos : Dictionary<int, (Point Control1, Point Control2)>
    {
    }
}
