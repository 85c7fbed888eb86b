using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace Sytazo.Paint.Framework.Partial
{
    /// <summary>
    /// Splits an element whose content is a panel into lines, one per child of the panel.
    /// </summary>
    public class ElementLineAdapter
    {
        /// <summary>
        /// Whether the element's content is a panel.
        /// </summary>
        public bool CanAdapt(Element element)
        {
            return element.GetChildrenVisual() is Panel;
        }

        /// <summary>
        /// One box per child of the element's panel, in the panel's coordinates and order.
        /// </summary>
        public ElementPartialData GetPartCollection(Element element)
        {
            var panel = (Panel)element.GetChildrenVisual();
            var rects = panel.Children.OfType<UIElement>()
                .Select(child => new Rect(child.TranslatePoint(new Point(), panel), child.RenderSize))
                .ToList();
            var direction = panel.FlowDirection == FlowDirection.RightToLeft ? LayoutDirection.RTL : LayoutDirection.LTR;
            return new ElementPartialData(rects, direction);
        }
    }
}
