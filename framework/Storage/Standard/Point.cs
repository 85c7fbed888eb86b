namespace Sytazo.Storage.Standard
{
    /// <summary>
    /// A saved point. A null Point converts to the default point.
    /// </summary>
    public class Point
    {
        public double X { get; set; }

        public double Y { get; set; }

        public static implicit operator Point(System.Windows.Point value)
        {
            return new Point { X = value.X, Y = value.Y };
        }

        public static implicit operator System.Windows.Point(Point value)
        {
            return value == null ? new System.Windows.Point() : new System.Windows.Point(value.X, value.Y);
        }
    }
}
