/*
 * Moves its owner, which must be an Element, along Path by animating an added translate offset;
 * path coordinates act as offsets from the element's location. InitializeStoryboard wraps the
 * owner's transform in a group headed by a TranslateTransform and drives its X and Y from Path,
 * and OnCompleted puts the earlier transform back. GoToPlayedState and BackToPreparingState jump
 * the element to the path's end and back without playing, sharing _oldLocation as the place to
 * return to. Path is also the value saved and loaded.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Animation;

using Sytazo.Paint.Framework;

namespace Sytazo.Paint.Animation.Effects.Animations
{
    public class PathAnimation : DirectAnimation, Framework.Animations.IAnimationState
    {
        public PathGeometry Path { get; }

        private Transform _oldTransform;
        private Point? _oldLocation;

        internal PathAnimation()
        {
            Path = new PathGeometry();
        }

        public PathAnimation(UIElement owner) : base(owner)
        {
            Path = new PathGeometry();
        }

        public void BackToPreparingState()
        {
            if (_oldLocation == null)
                return;

            var element = Owner as Element;
            if (element != null)
                element.Location = _oldLocation.Value;
            _oldLocation = null;
        }

        /// <summary>
        /// Shifts the element by the last path point: location (10,20) with last point (30,5)
        /// becomes (40,25). An empty path leaves the element alone. The first location is kept only
        /// if none is stored yet, so a repeated call moves further while BackToPreparingState still
        /// returns to the start.
        /// </summary>
        public void GoToPlayedState()
        {
            var points = Path.GetPoints().ToArray();
            if (!points.Any())
                return;

            var element = Owner as Element;
            if (element != null)
            {
                if (_oldLocation == null)
                    _oldLocation = element.Location;

                var x = element.Location.X + points.Last().X;
                var y = element.Location.Y + points.Last().Y;

                element.Location = new Point(x, y);
            }
        }

        protected override void InitializeStoryboard()
        {
            var element = Owner as Element;
            if (element == null)
                throw new ArgumentException("Owner isn't element!");

            _oldLocation = element.Location;

            // Captured only when not already animating, so a restart doesn't take the group built
            // by the previous run as the transform to restore.
            if (!IsAnimating)
                _oldTransform = Owner.RenderTransform;

            var translateTransform = new TranslateTransform();
            var transform = new TransformGroup();
            transform.Children.Add(translateTransform);
            // Order matters here: the PropertyPaths below address Children[0], so the translate
            // must stay first in the group.
            transform.Children.Add(_oldTransform);

            Owner.RenderTransform = transform;

            var animationX = new DoubleAnimationUsingPath
            {
                PathGeometry = Path,
                Duration = Duration,
                Source = PathAnimationSource.X,
                AccelerationRatio = AccelerationRatio,
                DecelerationRatio = DecelerationRatio,
            };

            var animationY = new DoubleAnimationUsingPath
            {
                PathGeometry = Path,
                Duration = Duration,
                Source = PathAnimationSource.Y,
                AccelerationRatio = AccelerationRatio,
                DecelerationRatio = DecelerationRatio,
            };

            Storyboard.SetTarget(animationX, Owner);
            Storyboard.SetTargetProperty(animationX, new PropertyPath("(UIElement.RenderTransform).(TransformGroup.Children)[0].(TranslateTransform.X)"));
            Storyboard.SetTarget(animationY, Owner);
            Storyboard.SetTargetProperty(animationY, new PropertyPath("(UIElement.RenderTransform).(TransformGroup.Children)[0].(TranslateTransform.Y)"));

            CustomStoryboard.Children.Clear();
            CustomStoryboard.Children.Add(animationX);
            CustomStoryboard.Children.Add(animationY);
        }

        protected override void OnCompleted()
        {
            // Any animation on RenderTransform is cleared before assigning, so the restored
            // transform takes effect.
            Owner.BeginAnimation(UIElement.RenderTransformProperty, null);
            Owner.RenderTransform = _oldTransform;

            base.OnCompleted();
        }

        protected override Framework.Animations.AnimationSaveInfo GetSaveInfoData()
        {
            var saveInfo = base.GetSaveInfoData();
            saveInfo.Path = Path;
            return saveInfo;
        }

        protected override void SetSaveInfoData(Framework.Animations.AnimationSaveInfo saveInfo)
        {
            Path.Figures.Clear();
            if (saveInfo.Path != null)
                Path.AddGeometry(saveInfo.Path);
            base.SetSaveInfoData(saveInfo);
        }
    }
}
