using System.Collections.Generic;
using System.Windows;

namespace Sytazo.Paint.Framework.Partial
{
    /// <summary>
    /// The direction an element's parts are laid out in.
    /// </summary>
    public enum LayoutDirection
    {
        LTR,
        RTL,
        LBT,
        RBT
    }

    /// <summary>
    /// The parts of an element's content: one box per part, in the content's coordinates and
    /// order.
    /// </summary>
    public class ElementPartialData
    {
        public ElementPartialData(IList<Rect> rect, LayoutDirection direction)
        {
            Rect = rect;
            Direction = direction;
        }

        public IList<Rect> Rect { get; }

        public LayoutDirection Direction { get; }
    }
}
