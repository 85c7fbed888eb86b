/*
 * Makes an Element dip down 150 units while squeezing to 10% width and 90% height, then spring
 * back to full size and rise while it turns to -90 degrees and slides 600 units right.
 * InitializeStoryboard wraps the existing RenderTransform in a group with a rotation and a scale,
 * both about the bounds center, followed by a translation. It adds five key-frame animations
 * directly to CustomStoryboard, where they all start together. OnCompleted removes the group and
 * restores the transform saved before the first run.
 */
using System;
using System.Windows;
using System.Windows.Media.Animation;
using System.Windows.Media;
using Sytazo.Paint.Framework;
using Sytazo.Windows.Mathematics.Geometries;

namespace Sytazo.Paint.Animation.Effects.Animations.Extensions
{
    public class WhirlOutAnimation : DirectAnimation
    {
        private double TotalSeconds => Duration.TotalSeconds;

        /// <summary>
        /// This is the transform from before the first run; OnCompleted puts it back.
        /// </summary>
        private Transform _oldTransform;
        private Point _initialCenter;

        internal WhirlOutAnimation()
        {
        }

        public WhirlOutAnimation(Element owner) : base(owner)
        {
        }

        protected override void InitializeStoryboard()
        {
            if (Owner is not Element ownerElement)
            {
                throw new ArgumentException("Owner isn't element!");
            }

            // This is the shared pivot for both rotation and scale, taken from the bounds once per
            // initialization.
            _initialCenter = Geometry2D.Center(ownerElement.Bounds);
            // Saving only when idle stops a restart mid-run from capturing the group built below
            // as the original.
            if (!IsAnimating)
                _oldTransform = Owner.RenderTransform;
            var rotateTransform = new RotateTransform()
            {
                CenterX = _initialCenter.X,
                CenterY = _initialCenter.Y
            };
            var transform = new ScaleTransform()
            {
                CenterX = _initialCenter.X,
                CenterY = _initialCenter.Y
            };
            var translateTransform = new TranslateTransform();
            var groupTransform = new TransformGroup();
            // The order of the children sets the path indexes below: 0 is the saved transform, 1
            // the rotation, 2 the scale and 3 the translation. Changing the order breaks every
            // target.
            groupTransform.Children.Add(_oldTransform);
            groupTransform.Children.Add(rotateTransform);
            groupTransform.Children.Add(transform);
            groupTransform.Children.Add(translateTransform);
            Owner.RenderTransform = groupTransform;
            // The first key holds 0 until T/2, so turning only starts halfway through. A quadratic
            // ease-in-out then carries it to -90 at T.
            DoubleAnimationUsingKeyFrames angle = new DoubleAnimationUsingKeyFrames
            {
                KeyFrames = new DoubleKeyFrameCollection()
                {
                    new EasingDoubleKeyFrame(0, KeyTime.FromTimeSpan(TimeSpan.FromSeconds(TotalSeconds / 2))),
                    new EasingDoubleKeyFrame(-90, KeyTime.FromTimeSpan(TimeSpan.FromSeconds(TotalSeconds)))
                    {
                        EasingFunction = new QuadraticEase
                        {
                            EasingMode = EasingMode.EaseInOut
                        }
                    }
                }
            };
            // Starting from the scale's default of 1, width shrinks to 0.1 at T/2 on an ease-in
            // power curve (power 2 by default). It is back to 1 at 4T/5 and holds there.
            DoubleAnimationUsingKeyFrames scaleX = new DoubleAnimationUsingKeyFrames
            {
                KeyFrames = new DoubleKeyFrameCollection()
                {
                    new EasingDoubleKeyFrame(0.1, KeyTime.FromTimeSpan(TimeSpan.FromSeconds(TotalSeconds / 2)))
                    {
                        EasingFunction = new PowerEase
                        {
                            EasingMode = EasingMode.EaseIn
                        }
                    },
                    new EasingDoubleKeyFrame(1, KeyTime.FromTimeSpan(TimeSpan.FromSeconds(TotalSeconds / 5 * 4)))
                    {
                        EasingFunction = new PowerEase
                        {
                            EasingMode = EasingMode.EaseInOut
                        }
                    }
                }
            };
            // Height follows the same timing as scaleX but only drops to 0.9, so the squeeze is
            // mostly horizontal.
            DoubleAnimationUsingKeyFrames scaleY = new DoubleAnimationUsingKeyFrames
            {
                KeyFrames = new DoubleKeyFrameCollection()
                {
                    new EasingDoubleKeyFrame(0.9, KeyTime.FromTimeSpan(TimeSpan.FromSeconds(TotalSeconds / 2)))
                    {
                        EasingFunction = new PowerEase
                        {
                            EasingMode = EasingMode.EaseIn
                        }
                    },
                    new EasingDoubleKeyFrame(1, KeyTime.FromTimeSpan(TimeSpan.FromSeconds(TotalSeconds / 5 * 4)))
                    {
                        EasingFunction = new PowerEase
                        {
                            EasingMode = EasingMode.EaseInOut
                        }
                    }
                }
            };
            // Positive Y moves down. With T = 1 s, the element sinks 150 by 0.5 s, is back at 0 by
            // 0.75 s, and holds 0 until the end.
            DoubleAnimationUsingKeyFrames y = new DoubleAnimationUsingKeyFrames
            {
                KeyFrames = new DoubleKeyFrameCollection()
                {
                    new EasingDoubleKeyFrame(150, KeyTime.FromTimeSpan(TimeSpan.FromSeconds(TotalSeconds / 2)))
                    {
                        EasingFunction = new QuadraticEase
                        {
                            EasingMode = EasingMode.EaseInOut
                        }
                    },
                    new EasingDoubleKeyFrame(0, KeyTime.FromTimeSpan(TimeSpan.FromSeconds(TotalSeconds / 4 * 3)))
                    {
                        EasingFunction = new QuadraticEase
                        {
                            EasingMode = EasingMode.EaseInOut
                        }
                    }
                }
            };
            // With T = 1 s, the element stays at 0 until 0.5 s and then slides to 600 by 1 s. Both
            // 600 and the 150 above are fixed distances, not scaled to the element's size.
            DoubleAnimationUsingKeyFrames x = new DoubleAnimationUsingKeyFrames
            {
                KeyFrames = new DoubleKeyFrameCollection()
                {
                    new EasingDoubleKeyFrame(0, KeyTime.FromTimeSpan(TimeSpan.FromSeconds(TotalSeconds / 2))),
                    new EasingDoubleKeyFrame(600, KeyTime.FromTimeSpan(TimeSpan.FromSeconds(TotalSeconds)))
                    {
                        EasingFunction = new QuadraticEase
                        {
                            EasingMode = EasingMode.EaseInOut
                        }
                    }
                }
            };
            
            Storyboard.SetTarget(angle, Owner);
            Storyboard.SetTargetProperty(angle,
                new PropertyPath(
                    $"(UIElement.{nameof(UIElement.RenderTransform)}).(TransformGroup.Children)[1].(RotateTransform.Angle)"));
            Storyboard.SetTarget(scaleX, Owner);
            Storyboard.SetTargetProperty(scaleX,
                new PropertyPath(
                    $"(UIElement.{nameof(UIElement.RenderTransform)}).(TransformGroup.Children)[2].(ScaleTransform.ScaleX)"));
            Storyboard.SetTarget(scaleY, Owner);
            Storyboard.SetTargetProperty(scaleY,
                new PropertyPath(
                    $"(UIElement.{nameof(UIElement.RenderTransform)}).(TransformGroup.Children)[2].(ScaleTransform.ScaleY)"));
            Storyboard.SetTarget(x, Owner);
            Storyboard.SetTargetProperty(x,
                new PropertyPath(
                    $"(UIElement.{nameof(UIElement.RenderTransform)}).(TransformGroup.Children)[3].(TranslateTransform.X)"));
            Storyboard.SetTarget(y, Owner);
            Storyboard.SetTargetProperty(y,
                new PropertyPath(
                    $"(UIElement.{nameof(UIElement.RenderTransform)}).(TransformGroup.Children)[3].(TranslateTransform.Y)"));

            // Clearing lets each initialization replace the animations instead of appending. There
            // is no outer acceleration or deceleration here, so only the key frames' own easing
            // shapes the motion.
            CustomStoryboard.Children.Clear();
            CustomStoryboard.Children.Add(y);
            CustomStoryboard.Children.Add(angle);
            CustomStoryboard.Children.Add(x);
            CustomStoryboard.Children.Add(scaleY);
            CustomStoryboard.Children.Add(scaleX);
        }

        protected override void OnCompleted()
        {
            // Any animation on the RenderTransform property is cleared before the saved transform
            // takes the group's place.
            Owner.BeginAnimation(UIElement.RenderTransformProperty, null);
            Owner.RenderTransform = _oldTransform;
            base.OnCompleted();
        }
    }
}
