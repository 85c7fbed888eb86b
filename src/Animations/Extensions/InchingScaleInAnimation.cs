/*
 * Makes an element appear by growing it from scale 0 to 3 around the center of its transformed
 * bounds, while fading it in and then out, over twice the length of Duration. When no animation is
 * running, InitializeStoryboard saves the element's opacity and render transform, then wraps the
 * transform in a group so the new scale sits at index 1. It fills CustomStoryboard with two scale
 * animations and two opacity animations, and OnCompleted restores both saved values.
 */
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Animation;
using Sytazo.Paint.Framework;
using Sytazo.Windows.Mathematics.Geometries;

namespace Sytazo.Paint.Animation.Effects.Animations.Extensions
{
	/// <summary>
	/// 胀缩进入动画
	/// </summary>
	public class InchingScaleInAnimation : DirectAnimation
	{
		private double _oldOpacity;
		private Transform _oldTransform;

		/// <summary>
		/// 初始化
		/// </summary>
		internal InchingScaleInAnimation()
		{
		}

		/// <summary>
		/// 初始化
		/// </summary>
		/// <param name="owner">动画对象</param>
		public InchingScaleInAnimation(Framework.Element owner) : base(owner)
		{
		}

		/// <summary>
		/// 初始化动画的相关配置
		/// </summary>
		protected override void InitializeStoryboard()
		{
			if (Owner is not Framework.Element element)
			{
				throw new ArgumentException("Owner isn't element!");
			}

			// Uses TransformedBounds, so the center accounts for the element's existing transform.
			var scaleCenter = Geometry2D.Center(element.TransformedBounds());

			// Saving only when idle keeps a re-initialization during playback from storing the
			// animated opacity and transform group as the originals.
			if (!IsAnimating)
			{
				_oldOpacity = Owner.Opacity;
				_oldTransform = Owner.RenderTransform;
			}
			var scaleTransform = new ScaleTransform {CenterX = scaleCenter.X, CenterY = scaleCenter.Y};
			var transformGroup = new TransformGroup();
			transformGroup.Children.Add(_oldTransform);
			transformGroup.Children.Add(scaleTransform);
			Owner.RenderTransform = transformGroup;
			// For a Duration of 1 s: totalSeconds is 2, the fade-in runs from 0 to about 0.667 s,
			// the fade-out runs from about 1.333 s to 2 s, and the element is fully opaque in
			// between.
			var totalSeconds = Duration.TotalSeconds * 2;
			var fadeInBeginTime = TimeSpan.FromSeconds(0);
			var fadeOutBeginTime = TimeSpan.FromSeconds(totalSeconds * 2 / 3);
			var fadeInDuration = TimeSpan.FromSeconds(totalSeconds * 1 / 3);
			var fadeOutDuration = TimeSpan.FromSeconds(totalSeconds * 1 / 3);
			var scaleXAnimation = new DoubleAnimationUsingKeyFrames();
			var scaleYAnimation = new DoubleAnimationUsingKeyFrames();

			Storyboard.SetTarget(scaleXAnimation, Owner);
			Storyboard.SetTargetProperty(scaleXAnimation,
				new PropertyPath("(UIElement.RenderTransform).(TransformGroup.Children)[1].(ScaleTransform.ScaleX)"));
			Storyboard.SetTarget(scaleYAnimation, Owner);
			Storyboard.SetTargetProperty(scaleYAnimation,
				new PropertyPath("(UIElement.RenderTransform).(TransformGroup.Children)[1].(ScaleTransform.ScaleY)"));

			// The same key frame objects are added to both the X and the Y animation, so both axes
			// follow an identical curve.
			var startFrame = new SplineDoubleKeyFrame {KeyTime = KeyTime.FromTimeSpan(TimeSpan.FromSeconds(0)), Value = 0};
			// The KeySpline shapes the interpolation from scale 0 at the start to scale 3 at the
			// end.
			var endFrame = new SplineDoubleKeyFrame
				{KeyTime = KeyTime.FromTimeSpan(TimeSpan.FromSeconds(totalSeconds)), Value = 3, KeySpline = new KeySpline(0.66, 0.55, 1, 0)};
			scaleXAnimation.KeyFrames.Add(startFrame);
			scaleYAnimation.KeyFrames.Add(startFrame);
			scaleXAnimation.KeyFrames.Add(endFrame);
			scaleYAnimation.KeyFrames.Add(endFrame);

			// The acceleration and deceleration ratios add up to 1, the maximum a timeline
			// accepts.
			var fadeInAnimation = new DoubleAnimation
			{
				BeginTime = fadeInBeginTime,
				Duration = fadeInDuration,
				AccelerationRatio = 0.3,
				DecelerationRatio = 0.7
			};
			Storyboard.SetTarget(fadeInAnimation, Owner);
			Storyboard.SetTargetProperty(fadeInAnimation, new PropertyPath("Opacity"));
			fadeInAnimation.From = 0;
			fadeInAnimation.To = 1;

			var fadeOutAnimation = new DoubleAnimation
			{
				BeginTime = fadeOutBeginTime,
				Duration = fadeOutDuration,
				EasingFunction = new PowerEase {EasingMode = EasingMode.EaseIn},
				AccelerationRatio = 0.7,
				DecelerationRatio = 0.3
			};
			Storyboard.SetTarget(fadeOutAnimation, Owner);
			Storyboard.SetTargetProperty(fadeOutAnimation, new PropertyPath("Opacity"));
			fadeOutAnimation.From = 1;
			fadeOutAnimation.To = 0;
			// Replaces whatever an earlier initialization put into the shared storyboard.
			CustomStoryboard.Children.Clear();
			CustomStoryboard.Children.Add(scaleXAnimation);
			CustomStoryboard.Children.Add(scaleYAnimation);
			CustomStoryboard.Children.Add(fadeInAnimation);
			CustomStoryboard.Children.Add(fadeOutAnimation);
		}

		/// <summary>
		/// 当动画完成时触发
		/// </summary>
		protected override void OnCompleted()
		{
			// Both animations are cleared first so that the saved values below take effect.
			Owner.BeginAnimation(UIElement.RenderTransformProperty, null);
			Owner.BeginAnimation(UIElement.OpacityProperty, null);
			Owner.RenderTransform = _oldTransform;
			Owner.Opacity = _oldOpacity;

			base.OnCompleted();
		}
	}
}
