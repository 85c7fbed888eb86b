/*
 * Spins its owner about RotationCenter from StartAngle to EndAngle, in degrees; the defaults give
 * one full turn from 0 to 360. InitializeStoryboard appends a RotateTransform after the owner's
 * current transform and animates its Angle, and OnCompleted puts the earlier transform back.
 * RotationCenter is held relative to the owner's outer bounds and converted to board coordinates
 * when the storyboard is built; both conversions require the owner to be an Element. The center
 * and both angles are saved and loaded with the animation.
 */
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Animation;

using Sytazo.Paint.Framework.Animations;

namespace Sytazo.Paint.Animation.Effects.Animations
{
    public class RotationAnimation : DirectAnimation
    {
        private double _startAngle;
        private double _endAngle = 360;
        private Point _rotationCenter;

        private Transform _oldTransform;

        [AnimationProperty(AnimationProperty.RotationCenter)]
        public Point RotationCenter
        {
            get { return _rotationCenter; }
            set
            {
                _rotationCenter = value;
                OnPropertyChanged("RotationCenter");
            }
        }

        public double StartAngle
        {
            get { return _startAngle; }
            set
            {
                // Only a real change assigns StartAngle and raises its notification, whereas
                // EndAngle and RotationCenter raise on every set.
                if (Math.Abs(value - _startAngle) >= double.Epsilon)
                {
                    _startAngle = value;
                    OnPropertyChanged("StartAngle");
                }
            }
        }

        [AnimationProperty(AnimationProperty.RotationAngle)]
        public double EndAngle
        {
            get { return _endAngle; }
            set
            {
                _endAngle = value;
                OnPropertyChanged("EndAngle");
            }
        }

        internal RotationAnimation()
        {
        }

        public RotationAnimation(UIElement owner) : base(owner)
        {
        }

        protected override void InitializeStoryboard()
        {
            // Recorded only when not already animating, so restarting doesn't keep the group from
            // the previous run as the transform to restore.
            if (!IsAnimating)
                _oldTransform = Owner.RenderTransform;

            var center = TransformPointOwnerToBoard(RotationCenter);

            var rotateTransform = new RotateTransform { CenterX = center.X, CenterY = center.Y };
            var transform = new TransformGroup();
            // The earlier transform comes first and the rotation second, which matches Children[1]
            // in the PropertyPath below.
            transform.Children.Add(_oldTransform);
            transform.Children.Add(rotateTransform);

            Owner.RenderTransform = transform;

            var animationAngle = new DoubleAnimation
            {
                From = StartAngle,
                To = EndAngle,
                Duration = Duration,
                AccelerationRatio = AccelerationRatio,
                DecelerationRatio = DecelerationRatio,
            };

            Storyboard.SetTarget(animationAngle, Owner);
            Storyboard.SetTargetProperty(animationAngle, new PropertyPath("(UIElement.RenderTransform).(TransformGroup.Children)[1].(RotateTransform.Angle)"));

            CustomStoryboard.Children.Clear();
            CustomStoryboard.Children.Add(animationAngle);
        }

        protected override void OnCompleted()
        {
            Owner.BeginAnimation(UIElement.RenderTransformProperty, null);
            Owner.RenderTransform = _oldTransform;

            base.OnCompleted();
        }

        protected override AnimationSaveInfo GetSaveInfoData()
        {
            var saveInfo = base.GetSaveInfoData();

            saveInfo.Center = RotationCenter;
            saveInfo.Start = StartAngle;
            saveInfo.End = EndAngle;

            return saveInfo;
        }

        protected override void SetSaveInfoData(AnimationSaveInfo saveInfo)
        {
            // Only values present in the save data overwrite the current ones; the others keep
            // what they had.
            if (saveInfo.Center != null)
                RotationCenter = saveInfo.Center;
            if (saveInfo.Start != null)
                StartAngle = (double)saveInfo.Start;
            if (saveInfo.End != null)
                EndAngle = (double)saveInfo.End;

            base.SetSaveInfoData(saveInfo);
        }

        public Point TransformPointBoardToOwner(Point point)
        {
            var element = Owner as Framework.Element;
            if (element == null)
                throw new ArgumentException("Owner isn't element!");

            var bounds = element.Outline.GetExternalBounds(true);

            // Subtracting the bounds' top-left corner moves a board point into owner-relative
            // space, and TransformPointOwnerToBoard adds it back.
            return new Point(point.X - bounds.X, point.Y - bounds.Y);
        }

        public Point TransformPointOwnerToBoard(Point point)
        {
            var element = Owner as Framework.Element;
            if (element == null)
                throw new ArgumentException("Owner isn't element!");

            var bounds = element.Outline.GetExternalBounds(true);

            // With bounds at (100,50), a center of (20,30) becomes (120,80) on the board.
            return new Point(point.X + bounds.X, point.Y + bounds.Y);
        }
    }
}
