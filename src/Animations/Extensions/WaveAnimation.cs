/*
 * Makes an Element tilt to 30 degrees, swing to -30 and settle at 0 while it hops up by half its
 * height and lands. InitializeStoryboard wraps the element's existing RenderTransform in a group
 * with a rotation about the bounds center and a translation, then puts a nested storyboard that
 * animates them into CustomStoryboard. OnCompleted puts the saved transform back.
 */
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Animation;
using Sytazo.Paint.Framework;
using Sytazo.Windows.Mathematics.Geometries;

namespace Sytazo.Paint.Animation.Effects.Animations.Extensions
{
    internal class WaveAnimation : DirectAnimation
    {
        private double TotalSeconds => Duration.TotalSeconds;
        private readonly double _timeOut = 0.4;
        private Transform _oldTransform;
        private Point _initialRotationCenter;


        internal WaveAnimation()
        {
        }


        public WaveAnimation(Element owner) : base(owner)
        {
        }

        protected override void InitializeStoryboard()
        {
            if (Owner is not Element ownerElement)
            {
                throw new ArgumentException("Owner isn't element!");
            }

            // The pivot comes from the bounds once per initialization, so it stays fixed for the
            // whole run.
            _initialRotationCenter = Geometry2D.Center(ownerElement.Bounds);
            var ownerHeight = ownerElement.Bounds.Height;
            // The transform is saved only when not animating, so a restart mid-run keeps the
            // transform from before the first run rather than a group built here.
            if (!IsAnimating)
                _oldTransform = Owner.RenderTransform;
            var rotateTransform = new RotateTransform()
            {
                CenterX = _initialRotationCenter.X,
                CenterY = _initialRotationCenter.Y
            };
            var translateTransform = new TranslateTransform();
            var groupTransform = new TransformGroup();
            // The order of the children sets the indexes in the property paths below: 0 is the
            // saved transform, 1 the rotation and 2 the translation. Reordering them breaks the
            // targets.
            groupTransform.Children.Add(_oldTransform);
            groupTransform.Children.Add(rotateTransform);
            groupTransform.Children.Add(translateTransform);
            Owner.RenderTransform = groupTransform;
            // With T = 1 s, the angle reaches 30 at 0.25 s, -30 at 0.75 s and 0 at 1 s, starting
            // from the rotation's 0.
            DoubleAnimationUsingKeyFrames angle = new DoubleAnimationUsingKeyFrames
            {
                KeyFrames = new DoubleKeyFrameCollection()
                {
                    new EasingDoubleKeyFrame(30, KeyTime.FromTimeSpan(TimeSpan.FromSeconds(TotalSeconds / 4))),
                    new EasingDoubleKeyFrame(-30, KeyTime.FromTimeSpan(TimeSpan.FromSeconds(TotalSeconds / 4 * 3))),
                    new EasingDoubleKeyFrame(0, KeyTime.FromTimeSpan(TimeSpan.FromSeconds(TotalSeconds)))
                }
            };
            // Negative Y moves up. With T = 1 s and height 100, the value is -50 at 0.5 s, back to
            // 0 at 0.9 s and held to 1 s. When T is 0.3 s or less, the landing key falls at T
            // itself.
            DoubleAnimationUsingKeyFrames y = new DoubleAnimationUsingKeyFrames
            {
                KeyFrames = new DoubleKeyFrameCollection()
                {
                    new EasingDoubleKeyFrame(-ownerHeight / 2, KeyTime.FromTimeSpan(TimeSpan.FromSeconds(TotalSeconds / 2))),
                    new EasingDoubleKeyFrame(0,
                        KeyTime.FromTimeSpan(TimeSpan.FromSeconds(TotalSeconds > 0.3 ? TotalSeconds - 0.1 : TotalSeconds))),
                    new EasingDoubleKeyFrame(0, KeyTime.FromTimeSpan(TimeSpan.FromSeconds(TotalSeconds))),
                }
            };


            Storyboard.SetTarget(angle, Owner);
            Storyboard.SetTargetProperty(angle,
                new PropertyPath(
                    $"(UIElement.{nameof(UIElement.RenderTransform)}).(TransformGroup.Children)[1].(RotateTransform.Angle)"));
            Storyboard.SetTarget(y, Owner);
            Storyboard.SetTargetProperty(y,
                new PropertyPath(
                    $"(UIElement.{nameof(UIElement.RenderTransform)}).(TransformGroup.Children)[1].(RotateTransform.CenterY)"));
            Storyboard.SetTarget(y, Owner);
            Storyboard.SetTargetProperty(y,
                new PropertyPath(
                    $"(UIElement.{nameof(UIElement.RenderTransform)}).(TransformGroup.Children)[2].(TranslateTransform.Y)"));

            // Ratios of 0.5 speed time up over the first half and slow it over the second, on top
            // of the key frames. FillBehavior.Stop drops the animated values at the end.
            var angleAndTranslateStoryboard = new Storyboard()
            {
                Duration = Duration,
                AccelerationRatio = 0.5,
                DecelerationRatio = 0.5,
                FillBehavior = FillBehavior.Stop
            };
            angleAndTranslateStoryboard.Children.Add(angle);
            angleAndTranslateStoryboard.Children.Add(y);
            // Clearing first keeps repeated initializations from stacking storyboards.
            CustomStoryboard.Children.Clear();
            CustomStoryboard.Children.Add(angleAndTranslateStoryboard);
        }

        protected override void OnCompleted()
        {
            // Any animation on the RenderTransform property itself is cleared before the saved
            // transform replaces the group.
            Owner.BeginAnimation(UIElement.RenderTransformProperty, null);
            Owner.RenderTransform = _oldTransform;
            base.OnCompleted();
        }
    }
}
