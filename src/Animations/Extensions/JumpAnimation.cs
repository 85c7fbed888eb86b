/*
 * Base for jump effects: it slides the element horizontally from StartPoint.X to EndPoint.X over
 * Duration while it bounces up and down, squashes vertically and leans by skewing. Subclasses set
 * StartPoint, EndPoint and Angle, then call InitializeStoryboard. That method builds a
 * TransformGroup of the old transform, a skew, a scale and a translation at indices 0 to 3, which
 * the property paths address. The bounce count comes from GetAnimationTimes, which is the whole
 * seconds of Duration with a minimum of 2. OnCompleted restores the saved transform.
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
	/// 跳跃动画
	/// </summary>
	public abstract class JumpAnimation : DirectAnimation
	{
		private Transform _oldTransform;
		private Point _initialCenter;
		private Point _startPoint;
		private Point _endPoint;
		/// <summary>
		/// Negative, so the bounce moves the element up.
		/// </summary>
		private double _jumpHeight;

		/// <summary>
		/// 初始化
		/// </summary>
		internal JumpAnimation()
		{
			// A 25-unit margin on every side; subclasses use it to place the start just outside
			// the parent.
			MarginTolerance = new Thickness(25);
			Orientation = AnimationOrientation.LeftRight;
		}

		/// <summary>
		/// 初始化
		/// </summary>
		/// <param name="owner">动画对象</param>
		public JumpAnimation(Framework.Element owner) : base(owner)
		{
			MarginTolerance = new Thickness(25);
			Orientation = AnimationOrientation.LeftRight;
		}

		/// <summary>
		/// 边际容差
		/// </summary>
		protected Thickness MarginTolerance { get; set; }

		/// <summary>
		/// 动画对象
		/// </summary>
		protected new Framework.Element OwnerElement
		{
			// Null when Owner is not a Framework.Element, which makes InitializeStoryboard throw.
			get => Owner as Framework.Element;
			private set => Owner = value;
		}

		/// <summary>
		/// 起始点
		/// </summary>
		protected Point StartPoint
		{
			get => _startPoint;
			set
			{
				// The change notification is raised only when the value actually differs.
				if (_startPoint != value)
				{
					_startPoint = value;
					OnPropertyChanged("StartPoint");
				}
			}
		}

		/// <summary>
		/// 结束点
		/// </summary>
		protected Point EndPoint
		{
			get => _endPoint;
			set
			{
				if (_endPoint != value)
				{
					_endPoint = value;
					OnPropertyChanged("EndPoint");
				}
			}
		}

		/// <summary>
		/// 方向
		/// </summary>
		[AnimationProperty(AnimationProperty.Orientation)]
		[AnimationProperty(AnimationProperty.HorizontalOrientation)]
		public AnimationOrientation Orientation { get; set; }

		/// <summary>
		/// 动画总时长
		/// </summary>
		private double TotalSeconds => Duration.TotalSeconds;

		/// <summary>
		/// 一次跳跃所需时长
		/// </summary>
		private double OnceJumpSeconds => TotalSeconds / GetAnimationTimes();

		/// <summary>
		/// 角度
		/// </summary>
		protected double Angle { get; set; }

		/// <summary>
		/// 初始化动画的相关配置
		/// </summary>
		protected override void InitializeStoryboard()
		{
			if (OwnerElement == null)
			{
				throw new ArgumentException("Owner isn't element!");
			}

			_initialCenter = Geometry2D.Center(OwnerElement.Bounds);
			// The height is at least 30 units up, or twice the outline's external height if that
			// is larger; for example, an outline 40 high gives min(-30, -80) = -80.
			_jumpHeight = Math.Min(-30, -OwnerElement.Outline.GetExternalBounds(true).Height * 2);
			// The transform is only captured when no animation is running, so a re-initialization
			// during playback keeps the true original.
			if (!IsAnimating)
				_oldTransform = Owner.RenderTransform;
			var skewTransform = new SkewTransform {CenterX = _initialCenter.X, CenterY = _initialCenter.Y};
			// The scale center sits at the bottom middle of the bounds, so squashing keeps the
			// element's base in place.
			var scaleTransform = new ScaleTransform
			{
				CenterX = _initialCenter.X,
				CenterY = _initialCenter.Y + OwnerElement.Bounds.Height / 2
			};
			var translateTransform = new TranslateTransform();
			var transformGroup = new TransformGroup();
			transformGroup.Children.Add(_oldTransform);
			transformGroup.Children.Add(skewTransform);
			transformGroup.Children.Add(scaleTransform);
			transformGroup.Children.Add(translateTransform);
			Owner.RenderTransform = transformGroup;

			// The horizontal move spans the whole Duration.
			var translateTransformXAnimation = new DoubleAnimation
			{
				From = StartPoint.X,
				To = EndPoint.X,
				Duration = Duration
			};

			// Each rise lasts half a jump and AutoReverse brings the element back down; repeating
			// this N times fills N × OnceJumpSeconds = TotalSeconds. For example, a 3 s Duration
			// gives N = 3 and 0.5 s up plus 0.5 s down per jump.
			var translateTransformYAnimation = new DoubleAnimation
			{
				From = 0,
				To = _jumpHeight,
				Duration = new Duration(TimeSpan.FromSeconds(OnceJumpSeconds / 2)),
				RepeatBehavior = new RepeatBehavior(GetAnimationTimes()),
				AutoReverse = true
			};

			// With a 1 s jump, squashing starts at 0.25 s, drops to 0.7 in 0.25 s and recovers in
			// 0.25 s, repeated 2N times.
			var scaleTransformYAnimation = new DoubleAnimation
			{
				From = 1,
				To = 0.7,
				BeginTime = TimeSpan.FromSeconds(OnceJumpSeconds / 4),
				Duration = new Duration(TimeSpan.FromSeconds(OnceJumpSeconds / 4)),
				RepeatBehavior = new RepeatBehavior(GetAnimationTimes() * 2),
				AutoReverse = true
			};

			// Leans from 0 to -Angle during the first quarter of a jump.
			var skewTransformAngleXAnimation1 = new DoubleAnimation
				{From = 0, To = -Angle, Duration = new Duration(TimeSpan.FromSeconds(OnceJumpSeconds / 4))};

			// Starting a quarter jump in, it swings from -Angle to Angle over half a jump and
			// back, repeated N times.
			var skewTransformAngleXAnimation2 = new DoubleAnimation
			{
				From = -Angle,
				To = Angle,
				BeginTime = TimeSpan.FromSeconds(OnceJumpSeconds / 4),
				Duration = new Duration(TimeSpan.FromSeconds(OnceJumpSeconds / 2)),
				RepeatBehavior = new RepeatBehavior(GetAnimationTimes()),
				AutoReverse = true
			};

			// Begins a quarter jump before TotalSeconds and brings the lean back to 0 over half a
			// jump.
			var skewTransformAngleXAnimation3 = new DoubleAnimation
			{
				From = Angle,
				To = 0,
				BeginTime = TimeSpan.FromSeconds(TotalSeconds - OnceJumpSeconds / 4),
				Duration = new Duration(TimeSpan.FromSeconds(OnceJumpSeconds / 2))
			};

			Storyboard.SetTarget(skewTransformAngleXAnimation1, Owner);
			Storyboard.SetTargetProperty(skewTransformAngleXAnimation1,
				new PropertyPath("(UIElement.RenderTransform).(TransformGroup.Children)[1].(SkewTransform.AngleX)"));
			Storyboard.SetTarget(skewTransformAngleXAnimation2, Owner);
			Storyboard.SetTargetProperty(skewTransformAngleXAnimation2,
				new PropertyPath("(UIElement.RenderTransform).(TransformGroup.Children)[1].(SkewTransform.AngleX)"));
			Storyboard.SetTarget(skewTransformAngleXAnimation3, Owner);
			Storyboard.SetTargetProperty(skewTransformAngleXAnimation3,
				new PropertyPath("(UIElement.RenderTransform).(TransformGroup.Children)[1].(SkewTransform.AngleX)"));

			Storyboard.SetTarget(scaleTransformYAnimation, Owner);
			Storyboard.SetTargetProperty(scaleTransformYAnimation,
				new PropertyPath("(UIElement.RenderTransform).(TransformGroup.Children)[2].(ScaleTransform.ScaleY)"));

			Storyboard.SetTarget(translateTransformXAnimation, Owner);
			Storyboard.SetTargetProperty(translateTransformXAnimation,
				new PropertyPath("(UIElement.RenderTransform).(TransformGroup.Children)[3].(TranslateTransform.X)"));
			Storyboard.SetTarget(translateTransformYAnimation, Owner);
			Storyboard.SetTargetProperty(translateTransformYAnimation,
				new PropertyPath("(UIElement.RenderTransform).(TransformGroup.Children)[3].(TranslateTransform.Y)"));

			// Replaces whatever an earlier initialization put into the shared storyboard.
			CustomStoryboard.Children.Clear();
			CustomStoryboard.Children.Add(skewTransformAngleXAnimation1);
			CustomStoryboard.Children.Add(skewTransformAngleXAnimation2);
			CustomStoryboard.Children.Add(skewTransformAngleXAnimation3);
			CustomStoryboard.Children.Add(scaleTransformYAnimation);
			CustomStoryboard.Children.Add(translateTransformXAnimation);
			CustomStoryboard.Children.Add(translateTransformYAnimation);
		}

		/// <summary>
		/// 当动画完成时触发
		/// </summary>
		protected override void OnCompleted()
		{
			// The transform animation is cleared first so the saved transform takes effect.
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
			saveInfo.Orientation = Orientation;
			return saveInfo;
		}

		/// <summary>
		/// 设置保存信息数据
		/// </summary>
		/// <param name="saveInfo">保存信息数据</param>
		protected override void SetSaveInfoData(AnimationSaveInfo saveInfo)
		{
			// Orientation is only overwritten when the save info holds a value.
			if (saveInfo.Orientation.HasValue)
			{
				Orientation = saveInfo.Orientation.Value;
			}

			base.SetSaveInfoData(saveInfo);
		}

		/// <summary>
		/// 获取当前动画所需角度
		/// </summary>
		protected double GetAngle()
		{
			// Returns degrees: the arctangent of the horizontal distance per half jump over
			// (height + |jump height|). For example, a distance of 400 with N = 2 gives 100, and
			// 100/(50+100) gives about 33.7°. _jumpHeight is only assigned in
			// InitializeStoryboard, so this reads the value that method last stored.
			return Math.Atan(Math.Abs(StartPoint.X - EndPoint.X) / GetAnimationTimes() / 2.0 /
			                 (OwnerElement.Bounds.Height + Math.Abs(_jumpHeight))) / (2 * Math.PI) * 360;
		}

		/// <summary>
		/// 获取动画次数
		/// </summary>
		/// <returns>动画次数</returns>
		private int GetAnimationTimes()
		{
			// Truncates, so 3.9 s gives 3 jumps, and anything under 2 s gives 2.
			var animationTimes = (int) Math.Truncate(Duration.TotalSeconds);

			if (animationTimes < 2)
			{
				return 2;
			}

			return animationTimes;
		}
	}
}
