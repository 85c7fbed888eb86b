using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Media.Animation;
using Sytazo.Paint.Framework;
using Sytazo.Paint.Framework.Animations;

namespace Sytazo.Paint.Animation.Effects.Animations.Extensions
{
    /// <summary>
    /// Composed animation of wipe & drop
    /// </summary>
    public class WipeDropInAnimation : ComposedAnimation
    {
        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        /// <remarks>
        /// DO NOT support it!!!
        /// </remarks>
        internal WipeDropInAnimation()
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public WipeDropInAnimation(Element owner) : base(owner)
        {
            Initialize(owner);
        }

        /// <summary>
        /// Initialize default property
        /// </summary>
        /// <param name="owner">Owner of animation</param>
        private void Initialize(Element owner)
        {
            // Set default EasingFunction
            AccelerationRatio = 0.3D;
            // 0.3 + 0.7 = 1.0, the most WPF allows for the pair. These are set before the
            // sub-animations are built so they copy these values.
            DecelerationRatio = 0.7D;
            EasingFunction = new BounceEase
            {
                EasingMode = EasingMode.EaseOut,
                Bounces = 3,
                Bounciness = 3,
            };

            // Initialize sub-animation
            _diagonalWipeInAnimation = new DiagonalWipeInAnimation(owner)
            {
                Orientation = AnimationOrientation.BottomLeft,
                AccelerationRatio = AccelerationRatio,
                DecelerationRatio = DecelerationRatio,
            };
            _dropAnimation = new DropAnimation(owner)
            {
                AccelerationRatio = AccelerationRatio,
                DecelerationRatio = DecelerationRatio,
            };
            // Both sub-animations must exist before these run, or the guards below skip them.
            SetDuration();
            SetEasingFunction();

            // add children
            Children.Clear();
            Children.Add(_diagonalWipeInAnimation);
            Children.Add(_dropAnimation);
        }

        #endregion

        #region Methods

        #region Initializing

        /// <summary>
        /// Set duration
        /// </summary>
        private void SetDuration()
        {
            // DO NOT modify Duration of subclass
            if (_dropAnimation == null || _diagonalWipeInAnimation == null)
            {
                // Returns while either sub-animation is unset, as for any call before Initialize
                // creates them.
                return;
            }

            // Times come from the composed Duration, e.g. 1 s gives a 2 s drop and a 0.3 s wipe.
            _dropAnimation.Duration = TimeSpan.FromSeconds(Duration.TotalSeconds * 2.0);
            _diagonalWipeInAnimation.Duration = TimeSpan.FromSeconds(Duration.TotalSeconds * 0.3);
        }

        /// <summary>
        /// Set easing function
        /// </summary>
        private void SetEasingFunction()
        {
            // DO NOT modify EasingFunction of DiagonalWipeAnimation
            if (_dropAnimation == null)
            {
                return;
            }

            // Only the drop follows the bounce easing; the wipe keeps its own.
            _dropAnimation.EasingFunction = EasingFunction;
        }

        #endregion

        /// <summary>
        /// OnPropertyChanged override(for update UI)
        /// </summary>
        /// <inheritdoc cref="OnPropertyChanged"/>
        protected override void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base.OnPropertyChanged(sender, e);
            // Re-apply after every change so edits to Duration or EasingFunction on the composed
            // animation reach the sub-animations.
            SetDuration();
            SetEasingFunction();
        }

        protected override void SetSaveInfoData(AnimationSaveInfo saveInfo)
        {
            base.SetSaveInfoData(saveInfo);
            // The restored children replace the ones built in Initialize.
            _diagonalWipeInAnimation = Children.OfType<DiagonalWipeInAnimation>().FirstOrDefault();
            _dropAnimation = Children.OfType<DropAnimation>().FirstOrDefault();
        }

        #endregion
        #region Properties
        
        /// <summary>
        /// Drop animation
        /// </summary>
        private DropAnimation _dropAnimation;

        /// <summary>
        /// DiagonalWipeIn animation
        /// </summary>
        private DiagonalWipeInAnimation _diagonalWipeInAnimation;

        #endregion
    }
}
