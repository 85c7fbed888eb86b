/*
 * Scales its owner from StartScale to EndScale by putting a ScaleTransform after the owner's
 * existing render transform and animating its ScaleX and ScaleY. When the animation completes, the
 * saved transform is restored. Building the storyboard replaces its children each time, and the
 * original transform is captured only when no run is in progress. The default scales, 0,0 to 1,1,
 * grow the owner from nothing to full size. The scales and center round-trip through
 * AnimationSaveInfo.
 */
using Sytazo.Paint.Framework.Animations;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Animation;
using Point = System.Windows.Point;
using Size = System.Windows.Size;

namespace Sytazo.Paint.Animation.Effects.Animations
{
    public class ScaleAnimation : DirectAnimation
    {
        private Transform _oldTransform;
        private Size _startScale;
        private Size _endScale;
        private Point _scaleCenter;

        /// <summary>
        /// If either component is negative, the whole size is reset to the 0,0 default. For
        /// example, setting -1,2 stores 0,0, not 0,2.
        /// </summary>
        public Size StartScale
        {
            get => _startScale;
            set
            {
                if (!Validate(value))
                {
                    value = _defaultStartScale;
                }
                _startScale = value;
                OnPropertyChanged(nameof(StartScale));
            }
        }

        /// <summary>
        /// If either component is negative, the whole size is replaced by the 1,1 default.
        /// </summary>
        [AnimationProperty(AnimationProperty.ZoomScale)]
        public Size EndScale
        {
            get => _endScale;
            set
            {
                if (!Validate(value))
                {
                    value = _defaultEndScale;
                }
                _endScale = value;
                OnPropertyChanged(nameof(EndScale));
            }
        }

        /// <summary>
        /// The center is passed straight to the ScaleTransform's CenterX and CenterY without
        /// validation.
        /// </summary>
        public Point ScaleCenter
        {
            get => _scaleCenter;
            set
            {
                _scaleCenter = value;
                OnPropertyChanged(nameof(ScaleCenter));
            }
        }

        /// <summary>
        /// Field initializers run before any constructor body, so these defaults are ready when
        /// Initialize uses them.
        /// </summary>
        private readonly Size _defaultStartScale = new Size(0, 0);
        private readonly Size _defaultEndScale = new Size(1, 1);

        internal ScaleAnimation()
        {
            Initialize();
        }

        public ScaleAnimation(UIElement owner) : base(owner)
        {
            Initialize();
        }

        #region Overrides of AnimationBase

        protected override void InitializeStoryboard()
        {
            // While a run is in progress, RenderTransform already holds the group built below.
            // Capturing it again would nest groups and make OnCompleted restore the group instead
            // of the original transform.
            if (!IsAnimating)
                _oldTransform = Owner.RenderTransform;

            ScaleTransform scaleTransform = new ScaleTransform
            {
                CenterX = ScaleCenter.X,
                CenterY = ScaleCenter.Y
            };

            TransformGroup transformGroup = new TransformGroup();
            // The old transform sits at index 0 and the scale at index 1. The property paths below
            // rely on this order through Children[1], and it makes the scale apply after the
            // existing transform.
            transformGroup.Children.Add(_oldTransform);
            transformGroup.Children.Add(scaleTransform);

            Owner.RenderTransform = transformGroup;

            // Both axes share the same duration and easing ratios, so width and height scale in
            // step.
            DoubleAnimation animationWidth = new DoubleAnimation
            {
                Duration = Duration,
                AccelerationRatio = AccelerationRatio,
                DecelerationRatio = DecelerationRatio
            };
            DoubleAnimation animationHeight = new DoubleAnimation
            {
                Duration = Duration,
                AccelerationRatio = AccelerationRatio,
                DecelerationRatio = DecelerationRatio
            };

            Storyboard.SetTarget(animationWidth, Owner);
            Storyboard.SetTargetProperty(animationWidth,
                new PropertyPath("(UIElement.RenderTransform).(TransformGroup.Children)[1].(ScaleTransform.ScaleX)"));
            animationWidth.From = StartScale.Width;
            animationWidth.To = EndScale.Width;


            Storyboard.SetTarget(animationHeight, Owner);
            Storyboard.SetTargetProperty(animationHeight,
                new PropertyPath("(UIElement.RenderTransform).(TransformGroup.Children)[1].(ScaleTransform.ScaleY)"));
            animationHeight.From = StartScale.Height;
            animationHeight.To = EndScale.Height;

            // Clearing first keeps repeated builds from stacking duplicate animations in the
            // storyboard.
            CustomStoryboard.Children.Clear();
            CustomStoryboard.Children.Add(animationWidth);
            CustomStoryboard.Children.Add(animationHeight);
        }

        protected override void OnCompleted()
        {
            // Removing any animation on RenderTransformProperty and then reassigning the saved
            // transform drops the temporary group. It also leaves the owner as it was before the
            // run, and this happens before base.OnCompleted runs.
            Owner.BeginAnimation(UIElement.RenderTransformProperty, null);
            Owner.RenderTransform = _oldTransform;
            base.OnCompleted();
        }

        #endregion

        private void Initialize()
        {
            StartScale = _defaultStartScale;
            EndScale = _defaultEndScale;
        }

        /// <summary>
        /// Zero is allowed, so a scale of 0 (invisible) passes, while any negative component fails.
        /// </summary>
        private static bool Validate(Size size)
        {
            return size.Width >= 0 && size.Height >= 0;
        }

        protected override AnimationSaveInfo GetSaveInfoData()
        {
            AnimationSaveInfo info = base.GetSaveInfoData();
            info.StartSize = StartScale;
            info.EndSize = EndScale;
            info.Center = ScaleCenter;
            return info;
        }

        /// <summary>
        /// The values go through the property setters, so saved sizes with negative components fall
        /// back to the defaults. The base data is applied afterwards.
        /// </summary>
        protected override void SetSaveInfoData(AnimationSaveInfo saveInfo)
        {
            StartScale = saveInfo.StartSize;
            EndScale = saveInfo.EndSize;
            ScaleCenter = saveInfo.Center;
            base.SetSaveInfoData(saveInfo);
        }
    }
}
