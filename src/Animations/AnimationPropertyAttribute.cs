/*
 * Attribute that tags a property with an AnimationProperty value; a property may carry several,
 * and each keeps the value given to its constructor.
 */
using System;
namespace Sytazo.Paint.Animation.Effects.Animations
{
    /// <summary>
    /// 动画属性标签
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = true)]
    public class AnimationPropertyAttribute : Attribute
    {
        public AnimationPropertyAttribute(AnimationProperty animationProperty)
        {
            AnimationProperty = animationProperty;
        }

        public AnimationProperty AnimationProperty { get; }
    }
}
