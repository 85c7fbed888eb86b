/*
 * Exposes the element animation helpers through IElementAnimationProvider by forwarding each call
 * to ElementExtensions. GetAnimations returns the element's live collection, first adding an empty
 * animation extension to the element if it has none, and AddAnimations skips null entries.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Sytazo.Paint.Framework;
using Sytazo.Paint.Framework.Animations;

namespace Sytazo.Paint.Animation.Effects.Animations
{
    /// <summary>
    /// 表示一个元素动画提供程序。
    /// </summary>
    public class ElementAnimationProvider : IElementAnimationProvider
    {
        #region 实现 IElementAnimationProvider

        /// <summary>
        /// 添加一组动画。
        /// </summary>
        /// <param name="element">装饰对象。</param>
        /// <param name="animations">一组动画。</param>
        public void AddAnimations(Element element, IEnumerable<IAnimation> animations)
        {
            ElementExtensions.AddAnimations(element, animations);
        }

        /// <summary>
        /// 返回已储存的动画集合。
        /// </summary>
        /// <param name="element">装饰对象。</param>
        /// <returns></returns>
        public ObservableCollection<IAnimation> GetAnimations(Element element)
        {
            return element.GetAnimations();
        }
        #endregion
    }
}
