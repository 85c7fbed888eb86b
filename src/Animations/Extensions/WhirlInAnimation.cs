/*
 * Brings an element in with a spin, a squash and a sideways slide. It stacks rotate, scale and
 * translate transforms after the element's existing render transform and animates them through one
 * storyboard. InitializeStoryboard saves the old transform, builds the group around the element's
 * centre, and adds five keyframe animations addressed by child index. OnCompleted clears the
 * animation and puts the saved transform back, so the two calls must run as a pair; the original
 * transform is kept only in _oldTransform.
 */
namespace Sytazo.Paint.Animation.Effects.Animations.Extensions
{
    using System;
    using System.Windows;
    using System.Windows.Media;
    using System.Windows.Media.Animation;

    using Sytazo.Paint.Framework;
    using Sytazo.Paint.Framework.Animations;
    using Sytazo.Windows.Mathematics.Geometries;

    using Point = System.Windows.Point;

    public class WhirlInAnimation : DirectAnimation
    {
        /// <summary>
        /// Every keyframe time is a fraction of this value; a 2 s Duration puts marks at 0.4 s, 0.5
        /// s and 1 s.
        /// </summary>
        private double TotalSeconds => Duration.TotalSeconds;

        private Transform _oldTransform;
        private Point _initialCenter;

        internal WhirlInAnimation() {}

        public WhirlInAnimation(Element owner) : base(owner) {}

        protected override void InitializeStoryboard()
        {
            Element owner = Owner as Element;
            if (owner == null) {
                throw new ArgumentException("Owner isn't element!");
            }

            // Rotation and scaling pivot around the middle of owner.Bounds; the translate needs no
            // centre.
            _initialCenter = Geometry2D.Center(owner.Bounds);
            _oldTransform  = Owner.RenderTransform;
            RotateTransform rotateTransform = new() { CenterX = _initialCenter.X, CenterY = _initialCenter.Y };
            ScaleTransform scaleTransform = new() { CenterX = _initialCenter.X, CenterY = _initialCenter.Y };
            TranslateTransform translateTransform = new();
            TransformGroup transformGroup = new();
            // The old transform sits at index 0, so indices 1, 2 and 3 in the property paths below
            // point at rotate, scale and translate. Changing the order of these Adds breaks those
            // paths.
            transformGroup.Children.Add(_oldTransform);
            transformGroup.Children.Add(rotateTransform);
            transformGroup.Children.Add(scaleTransform);
            transformGroup.Children.Add(translateTransform);
            Owner.RenderTransform = transformGroup;

            // The element turns from -90 degrees to upright over the first half, then holds 0.
            DoubleAnimationUsingKeyFrames angleAnimation = new()
                                                           {
                                                               KeyFrames = new DoubleKeyFrameCollection
                                                                           {
                                                                               new EasingDoubleKeyFrame(-90, KeyTime.FromTimeSpan(TimeSpan.FromSeconds(0))),
                                                                               new EasingDoubleKeyFrame(0, KeyTime.FromTimeSpan(TimeSpan.FromSeconds(TotalSeconds / 2))) { EasingFunction = new QuadraticEase { EasingMode = EasingMode.EaseInOut } }
                                                                           }
                                                           };

            // Width holds at 1 until a fifth of the run, narrows to 0.1 at the halfway point, and
            // widens back to 1 at the end. With a 1 s Duration those marks are 0.2 s, 0.5 s and 1
            // s.
            DoubleAnimationUsingKeyFrames scaleX = new()
                                                   {
                                                       KeyFrames = new DoubleKeyFrameCollection
                                                                   {
                                                                       new EasingDoubleKeyFrame(1, KeyTime.FromTimeSpan(TimeSpan.FromSeconds(TotalSeconds / 5))),
                                                                       new EasingDoubleKeyFrame(0.1, KeyTime.FromTimeSpan(TimeSpan.FromSeconds(TotalSeconds / 2))) { EasingFunction = new PowerEase { EasingMode = EasingMode.EaseInOut } },
                                                                       new EasingDoubleKeyFrame(1, KeyTime.FromTimeSpan(TimeSpan.FromSeconds(TotalSeconds))) { EasingFunction = new PowerEase { EasingMode = EasingMode.EaseOut } }
                                                                   }
                                                   };

            // Height follows the same timing as ScaleX but dips only to 0.9, so the squash is
            // mostly horizontal.
            DoubleAnimationUsingKeyFrames scaleY = new()
                                                   {
                                                       KeyFrames = new DoubleKeyFrameCollection
                                                                   {
                                                                       new EasingDoubleKeyFrame(1, KeyTime.FromTimeSpan(TimeSpan.FromSeconds(TotalSeconds / 5))),
                                                                       new EasingDoubleKeyFrame(0.9, KeyTime.FromTimeSpan(TimeSpan.FromSeconds(TotalSeconds / 2))) { EasingFunction = new PowerEase { EasingMode = EasingMode.EaseInOut } },
                                                                       new EasingDoubleKeyFrame(1, KeyTime.FromTimeSpan(TimeSpan.FromSeconds(TotalSeconds))) { EasingFunction = new PowerEase { EasingMode = EasingMode.EaseOut } }
                                                                   }
                                                   };

            // Vertical offset stays 0 until a quarter of the run, reaches 150 at the halfway
            // point, then returns to 0. Positive Y moves down in WPF.
            DoubleAnimationUsingKeyFrames yAnimation = new()
                                                       {
                                                           KeyFrames = new DoubleKeyFrameCollection
                                                                       {
                                                                           new EasingDoubleKeyFrame(0, KeyTime.FromTimeSpan(TimeSpan.FromSeconds(TotalSeconds / 4))) { EasingFunction = new QuadraticEase { EasingMode = EasingMode.EaseInOut } },
                                                                           new EasingDoubleKeyFrame(150, KeyTime.FromTimeSpan(TimeSpan.FromSeconds(TotalSeconds / 2))) { EasingFunction = new QuadraticEase { EasingMode = EasingMode.EaseInOut } },
                                                                           new EasingDoubleKeyFrame(0, KeyTime.FromTimeSpan(TimeSpan.FromSeconds(TotalSeconds))) { EasingFunction = new QuadraticEase { EasingMode = EasingMode.EaseInOut } }
                                                                       }
                                                       };

            // The element starts 600 units to the right and slides home by the halfway point,
            // finishing together with the rotation.
            DoubleAnimationUsingKeyFrames xAnimation = new()
                                                       {
                                                           KeyFrames = new DoubleKeyFrameCollection
                                                                       {
                                                                           new EasingDoubleKeyFrame(600, KeyTime.FromTimeSpan(TimeSpan.FromSeconds(0))) { EasingFunction = new QuadraticEase { EasingMode = EasingMode.EaseInOut } },
                                                                           new EasingDoubleKeyFrame(0, KeyTime.FromTimeSpan(TimeSpan.FromSeconds(TotalSeconds / 2)))
                                                                       }
                                                       };


            // Paths resolve through the TransformGroup assigned above, so this must follow the
            // RenderTransform assignment.
            Storyboard.SetTarget(angleAnimation, Owner);
            Storyboard.SetTargetProperty(angleAnimation,
                                         new PropertyPath("(UIElement.RenderTransform).(TransformGroup.Children)[1].(RotateTransform.Angle)"));

            Storyboard.SetTarget(scaleX, Owner);
            Storyboard.SetTargetProperty(scaleX,
                                         new PropertyPath("(UIElement.RenderTransform).(TransformGroup.Children)[2].(ScaleTransform.ScaleX)"));

            Storyboard.SetTarget(scaleY, Owner);
            Storyboard.SetTargetProperty(scaleY,
                                         new PropertyPath("(UIElement.RenderTransform).(TransformGroup.Children)[2].(ScaleTransform.ScaleY)"));

            Storyboard.SetTarget(xAnimation, Owner);
            Storyboard.SetTargetProperty(xAnimation,
                                         new PropertyPath("(UIElement.RenderTransform).(TransformGroup.Children)[3].(TranslateTransform.X)"));

            Storyboard.SetTarget(yAnimation, Owner);
            Storyboard.SetTargetProperty(yAnimation,
                                         new PropertyPath("(UIElement.RenderTransform).(TransformGroup.Children)[3].(TranslateTransform.Y)"));

            // Clearing first prevents duplicates when initialisation is repeated. The order of the
            // Adds does not affect timing, because each animation carries its own key times.
            CustomStoryboard.Children.Clear();
            CustomStoryboard.Children.Add(yAnimation);
            CustomStoryboard.Children.Add(angleAnimation);
            CustomStoryboard.Children.Add(xAnimation);
            CustomStoryboard.Children.Add(scaleY);
            CustomStoryboard.Children.Add(scaleX);
        }

        protected override void OnCompleted()
        {
            // 动画完成时恢复原来Owner的RenderTransofrm
            Owner.BeginAnimation(UIElement.RenderTransformProperty, null);
            Owner.RenderTransform = _oldTransform;
            base.OnCompleted();
        }
    }
}
