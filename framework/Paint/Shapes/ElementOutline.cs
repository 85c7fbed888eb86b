using System.Windows;

namespace Sytazo.Paint.Framework.Shapes
{
    /// <summary>
    /// The outline of an element on its slide.
    /// </summary>
    public class ElementOutline
    {
        private readonly Element _element;

        public ElementOutline(Element element)
        {
            _element = element;
        }

        /// <summary>
        /// The box around the element on the slide: after rotation and transform when transformed
        /// is true, else its plain bounds.
        /// </summary>
        public Rect GetExternalBounds(bool transformed)
        {
            return transformed ? _element.TransformedBounds() : _element.Bounds;
        }
    }
}
