/*
 * Stores an animation's id, number, trigger, trigger source and category on an
 * AnimationInfoExtension kept in the animation's Extensions collection. Every accessor goes
 * through GetInfoExtension, which finds that extension or creates one and attaches it. As a
 * result, even reading a value from a bare animation attaches a new extension with a fresh id.
 * Missing trigger sources are stored as an empty string, and HasTriggerSource treats that as
 * having no source.
 */
using Sytazo.Paint.Framework.Animations;
using System;
using System.Linq;

namespace Sytazo.Paint.Animation.Effects.Animations
{
    public static class AnimationExtension
    {
        public static string GetId(this IAnimation animation)
        {
            return GetInfoExtension(animation).Id;
        }

        internal static void SetId(this IAnimation animation, string id)
        {
            // The Id setter throws ArgumentException for a null or empty id, so an invalid id
            // never replaces the old one.
            GetInfoExtension(animation).Id = id;
        }

        public static void SetNewId(this IAnimation animation)
        {
            // The new id is a fresh GUID string, so it has no link to the id it replaces.
            GetInfoExtension(animation).Id = AnimationInfoExtension.NextNewId();
        }

        public static int GetNumber(this IAnimation animation)
        {
            return GetInfoExtension(animation).Number;
        }

        public static void SetNumber(this IAnimation animation, int number)
        {
            GetInfoExtension(animation).Number = number;
        }

        /// <summary>
        /// 设置动画的触发器与触发源。若未传入触发源，则清空动画的触发源。
        /// </summary>
        /// <param name="animation">动画</param>
        /// <param name="trigger">触发器</param>
        /// <param name="triggerSource">触发源</param>
        public static void SetTrigger(this IAnimation animation, AnimationTrigger trigger, string triggerSource = null)
        {
            // Passing no source clears any earlier one. This is because the source is always
            // overwritten, with an empty string when it is null or empty.
            AnimationInfoExtension extension = GetInfoExtension(animation);
            if (string.IsNullOrEmpty(triggerSource))
            {
                triggerSource = string.Empty;
            }
            extension.Trigger = trigger;
            extension.TriggerSource = triggerSource;
        }

        public static string GetTriggerSource(this IAnimation animation)
        {
            return GetInfoExtension(animation).TriggerSource;
        }

        public static void SetTriggerSource(this IAnimation animation, string source)
        {
            AnimationInfoExtension extension = GetInfoExtension(animation);
            // Null is stored as an empty string, so GetTriggerSource on this path never yields
            // null.
            if (string.IsNullOrEmpty(source))
            {
                source = string.Empty;
            }
            extension.TriggerSource = source;
        }

        /// <summary>
        /// 判断动画是否有触发源
        /// </summary>
        /// <returns></returns>
        public static bool HasTriggerSource(this IAnimation animation)
        {
            // This is true only for a non-empty string. Because the setters above store a missing
            // source as empty, this one check covers both null and empty.
            return !string.IsNullOrEmpty(animation.GetTriggerSource());
        }

        public static AnimationTrigger GetTrigger(this IAnimation animation)
        {
            return GetInfoExtension(animation).Trigger;
        }

        /// <summary>
        /// 设置动画种类(出场, 退场, 强调)
        /// </summary>
        public static void SetAnimationType(this IAnimation animation, AnimationCategory category)
        {
            GetInfoExtension(animation).AnimationCategory = category;
        }

        /// <summary>
        /// 获取动画种类(出场, 退场, 强调)
        /// </summary>
        public static AnimationCategory GetAnimationType(this IAnimation animation)
        {
            return GetInfoExtension(animation).AnimationCategory;
        }
        


        /// <summary>
        /// Lookup is lazy. The first call on an animation without an AnimationInfoExtension adds
        /// one, and later calls return that same instance. If several are present, only the first
        /// is used. A null animation throws ArgumentNullException, and every extension method above
        /// passes that on.
        /// </summary>
        public static AnimationInfoExtension GetInfoExtension(IAnimation animation)
        {
            if (animation == null)
            {
                throw new ArgumentNullException(nameof(animation));
            }
            AnimationInfoExtension extension = animation.Extensions.OfType<AnimationInfoExtension>().FirstOrDefault();
            if (extension != null)
            {
                return extension;
            }
            extension = new AnimationInfoExtension();
            animation.Extensions.Add(extension);
            return extension;
        }
    }
}
