/*
 * Plays a repeating bounce on an Element. InitializeStoryboard wraps the element's existing
 * RenderTransform in a group with a scale and a translate, then builds one cycle of key frames and
 * repeats it RepeatTimes times. The cycle's length depends on Magnitude. The saved transform in
 * _oldTransform is shared with OnCompleted, which removes the animation and puts that transform
 * back, so InitializeStoryboard must run before completion.
 */
using System.Windows.Media.Animation;
using Sytazo.Paint.Framework;
using Sytazo.Paint.Framework.Animations;
using Sytazo.Windows.Mathematics.Geometries;

namespace Sytazo.Paint.Animation.Effects.Animations.Extensions;

/// <summary>
/// 弹跳动画
/// </summary>
public class BounceAnimation : MagnitudeAnimation
{
    /// <summary>
    /// Transform the element had before the bounce; kept across restarts and restored in
    /// OnCompleted.
    /// </summary>
    private Transform _oldTransform;

    /// <summary>
    /// Bottom-center of the element's bounds, so the landing squash pivots on the element's lower
    /// edge.
    /// </summary>
    private Point _scaleCenter;

    /// <summary>
    /// Jump height, 1.2 times the element's height.
    /// </summary>
    private double _bounceHeight;

    /// <summary>
    /// Length in milliseconds of one bounce cycle per magnitude; RepeatTimes and OnceTotalSeconds
    /// both read these, so the cycle count and the key-frame times stay consistent.
    /// </summary>
    protected const double OnceWeakMilliseconds = 1000;
    protected const double OnceMediumMilliseconds = 700;
    protected const double OnceStrongMilliseconds = 400;

    /// <summary>
    /// 当前幅度下单次动态特效的时长（秒）
    /// </summary>
    protected double OnceTotalSeconds => Magnitude switch
    {
        AnimationMagnitude.Weak => OnceWeakMilliseconds / 1000,
        AnimationMagnitude.Strong => OnceStrongMilliseconds / 1000,
        _ => OnceMediumMilliseconds / 1000,
    };

    /// <inheritdoc />
    public override double RepeatTimes
    {
        // Divides Duration by one cycle's length and rounds: Medium with 2000 ms gives 2000/700 ≈
        // 2.86, so 3 cycles; 300 ms gives 0.43, which is raised to 1.
        get
        {
            // Durations under 50 ms yield zero repeats.
            if (Duration.TotalMilliseconds < 50)
            {
                return 0;
            }

            // A Magnitude outside the three cases keeps this at 1, while OnceTotalSeconds then
            // uses the Medium length.
            double repeatTimes = 1;
            switch (Magnitude)
            {
                case AnimationMagnitude.Weak:
                    repeatTimes = Duration.TotalMilliseconds / OnceWeakMilliseconds;
                    break;
                case AnimationMagnitude.Medium:
                    repeatTimes = Duration.TotalMilliseconds / OnceMediumMilliseconds;
                    break;
                case AnimationMagnitude.Strong:
                    repeatTimes = Duration.TotalMilliseconds / OnceStrongMilliseconds;
                    break;
            }

            if (repeatTimes < 1)
            {
                return 1;
            }

            // Math.Round defaults to rounding halves to even, so Weak at 2500 ms (2.5) gives 2,
            // not 3.
            return Math.Round(repeatTimes);
        }
    }

    internal BounceAnimation()
    {
        IsFrequencyCompatibility = true;
    }

    /// <inheritdoc />
    public BounceAnimation(Element owner) : base(owner)
    {
        IsFrequencyCompatibility = true;
    }

    protected override void InitializeStoryboard()
    {
        // Bounds exists only on Element, so any other owner is rejected with ArgumentException.
        if (Owner is not Element ele)
        {
            throw new ArgumentException("Owner isn't element!");
        }

        _scaleCenter = Geometry2D.Center(ele.Bounds);
        // Moves the center down by half the height to the bottom edge, since WPF's y axis points
        // down.
        _scaleCenter.Offset(0, ele.Bounds.Height / 2);
        _bounceHeight = ele.Bounds.Height * 1.2;

        // While already animating, RenderTransform is the group built below, so capturing it again
        // would nest groups and lose the earlier transform.
        if (!IsAnimating)
            _oldTransform = Owner.RenderTransform;

        ScaleTransform scaleTransform = new ScaleTransform { CenterX = _scaleCenter.X, CenterY = _scaleCenter.Y };
        TranslateTransform translateTransform = new TranslateTransform();

        TransformGroup group = new TransformGroup();
        // Child order is fixed: index 1 is the scale and index 2 the translate, matching the
        // property paths below; inserting a child shifts both.
        group.Children.Add(_oldTransform);
        group.Children.Add(scaleTransform);
        group.Children.Add(translateTransform);
        Owner.RenderTransform = group;

        DoubleAnimationUsingKeyFrames scaleXAnimation = new DoubleAnimationUsingKeyFrames();

        // Width stays at 1 until 6/8 of the cycle, widens to 1.2 at 7/8 and returns to 1 at the
        // end; with Medium (0.7 s) these are 0.525 s, 0.6125 s and 0.7 s.
        scaleXAnimation.KeyFrames = new DoubleKeyFrameCollection
        {
            new LinearDoubleKeyFrame(1, KeyTime.FromTimeSpan(TimeSpan.FromSeconds(OnceTotalSeconds / 8 * 6))),
            new LinearDoubleKeyFrame(1.2, KeyTime.FromTimeSpan(TimeSpan.FromSeconds(OnceTotalSeconds / 8 * 7))),
            new LinearDoubleKeyFrame(1, KeyTime.FromTimeSpan(TimeSpan.FromSeconds(OnceTotalSeconds))),
        };

        DoubleAnimationUsingKeyFrames scaleYAnimation = new DoubleAnimationUsingKeyFrames();

        // Height squashes to 0.8 at the same moment the width stretches.
        scaleYAnimation.KeyFrames = new DoubleKeyFrameCollection
        {
            new LinearDoubleKeyFrame(1, KeyTime.FromTimeSpan(TimeSpan.FromSeconds(OnceTotalSeconds / 8 * 6))),
            new LinearDoubleKeyFrame(0.8, KeyTime.FromTimeSpan(TimeSpan.FromSeconds(OnceTotalSeconds / 8 * 7))),
            new LinearDoubleKeyFrame(1, KeyTime.FromTimeSpan(TimeSpan.FromSeconds(OnceTotalSeconds))),
        };

        DoubleAnimationUsingKeyFrames doubleAnimationTransY = new DoubleAnimationUsingKeyFrames();

        DoubleKeyFrameCollection keyFrames = new DoubleKeyFrameCollection();

        // Rises to -_bounceHeight (upward) by 3/8 of the cycle, slowing near the top through
        // ease-out.
        keyFrames.Add(new EasingDoubleKeyFrame(-_bounceHeight, KeyTime.FromTimeSpan(TimeSpan.FromSeconds(OnceTotalSeconds / 8 * 3))) { EasingFunction = new QuadraticEase { EasingMode = EasingMode.EaseOut } });

        // Falls back to 0 by 6/8 with ease-in, speeding up toward the landing, where the squash
        // frames begin.
        keyFrames.Add(new EasingDoubleKeyFrame(0, KeyTime.FromTimeSpan(TimeSpan.FromSeconds(OnceTotalSeconds / 8 * 6))) { EasingFunction = new QuadraticEase { EasingMode = EasingMode.EaseIn } });

        // Holds at rest for the last quarter while the scale frames play.
        keyFrames.Add(new LinearDoubleKeyFrame(0, KeyTime.FromTimeSpan(TimeSpan.FromSeconds(OnceTotalSeconds))));

        doubleAnimationTransY.KeyFrames = keyFrames;

        Storyboard.SetTarget(scaleXAnimation, Owner);
        Storyboard.SetTargetProperty(scaleXAnimation, new PropertyPath("(UIElement.RenderTransform).(TransformGroup.Children)[1].(ScaleTransform.ScaleX)"));

        Storyboard.SetTarget(scaleYAnimation, Owner);
        Storyboard.SetTargetProperty(scaleYAnimation, new PropertyPath("(UIElement.RenderTransform).(TransformGroup.Children)[1].(ScaleTransform.ScaleY)"));

        Storyboard.SetTarget(doubleAnimationTransY, Owner);
        Storyboard.SetTargetProperty(doubleAnimationTransY, new PropertyPath("(UIElement.RenderTransform).(TransformGroup.Children)[2].(TranslateTransform.Y)"));

        Storyboard storyboard = new Storyboard();
        // This inner storyboard holds one cycle and repeats it; the outer CustomStoryboard wraps
        // it.
        storyboard.RepeatBehavior = new RepeatBehavior(RepeatTimes);

        storyboard.Children.Clear();
        storyboard.Children.Add(scaleXAnimation);
        storyboard.Children.Add(scaleYAnimation);
        storyboard.Children.Add(doubleAnimationTransY);

        // Clearing first keeps a rebuilt storyboard from holding a second copy of the cycle.
        CustomStoryboard.Children.Clear();
        CustomStoryboard.Children.Add(storyboard);
        // These ratios apply to the whole repeated run, not to each cycle: the first 10% speeds up
        // and the last 60% slows down.
        CustomStoryboard.AccelerationRatio = 0.1;
        CustomStoryboard.DecelerationRatio = 0.6;
    }

    protected override void OnCompleted()
    {
        // Passing null removes any animation on RenderTransform, so the assignment below is not
        // overridden.
        Owner.BeginAnimation(UIElement.RenderTransformProperty, null);
        Owner.RenderTransform = _oldTransform;

        base.OnCompleted();
    }
}
