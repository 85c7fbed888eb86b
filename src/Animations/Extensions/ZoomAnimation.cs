/*
 * Zooms an element about the center of its outline bounds, by default from scale 1 to 2 with the
 * whole duration decelerating. It also lets a caller skip to the state before or after the
 * animation without playing it. InitializeStoryboard backs up the scale center, opacity and
 * element Transform before building the base scale storyboard. BackToPreparingState restores those
 * values, and GoToPlayedState appends the end scale to the saved matrix. Every path needs the
 * owner to be an Element and throws ArgumentException otherwise.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Animation;
using Sytazo.Paint.Framework;
using Sytazo.Paint.Framework.Animations;
using Sytazo.Paint.Framework.Shapes;
using Sytazo.Windows.Mathematics;
using Sytazo.Windows.Mathematics.Geometries;

namespace Sytazo.Paint.Animation.Effects.Animations.Extensions
{
    /// <summary>
    /// Zoom Animation
    /// </summary>
    public class ZoomAnimation : ScaleAnimation, IAnimationState, IAnimationAnnotation
    {
        #region Properties

        /// <summary>
        /// 动画前的不透明度
        /// </summary>
        private double? _oldOpacity;

        /// <summary>
        /// 动画的缩放中心
        /// </summary>
        private Point _oldScaleCenter;

        /// <summary>
        /// 动画前的形变
        /// </summary>
        private Matrix? _oldTransform;
        
        /// <summary>
        /// 是否支持预览【预览时特殊处理】
        /// </summary>
        bool IAnimationAnnotation.IsSupportPreview => true;

        /// <summary>
        /// 缩放动画的默认值【放大】
        /// </summary>
        private readonly Size _defaultScale = new Size(2d, 2d);

        #endregion

        #region Constructor

        /// <summary>
        /// Default Constructor
        /// </summary>
        /// <inheritdoc cref="ScaleAnimation()"/>
        public ZoomAnimation()
        {
            Initialize();
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <inheritdoc cref="ScaleAnimation(UIElement)"/>
        public ZoomAnimation(Element owner) : base(owner)
        {
            Initialize();
        }

        /// <summary>
        /// Initialize
        /// -----
        /// Set default value
        /// </summary>
        private void Initialize()
        {
            StartScale = new Size(1, 1);
            EndScale = _defaultScale;
            // A ratio of 1 makes the zoom decelerate over its full duration.
            DecelerationRatio = 1;
        }

        #endregion

        #region Overridden

        /// <inheritdoc cref="ScaleAnimation.InitializeStoryboard"/>
        protected override void InitializeStoryboard()
        {
            // Set Scale Center：Center of bounds
            if (!(Owner is Element element))
            {
                throw new ArgumentException("Owner isn't element!");
            }

            // The center is recomputed on each initialization, so moving the element between plays
            // moves the zoom center with it.
            ScaleCenter = element.Outline.GetExternalBounds(true).Center();
            // 在结束后恢复 zoom in 和 zoom out 的中心
            _oldScaleCenter = ScaleCenter;
            // backup
            _oldOpacity = Owner.Opacity;
            _oldTransform = element.Transform;

            // The base storyboard is built only after the backups, so they hold the pre-animation
            // values.
            base.InitializeStoryboard();
        }


        #endregion

        #region IAnimationState

        /// <summary>
        /// Back to PreparingState
        /// </summary>
        public void BackToPreparingState()
        {
            // Nothing to restore if the storyboard was never initialized or the state was already
            // restored.
            if (_oldTransform == null || _oldOpacity == null)
            {
                return;
            }

            if (!(Owner is Element element))
            {
                throw new ArgumentException("Owner isn't element!");
            }

            // restore
            element.Transform = _oldTransform.Value;
            Owner.Opacity = _oldOpacity.Value;
            // Only the transform is cleared, so a second call returns early and GoToPlayedState
            // recaptures the current transform; the saved opacity stays for later use.
            _oldTransform = null;
        }

        /// <summary>
        /// Skip animation and go to PlayedState
        /// </summary>
        public void GoToPlayedState()
        {
            // 结束缩放为0说明是缩小，需要特殊处理【不能缩为0】
            var isZoomOut = Nearly.Equals(Math.Abs(EndScale.Width), 0d, 1e-05) || Nearly.Equals(Math.Abs(EndScale.Height), 0d, 1e-05);

            // If we haven't played this animation before, update the _oldTransform.
            if (_oldTransform == null)
            {
                if (!(Owner is Element element))
                {
                    throw new ArgumentException("Owner isn't element!");
                }

                // With no recorded transform, the current one becomes the base the end scale is
                // appended to.
                _oldTransform = element.Transform;
            }

            // animation
            SetScaleTransform(isZoomOut ? _defaultScale : EndScale, _oldTransform.Value, _oldScaleCenter);
            if (_oldOpacity != null)
            {
                // For example, EndScale (0, 0.5) has a zero width, so the element is scaled by the
                // default 2 and hidden with opacity 0 instead of collapsing to zero size.
                Owner.Opacity = isZoomOut ? 0 : _oldOpacity.Value;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// 为目标设置形变
        /// </summary>
        /// <param name="scaleSize">缩放尺寸</param>
        /// <param name="matrix">目标的Transform</param>
        /// <param name="scaleCenter">缩放中心</param>
        private void SetScaleTransform(Size scaleSize, Matrix matrix, Point scaleCenter)
        {
            if (!(Owner is Element element))
            {
                throw new ArgumentException("Owner isn't element!");
            }

            var scaleTransform = new ScaleTransform
            {
                CenterX = scaleCenter.X,
                CenterY = scaleCenter.Y,
                ScaleX = scaleSize.Width,
                ScaleY = scaleSize.Height
            };
            // Append applies the scale after the existing matrix. With an identity matrix, center
            // (50,50) and scale 2, the point (60,50) maps to (70,50). Matrix is a struct, so the
            // saved _oldTransform is unchanged.
            matrix.Append(scaleTransform.Value);
            element.Transform = matrix;
        }

        #endregion
    }
}
