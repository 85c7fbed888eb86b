/*
 * Extension methods that read and edit an element's animations, all acting on the one
 * ObservableCollection held by the element's ElementAnimationExtension, which
 * GetAnimationExtension creates and adds to Element.Extensions on first use. Category views are
 * lazy filters over that collection by each animation's category value. The Appearance,
 * Disappearance and Emphasis helpers treat the first animation of a category as that category's
 * animation: getters return it or null, and setters go through SetAnimation, which replaces it in
 * place, keeps its trigger and trigger source, and treats null as removal.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Sytazo.Diagnostics.Annotations;
using Sytazo.Linq;
using Sytazo.Paint.Framework;
using Sytazo.Paint.Framework.Animations;

namespace Sytazo.Paint.Animation.Effects.Animations
{
    /// <summary>
    /// 表示一个为元素提供动画的类。
    /// </summary>
    public static class ElementExtensions
    {
        #region Appearance

        /// <summary>
        /// 获取元素的“出现”动画集合。
        /// </summary>
        /// <param name="element">装饰对象。</param>
        /// <returns></returns>
        public static IEnumerable<IAnimation> GetAppearanceAnimations(this Element element)
        {
            return element.GetAnimations(AnimationCategory.Appearance);
        }

        /// <summary>
        /// 获取元素的“出现”动画。
        /// </summary>
        /// <param name="element">装饰对象。</param>
        /// <returns></returns>
        public static IAnimation GetAppearanceAnimation(this Element element)
        {
            // First in collection order, or null when the element has no animation of this
            // category.
            return element.GetAppearanceAnimations().FirstOrDefault();
        }

        /// <summary>
        /// 设置元素的“出现”动画。
        /// </summary>
        /// <param name="element">装饰对象。</param>
        /// <param name="animation">“出现”动画。</param>
        public static void SetAppearanceAnimation(this Element element, IAnimation animation)
        {
            // Replaces only the first Appearance animation; any further ones of that category stay
            // as they are.
            element.SetAnimation(AnimationCategory.Appearance, animation);
        }

        #endregion

        #region Disappearance

        /// <summary>
        /// 获取元素的“消失”动画集合。
        /// </summary>
        /// <param name="element">装饰对象。</param>
        /// <returns></returns>
        public static IEnumerable<IAnimation> GetDisappearanceAnimations(this Element element)
        {
            return element.GetAnimations(AnimationCategory.Disappearance);
        }

        /// <summary>
        /// 获取元素的“消失”动画。
        /// </summary>
        /// <param name="element">装饰对象。</param>
        /// <returns></returns>
        public static IAnimation GetDisappearanceAnimation(this Element element)
        {
            return element.GetDisappearanceAnimations().FirstOrDefault();
        }

        /// <summary>
        /// 设置元素的“消失”动画。
        /// </summary>
        /// <param name="element">装饰对象。</param>
        /// <param name="animation">“消失”动画。</param>
        public static void SetDisappearanceAnimation(this Element element, IAnimation animation)
        {
            element.SetAnimation(AnimationCategory.Disappearance, animation);
        }
        #endregion

        #region Emphasis

        /// <summary>
        /// 获取元素的“重点”动画集合。
        /// </summary>
        /// <param name="element">装饰对象。</param>
        /// <returns></returns>
        public static IEnumerable<IAnimation> GetEmphasisAnimations(this Element element)
        {
            return element.GetAnimations(AnimationCategory.Emphasis);
        }

        /// <summary>
        /// 获取元素的“重点”动画。
        /// </summary>
        /// <param name="element">装饰对象。</param>
        /// <returns></returns>
        public static IAnimation GetEmphasisAnimation(this Element element)
        {
            return element.GetEmphasisAnimations().FirstOrDefault();
        }

        /// <summary>
        /// 设置元素的“重点”动画。
        /// </summary>
        /// <param name="element">装饰对象。</param>
        /// <param name="animation">“重点”动画。</param>
        public static void SetEmphasisAnimation(this Element element, IAnimation animation)
        {
            element.SetAnimation(AnimationCategory.Emphasis, animation);
        }
        #endregion

        #region All

        /// <summary>
        /// 为元素添加动画。
        /// </summary>
        /// <param name="element">元素。</param>
        /// <param name="animation">动画。</param>
        public static void AddAnimation(this Element element, [NotNull] IAnimation animation)
        {
            if (animation == null)
            {
                throw new System.ArgumentNullException(nameof(animation));
            }
            
            // No check for an existing entry is made, so the same animation can appear twice.
            element.GetAnimations().Add(animation);
        }

        /// <summary>
        /// 为元素添加动画集合。
        /// </summary>
        /// <param name="element">元素。</param>
        /// <param name="animations">动画集合。</param>
        public static void AddAnimations(this Element element, IEnumerable<IAnimation> animations)
        {
            // Null entries are skipped; the collection is looked up again for each item, but it is
            // the same instance each time.
            foreach (IAnimation animation in animations.Where(x => x != null))
            {
                element.GetAnimations().Add(animation);
            }
        }

        /// <summary>
        /// 从元素中移除动画。
        /// </summary>
        /// <param name="element">元素。</param>
        /// <param name="animation">动画。</param>
        public static void RemoveAnimation(this Element element, [NotNull] IAnimation animation)
        {
            if (animation == null)
            {
                throw new System.ArgumentNullException(nameof(animation));
            }
            ObservableCollection<IAnimation> animations = element.GetAnimations();
            // Only the first occurrence is removed; an animation not in the list is ignored.
            int index = animations.IndexOf(animation);
            if (index >= 0)
            {
                animations.RemoveAt(index);
            }
        }

        /// <summary>
        /// 从元素中移除动画集合。
        /// </summary>
        /// <param name="element">元素。</param>
        /// <param name="animations">动画集合。</param>
        public static void RemoveAnimations(this Element element, IEnumerable<IAnimation> animations)
        {
            // Each item removes one occurrence, and items not in the list are ignored.
            foreach (IAnimation animation in animations)
            {
                ObservableCollection<IAnimation> elementAnimations = element.GetAnimations();
                int index = elementAnimations.IndexOf(animation);
                if (index >= 0)
                {
                    elementAnimations.RemoveAt(index);
                }
            }
        }

        /// <summary>
        /// 清除元素中的全部动画。
        /// </summary>
        /// <param name="element">元素。</param>
        public static void ClearAnimations(this Element element)
        {
            element.GetAnimations().Clear();
        }

        /// <summary>
        /// 清除元素中指定类别的动画。
        /// </summary>
        /// <param name="element">元素。</param>
        /// <param name="category">类别。</param>
        public static void ClearAnimations(this Element element, AnimationCategory category)
        {
            // ToList copies the lazy category filter before removing; enumerating that filter
            // while the ObservableCollection changes would throw InvalidOperationException.
            element.RemoveAnimations(element.GetAnimations(category).ToList());
        }
        #endregion

        #region 扩展

        /// <summary>
        /// 获取元素的全部动画。
        /// </summary>
        /// <param name="element">装饰对象。</param>
        /// <returns></returns>
        public static ObservableCollection<IAnimation> GetAnimations(this Element element)
        {
            return element.GetAnimationExtension().Animations;
        }

        /// <summary>
        /// 获取动画扩展。
        /// </summary>
        /// <param name="element">元素。</param>
        /// <returns></returns>
        public static ElementAnimationExtension GetAnimationExtension(this Element element)
        {
            // The first ElementAnimationExtension found is the one used, even if the element holds
            // more.
            ElementAnimationExtension extension = element.Extensions.OfType<ElementAnimationExtension>().FirstOrDefault();
            if (extension != null)
            {
                return extension;
            }

            //初始化获取扩展，没有就创建，扩展默认是空的
            extension = new ElementAnimationExtension();
            // Because the extension is added on a read, even getters such as
            // GetAppearanceAnimation give the element an empty animation extension.
            element.Extensions.Add(extension);
            return extension;
        }

        /// <summary>
        /// 获取元素指定类别的动画。
        /// </summary>
        /// <param name="element">装饰对象。</param>
        /// <param name="category">类别。</param>
        /// <returns></returns>
        public static IEnumerable<IAnimation> GetAnimations(this Element element, AnimationCategory category)
        {
            // Null entries yield a null category and so never match; the result is lazy and
            // reflects later changes to the collection.
            return element.GetAnimations().Where(x => x?.GetAnimationType() == category);
        }

        /// <summary>
        /// 设置元素的动画。
        /// </summary>
        /// <param name="element">装饰对象。</param>
        /// <param name="category">类别。</param>
        /// <param name="animation">动画。</param>
        public static void SetAnimation(this Element element, AnimationCategory category, IAnimation animation)
        {
            // Snapshot taken before any change, so the in-place edits below do not affect what was
            // found.
            IAnimation[] animations = element.GetAnimations(category).ToArray();
            if (animations.Any())
            {
                ObservableCollection<IAnimation> allAnimations = element.GetAnimations();
                // Only the first animation of the category is swapped or removed; for
                // [A(Appearance), B(Emphasis)], SetAnimation(Emphasis, C) gives [A, C], with C
                // taking B's trigger and trigger source.
                IAnimation oldAnimation = animations.First();
                int index = allAnimations.IndexOf(oldAnimation);
                if (index < 0)
                {
                    throw new System.IndexOutOfRangeException();
                }

                //保存出场+特效或者出场+特效+消失
                if (animation == null)
                {
                    allAnimations.RemoveAt(index);//null表示删除
                    return;
                }

                animation.SetTrigger(oldAnimation.GetTrigger());
                animation.SetTriggerSource(oldAnimation.GetTriggerSource());
                // The category is set explicitly so the new animation is found by
                // GetAnimations(category) afterwards.
                animation.SetAnimationType(category);
                allAnimations[index] = animation;
                return;
            }

            // With no existing animation in the category, a null animation leaves the collection
            // unchanged.
            if (animation == null)
            {
                return;
            }
            // A category's first animation goes to the end of the list.
            animation.SetAnimationType(category);
            element.GetAnimations().Add(animation);
        }

        /// <summary>
        /// 替换元素的动画。
        /// </summary>
        /// <param name="element">元素。</param>
        /// <param name="oldAnimation">旧动画。</param>
        /// <param name="newAnimation">新动画。</param>
        public static void ReplaceAnimation(this Element element, IAnimation oldAnimation, IAnimation newAnimation)
        {
            ObservableCollection<IAnimation> animations = element.GetAnimations();
            // The old animation is found by IndexOf; if it is absent, nothing changes.
            int index = animations.IndexOf(oldAnimation);
            if (index >= 0)
            {
                if (newAnimation != null)
                {
                    // Trigger and trigger source carry over as in SetAnimation, but the category
                    // is not set here, so the new animation keeps whatever category it already
                    // has.
                    newAnimation.SetTrigger(oldAnimation.GetTrigger());
                    newAnimation.SetTriggerSource(oldAnimation.GetTriggerSource());
                    animations[index] = newAnimation;
                }
                else
                {
                    // Remove takes the first occurrence, the same entry IndexOf found.
                    animations.Remove(oldAnimation);
                }
            }
        }
        #endregion
    }
}
