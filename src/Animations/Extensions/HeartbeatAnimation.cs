/*
 * Makes an element pulse by scaling it up and back down around the center of its bounds, repeating
 * the beat a number of times derived from Duration and Magnitude. InitializeStoryboard wraps the
 * element's current render transform in a TransformGroup with a new ScaleTransform. It builds a
 * grow animation and a shrink animation for each axis, and places them in a repeating nested
 * storyboard inside CustomStoryboard. OnCompleted clears the transform animation and puts the
 * saved transform back. ScaleCenter is written to and read from the save info.
 */
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Animation;
using Sytazo.Paint.Framework;
using Sytazo.Paint.Framework.Animations;
using Sytazo.Windows.Mathematics.Geometries;

namespace Sytazo.Paint.Animation.Effects.Animations.Extensions
{
	/// <summary>
	/// 心跳动画
	/// </summary>
	public class HeartbeatAnimation : MagnitudeAnimation
	{
		/// <summary>
		/// The EnlargingScale setter keeps this at 1 or more; the default of 1.2 means the element
		/// is 20% larger at the peak of each beat.
		/// </summary>
		private double _enlargingScale = 1.2;
		/// <summary>
		/// The render transform from before the animation; OnCompleted restores it.
		/// </summary>
		private Transform _oldTransform;
		private Point _scaleCenter;

		/// <summary>
		/// 初始化
		/// </summary>
		internal HeartbeatAnimation()
		{
			IsFrequencyCompatibility = true;
		}

		/// <summary>
		/// 初始化
		/// </summary>
		/// <param name="owner">动画对象</param>
		public HeartbeatAnimation(Framework.Element owner) : base(owner)
		{
			IsFrequencyCompatibility = true;
		}

		/// <summary>
		/// 每次跳动的持续时间
		/// </summary>
		protected TimeSpan OnceHeartbeatDuration => Magnitude switch
		{
			AnimationMagnitude.Weak => TimeSpan.FromMilliseconds(OnceWeakMilliseconds),
			AnimationMagnitude.Powerful => TimeSpan.FromMilliseconds(OnceStrongMilliseconds),
			_ => TimeSpan.FromMilliseconds(OnceMediumMilliseconds)
		};

		/// <summary>
		/// 重复次数
		/// </summary>
		public override double RepeatTimes
		{
			get
			{
				// Durations under 50 ms give zero repeats.
				if (Duration.TotalMilliseconds < 50)
				{
					return 0;
				}

				// Stays 1 if Magnitude matches none of the three cases below.
				var repeatTimes = 1d;

				switch (Magnitude)
				{
					case AnimationMagnitude.Weak:
						// One beat takes twice the single-beat time, because the grow part lasts
						// 0.7 of it and the shrink part lasts 1.3 of it; for example, 3000 ms /
						// 500 ms / 2 gives 3 beats.
						repeatTimes = Duration.TotalMilliseconds / OnceWeakMilliseconds / 2;
						break;
					case AnimationMagnitude.Medium:
						repeatTimes = Duration.TotalMilliseconds / OnceMediumMilliseconds / 2;
						break;
					case AnimationMagnitude.Powerful:
						repeatTimes = Duration.TotalMilliseconds / OnceStrongMilliseconds / 2;
						break;
				}

				// Written as a negated comparison so that a NaN result, like any value below 1,
				// becomes one beat.
				if (!(repeatTimes >= 1d))
				{
					return 1d;
				}

				// Math.Round uses banker's rounding by default, so 2.5 becomes 2 and 3.5 becomes
				// 4.
				return Math.Round(repeatTimes);
			}
		}

		/// <summary>
		/// 放大比例
		/// </summary>
		protected double EnlargingScale
		{
			get => _enlargingScale;
			set
			{
				// Values below 1 are clamped to 1, so the first phase of a beat never shrinks the
				// element.
				_enlargingScale = value < 1f ? 1f : value;
				OnPropertyChanged(nameof(EnlargingScale));
			}
		}

		/// <summary>
		/// 缩放的中心点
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
		/// 放大的持续时间
		/// </summary>
		protected TimeSpan MagnificationDuration =>
			TimeSpan.FromMilliseconds(OnceHeartbeatDuration.TotalMilliseconds * 0.7);

		/// <summary>
		/// 缩小的持续时间
		/// </summary>
		protected TimeSpan ShrinkDuration => TimeSpan.FromMilliseconds(OnceHeartbeatDuration.TotalMilliseconds * 1.3);

		/// <summary>
		/// 初始化动画的相关配置
		/// </summary>
		protected override void InitializeStoryboard()
		{
			if (Owner is not Framework.Element element)
			{
				throw new ArgumentException("Owner isn't element!");
			}

			// The center is taken from element.Bounds each time; the ScaleCenter property is not
			// read here.
			var scaleCenter = Geometry2D.Center(element.Bounds);

			// The transform is only captured when no animation is running, so calling this again
			// during playback does not save the group built here as the "old" transform.
			if (!IsAnimating)
				_oldTransform = Owner.RenderTransform;
			var scaleTransform = new ScaleTransform {CenterX = scaleCenter.X, CenterY = scaleCenter.Y};
			var transformGroup = new TransformGroup();
			// The old transform goes at index 0, which puts the scale at index 1, the index used
			// by the property paths below.
			transformGroup.Children.Add(_oldTransform);
			transformGroup.Children.Add(scaleTransform);
			Owner.RenderTransform = transformGroup;

			// Grows from 1 to EnlargingScale over 0.7 of the single-beat time.
			var magnificationAnimationX = new DoubleAnimation
			{
				Duration = MagnificationDuration,
				From = 1,
				To = EnlargingScale,
				AccelerationRatio = 0.4,
				EasingFunction = new QuadraticEase {EasingMode = EasingMode.EaseOut}
			};

			var magnificationAnimationY = new DoubleAnimation
			{
				Duration = MagnificationDuration,
				From = 1,
				To = EnlargingScale,
				AccelerationRatio = 0.4,
				EasingFunction = new QuadraticEase {EasingMode = EasingMode.EaseOut}
			};

			// Starts exactly when the grow part ends and has no From, so it continues from the
			// animated value; BackEase EaseOut overshoots below 1 before settling on 1.
			var shrinkAnimationX = new DoubleAnimation
			{
				BeginTime = MagnificationDuration,
				Duration = ShrinkDuration,
				To = 1,
				EasingFunction = new BackEase {EasingMode = EasingMode.EaseOut}
			};

			var shrinkAnimationY = new DoubleAnimation
			{
				BeginTime = MagnificationDuration,
				Duration = ShrinkDuration,
				To = 1,
				EasingFunction = new BackEase {EasingMode = EasingMode.EaseOut}
			};

			Storyboard.SetTarget(magnificationAnimationX, Owner);
			Storyboard.SetTargetProperty(magnificationAnimationX,
				new PropertyPath("(UIElement.RenderTransform).(TransformGroup.Children)[1].(ScaleTransform.ScaleX)"));

			Storyboard.SetTarget(magnificationAnimationY, Owner);
			Storyboard.SetTargetProperty(magnificationAnimationY,
				new PropertyPath("(UIElement.RenderTransform).(TransformGroup.Children)[1].(ScaleTransform.ScaleY)"));

			Storyboard.SetTarget(shrinkAnimationX, Owner);
			Storyboard.SetTargetProperty(shrinkAnimationX,
				new PropertyPath("(UIElement.RenderTransform).(TransformGroup.Children)[1].(ScaleTransform.ScaleX)"));

			Storyboard.SetTarget(shrinkAnimationY, Owner);
			Storyboard.SetTargetProperty(shrinkAnimationY,
				new PropertyPath("(UIElement.RenderTransform).(TransformGroup.Children)[1].(ScaleTransform.ScaleY)"));

			// The nested storyboard repeats RepeatTimes beats; a count of 0 (Duration under 50 ms)
			// gives it no playing time.
			var storyboard = new Storyboard {RepeatBehavior = new RepeatBehavior(RepeatTimes)};
			storyboard.Children.Clear();
			storyboard.Children.Add(magnificationAnimationX);
			storyboard.Children.Add(magnificationAnimationY);
			storyboard.Children.Add(shrinkAnimationX);
			storyboard.Children.Add(shrinkAnimationY);
			// Replaces whatever an earlier initialization put into the shared storyboard.
			CustomStoryboard.Children.Clear();
			CustomStoryboard.Children.Add(storyboard);
		}

		/// <summary>
		/// 当动画完成时触发
		/// </summary>
		protected override void OnCompleted()
		{
			// Removes any animation on the RenderTransform property before assigning the saved
			// transform.
			Owner.BeginAnimation(UIElement.RenderTransformProperty, null);
			Owner.RenderTransform = _oldTransform;

			base.OnCompleted();
		}

		/// <summary>
		/// 获取保存信息数据
		/// </summary>
		protected override AnimationSaveInfo GetSaveInfoData()
		{
			var saveInfo = base.GetSaveInfoData();
			// Converted to the storage point type used by the save info.
			saveInfo.Center = (Sytazo.Storage.Standard.Point) ScaleCenter;
			return saveInfo;
		}

		/// <summary>
		/// 设置保存信息数据
		/// </summary>
		/// <param name="saveInfo">保存信息数据</param>
		protected override void SetSaveInfoData(AnimationSaveInfo saveInfo)
		{
			ScaleCenter = (Point) saveInfo.Center;
			base.SetSaveInfoData(saveInfo);
		}
	}
}
