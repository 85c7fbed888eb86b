using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Sytazo.Paint.Framework.Animations
{
    /// <summary>
    /// Keeps the animations of each element.
    /// </summary>
    public interface IElementAnimationProvider
    {
        void AddAnimations(Element element, IEnumerable<IAnimation> animations);

        ObservableCollection<IAnimation> GetAnimations(Element element);
    }
}
