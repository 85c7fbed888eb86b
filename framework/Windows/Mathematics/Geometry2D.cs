using System.Windows;

namespace Sytazo.Windows.Mathematics.Geometries
{
    public static class Geometry2D
    {
        /// <summary>
        /// The centre of the rectangle.
        /// </summary>
        public static Point Center(this Rect rect)
        {
            return new Point(rect.X + rect.Width / 2, rect.Y + rect.Height / 2);
        }
    }
}
