/*
 * Holds a width and height as a plain saved value that converts implicitly to and from a WPF Size,
 * copying both fields each way.
 */
namespace Sytazo.Storage.Standard
{
    /// <summary>
    /// A saved size.
    /// </summary>
    public struct Size
    {
        public double Width { get; set; }

        public double Height { get; set; }

        public static implicit operator Size(System.Windows.Size value)
        {
            return new Size { Width = value.Width, Height = value.Height };
        }

        public static implicit operator System.Windows.Size(Size value)
        {
            // The WPF Size constructor throws for a negative width or height, so this conversion
            // fails on a saved Size holding negatives.
            return new System.Windows.Size(value.Width, value.Height);
        }
    }
}
