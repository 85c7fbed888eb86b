/*
 * Adorner that draws nothing itself. OnRender hands the DrawingContext to OnRendering subscribers,
 * which is how AttachedAnimation draws each frame over its owner.
 */
using System;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;

namespace Sytazo.Paint.Animation.Effects.Animations
{
    /// <summary>
    /// 动画的装饰类
    /// </summary>
    public class AnimationAdorner : Adorner
    {
        //渲染事件
        public event Action<DrawingContext> OnRendering;

        /// <summary>
        /// 构造函数
        /// </summary>
        public AnimationAdorner(FrameworkElement adornedElement)
            : base(adornedElement)
        {
            // The size is copied once at construction, and GetElementDesiredSize returns these
            // values rather than the element's later size.
            Width = adornedElement.ActualWidth;
            Height = adornedElement.ActualHeight;
        }

        /// <summary>
        /// 渲染方法
        /// </summary>
        protected override void OnRender(DrawingContext drawingContext)
        {
            //如果存在事件，则进行渲染
            OnRendering?.Invoke(drawingContext);
        }

        /// <summary>
        /// When CreateOverride is set, it replaces the default constructor, so callers can supply a
        /// subclass.
        /// </summary>
        public static AnimationAdorner Create(FrameworkElement adornedElement)
        {
            if (CreateOverride == null)
                return new AnimationAdorner(adornedElement);

            return CreateOverride(adornedElement);
        }

        public static Func<FrameworkElement, AnimationAdorner> CreateOverride { get; set; }

        public Size GetElementDesiredSize()
        {
            return new Size(Width, Height);
        }
    }
}
