/*
 * Makes the owner drop into place by animating a vertical translation from -300 to 0 with the
 * configured duration, easing and ratios, using ElasticEase unless another easing is set.
 * InitializeStoryboard wraps the owner's render transform in a group whose first child is a new
 * translation, and OnCompleted puts the saved transform back. That transform is captured only
 * while not animating, so re-initializing mid-play keeps the transform from before the drop rather
 * than the group installed here.
 */
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Animation;
using Sytazo.Paint.Framework;
using Sytazo.Paint.Framework.Animations;

namespace Sytazo.Paint.Animation.Effects.Animations.Extensions
{
    /// <summary>
    /// Drop Animation
    /// </summary>
    public class DropAnimation : DirectAnimation
    {
        #region Properties

        /// <summary>
        /// Old Transform of Owner
        /// </summary>
        private Transform _oldTransform;

        #endregion

        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        public DropAnimation()
        {
            Initialize();
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public DropAnimation(Element owner) : base(owner)
        {
            Initialize();
        }

        /// <summary>
        /// Initialize default
        /// </summary>
        private void Initialize()
        {
            EasingFunction = new ElasticEase();
        }

        #endregion

        #region Overridden Methods

        /// <summary>
        /// Initialize Storyboard
        /// </summary>
        protected override void InitializeStoryboard()
        {
            // record old transform
            if (!IsAnimating)
                _oldTransform = Owner.RenderTransform;

            // set new transform
            var translateTransform = new TranslateTransform();
            // The translation must be the group's first child because the property path below
            // addresses Children[0].
            var transform = new TransformGroup();
            transform.Children.Add(translateTransform);
            // The saved transform is applied after the translation, so the element keeps its
            // previous transform while the offset moves it in local coordinates; at From = -300 it
            // starts 300 units above its resting place.
            transform.Children.Add(_oldTransform);
            Owner.RenderTransform = transform;

            // create translate animation
            var animation = new DoubleAnimation
            {
                From = -300,
                To = 0,
                Duration = Duration,
                EasingFunction = EasingFunction,
                AccelerationRatio = AccelerationRatio,
                DecelerationRatio = DecelerationRatio,
            };
            Storyboard.SetTarget(animation, Owner);
            Storyboard.SetTargetProperty(animation,
                new PropertyPath("(UIElement.RenderTransform).(TransformGroup.Children)[0].(TranslateTransform.Y)"));

            // set CustomStoryboard
            CustomStoryboard.Children.Clear();
            // Clearing first keeps repeated initialization from stacking several drop animations.
            CustomStoryboard.Children.Add(animation);
        }

        /// <summary>
        /// End animation
        /// </summary>
        protected override void OnCompleted()
        {
            // clear animation and restore old transform
            Owner.BeginAnimation(UIElement.RenderTransformProperty, null);
            // Clears any animation on RenderTransform before the saved transform is reassigned,
            // and both happen before the base completion logic runs.
            Owner.RenderTransform = _oldTransform;
            base.OnCompleted();
        }

        #endregion
    }
}
