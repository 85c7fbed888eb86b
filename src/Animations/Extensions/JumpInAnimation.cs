/*
 * Jumps an element into its current place from just outside its parent's left or right edge.
 * Before the base class builds the storyboard, it sets StartPoint and Angle from the Orientation,
 * and sets EndPoint to a zero offset so the element lands where it already is.
 */
using System;
using System.Windows;
using Sytazo.Paint.Framework;
using Sytazo.Paint.Framework.Animations;

namespace Sytazo.Paint.Animation.Effects.Animations.Extensions
{
	/// <summary>
	/// 跳入动画
	/// </summary>
	public class JumpInAnimation : JumpAnimation
	{
		/// <summary>
		/// 初始化
		/// </summary>
		internal JumpInAnimation()
		{
		}

		/// <summary>
		/// 初始化
		/// </summary>
		/// <param name="owner">动画对象</param>
		public JumpInAnimation(Framework.Element owner) : base(owner)
		{
		}

		/// <summary>
		/// 初始化动画的相关配置
		/// </summary>
		protected override void InitializeStoryboard()
		{
			// If the parent is not a FrameworkElement, StartPoint and Angle keep their previous
			// values.
			if (OwnerElement.Parent is FrameworkElement parent)
			{
				var transformedBounds = OwnerElement.TransformedBounds();

				switch (Orientation)
				{
					case AnimationOrientation.LeftRight:
						// The right edge starts at -MarginTolerance.Left: left + (-left - width -
						// 25) puts the left edge at -width - 25.
						StartPoint = new Point(-transformedBounds.Left - transformedBounds.Width - MarginTolerance.Left,
							0);
						Angle = GetAngle();
						break;
					case AnimationOrientation.RightLeft:
						// The left edge starts at the parent's width plus MarginTolerance.Right.
						StartPoint =
							new Point(parent.ActualWidth - transformedBounds.Left + MarginTolerance.Right, 0);
						// The angle is negated so the lean mirrors the direction of travel.
						Angle = -GetAngle();
						break;
					default:
						throw new InvalidOperationException();
				}
			}

			EndPoint = new Point(0, 0);

			base.InitializeStoryboard();
		}
	}
}
