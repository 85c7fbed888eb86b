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

			var scaleCenter = Geometry2D.Center(element.TransformedBounds());

			// Saved here so OnCompleted can put back the state the element had before the effect.
			if (!IsAnimating)
			{
				_oldOpacity = Owner.Opacity;
				_oldTransform = Owner.RenderTransform;
			}
			var scaleTransform = new ScaleTransform {CenterX = scaleCenter.X, CenterY = scaleCenter.Y};
			var transformGroup = new TransformGroup();
			// The existing transform stays first, and the property paths below reach the scale
			// transform at index 1.
			transformGroup.Children.Add(_oldTransform);
			transformGroup.Children.Add(scaleTransform);
			Owner.RenderTransform = transformGroup;
			// The timeline runs for twice the set duration. With a Duration of 0.5 s, the scale
			// grows over 1 s, the fade-in lasts 1/3 s, and the fade-out starts at 2/3 s and lasts
			// 1/3 s.
			var oneSecond = Duration.TotalSeconds * 2;
			var firstScaleX2BeginTimeOffsetSeconds = TimeSpan.FromSeconds(0);
			var firstScaleInDurationSeconds = TimeSpan.FromSeconds(oneSecond * 2 / 3);
			var firstScaleOutDurationSeconds = TimeSpan.FromSeconds(oneSecond * 1 / 3);
			var firstOpacityScaleInAndFadeOutDurationSeconds = TimeSpan.FromSeconds(oneSecond * 1 / 3);
			var scalingChangesInWhichWh = new DoubleAnimationUsingKeyFrames();
			var firstScaleXAnimationUsingKeyFrame = new DoubleAnimationUsingKeyFrames();

			Storyboard.SetTarget(scalingChangesInWhichWh, Owner);
			Storyboard.SetTargetProperty(scalingChangesInWhichWh,
				new PropertyPath("(UIElement.RenderTransform).(TransformGroup.Children)[1].(ScaleTransform.ScaleX)"));
			Storyboard.SetTarget(firstScaleXAnimationUsingKeyFrame, Owner);
			Storyboard.SetTargetProperty(firstScaleXAnimationUsingKeyFrame,
				new PropertyPath("(UIElement.RenderTransform).(TransformGroup.Children)[1].(ScaleTransform.ScaleY)"));

			var frame0 = new SplineDoubleKeyFrame {KeyTime = KeyTime.FromTimeSpan(TimeSpan.FromSeconds(0)), Value = 0};
			var frame2 = new SplineDoubleKeyFrame
				{KeyTime = KeyTime.FromTimeSpan(TimeSpan.FromSeconds(oneSecond)), Value = 3, KeySpline = new KeySpline(0.66, 0.55, 1, 0)};
			// ScaleX and ScaleY share the same key frames, so the element scales evenly from 0 to
			// 3.
			scalingChangesInWhichWh.KeyFrames.Add(frame0);
			firstScaleXAnimationUsingKeyFrame.KeyFrames.Add(frame0);
			scalingChangesInWhichWh.KeyFrames.Add(frame2);
			firstScaleXAnimationUsingKeyFrame.KeyFrames.Add(frame2);

			var firstOpacityScaleInAnimationUsingKeyFrame = new DoubleAnimation
			{
				BeginTime = firstScaleX2BeginTimeOffsetSeconds,
				Duration = firstScaleOutDurationSeconds,
				AccelerationRatio = 0.3,
				DecelerationRatio = 0.7
			};
			Storyboard.SetTarget(firstOpacityScaleInAnimationUsingKeyFrame, Owner);
			Storyboard.SetTargetProperty(firstOpacityScaleInAnimationUsingKeyFrame, new PropertyPath("Opacity"));
			firstOpacityScaleInAnimationUsingKeyFrame.From = 0;
			firstOpacityScaleInAnimationUsingKeyFrame.To = 1;

			var firstOpacityFadeOutScaleInAnimationUsingKeyFrame = new DoubleAnimation
			{
				BeginTime = firstScaleInDurationSeconds,
				Duration = firstOpacityScaleInAndFadeOutDurationSeconds,
				EasingFunction = new PowerEase {EasingMode = EasingMode.EaseIn},
				AccelerationRatio = 0.7,
				DecelerationRatio = 0.3
			};
			// Both opacity animations target Opacity. They don't overlap, because the fade-in ends
			// at one third of the timeline and the fade-out begins at two thirds.
			Storyboard.SetTarget(firstOpacityFadeOutScaleInAnimationUsingKeyFrame, Owner);
			Storyboard.SetTargetProperty(firstOpacityFadeOutScaleInAnimationUsingKeyFrame, new PropertyPath("Opacity"));
			firstOpacityFadeOutScaleInAnimationUsingKeyFrame.From = 1;
			firstOpacityFadeOutScaleInAnimationUsingKeyFrame.To = 0;
			CustomStoryboard.Children.Clear();
			CustomStoryboard.Children.Add(scalingChangesInWhichWh);
			CustomStoryboard.Children.Add(firstScaleXAnimationUsingKeyFrame);
			CustomStoryboard.Children.Add(firstOpacityScaleInAnimationUsingKeyFrame);
			CustomStoryboard.Children.Add(firstOpacityFadeOutScaleInAnimationUsingKeyFrame);
		}

		/// <summary>
		/// 当动画完成时触发
		/// </summary>
		protected override void OnCompleted()
		{
			// The animations are removed before restoring; otherwise their held values would keep
			// overriding the saved opacity and transform.
			Owner.BeginAnimation(UIElement.RenderTransformProperty, null);
			Owner.BeginAnimation(UIElement.OpacityProperty, null);
			Owner.RenderTransform = _oldTransform;
			Owner.Opacity = _oldOpacity;

			base.OnCompleted();
		}
	}
}
