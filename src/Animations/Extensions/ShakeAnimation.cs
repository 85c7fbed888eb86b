/*
 * Rotates the owner element back and forth around the centre of its bounds. The storyboard has
 * three angle animations: it swings to -ShakeAngle, oscillates between -ShakeAngle and
 * +ShakeAngle, then eases back to 0. InitializeStoryboard wraps the owner's existing
 * RenderTransform in a TransformGroup and adds a RotateTransform at index 1, which all three
 * animations target by property path. OnCompleted removes that group and puts the saved transform
 * back. Every timing value is derived from Duration and from Magnitude, which scales the length of
 * one swing; Magnitude is also persisted through save info.
 */
using Sytazo.Paint.Framework.Animations;
using Sytazo.Windows.Mathematics.Geometries;
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace Sytazo.Paint.Animation.Effects.Animations.Extensions;

public class ShakeAnimation : DirectAnimation {
    internal ShakeAnimation() {
    }

    public ShakeAnimation(Sytazo.Paint.Framework.Element owner) : base(owner) {
    }

    protected override void InitializeStoryboard() {
        // An Element is required because its Bounds give the rotation centre; any other owner
        // throws.
        var element = Owner as Sytazo.Paint.Framework.Element;

        if (element == null) {
            throw new ArgumentException("Owner isn't element!");
        }

        RotationCenter = Geometry2D.Center(element.Bounds);
        // The current transform is captured only when no shake is running. During a run,
        // RenderTransform is already the group built below, and capturing that group would nest
        // groups and stop OnCompleted from restoring the real original.
        if (!IsAnimating)
            _oldTransform = Owner.RenderTransform;
        var rotateTransform = new RotateTransform {
            CenterX = RotationCenter.X,
            CenterY = RotationCenter.Y
        };
        var transformGroup = new TransformGroup();
        // The original transform sits at index 0 and the rotation at index 1; the property paths
        // below index [1], so this order must not change.
        transformGroup.Children.Add(_oldTransform);
        transformGroup.Children.Add(rotateTransform);
        Owner.RenderTransform = transformGroup;
        // With no From, the first segment starts from the fresh RotateTransform's angle of 0 and
        // eases in to -ShakeAngle during BeforehandDuration.
        var animation0 = new DoubleAnimation {
                                                 To = -ShakeAngle,
                                                 Duration = BeforehandDuration,
                                                 EasingFunction = new QuadraticEase { EasingMode = EasingMode.EaseIn }
                                             };
        // AutoReverse makes each cycle go -A → +A → -A, taking 2 × OnceShakeTimeSpan, and the
        // TimeSpan repeat cuts the active time to RepeatTime. Example at Medium with Duration 1000
        // ms: one swing takes 100 ms, the run-up 50 ms and RepeatTime 950 ms, so oscillation runs
        // from 50 ms to 1000 ms.
        var animation1 = new DoubleAnimation {
                                                 BeginTime = BeforehandDuration,
                                                 From = -ShakeAngle,
                                                 To = ShakeAngle,
                                                 Duration = OnceShakeTimeSpan,
                                                 AutoReverse = true,
                                                 RepeatBehavior = new RepeatBehavior(RepeatTime),
                                                 EasingFunction = new QuadraticEase { EasingMode = EasingMode.EaseInOut }
                                             };
        // In the normal case recovery starts at Duration and lasts 50 ms, so the whole storyboard
        // ends 50 ms after Duration (1000 → 1050 ms).
        var animation2 = new DoubleAnimation {
                                                 To = 0,
                                                 BeginTime = RecoveryBeginTime,
                                                 Duration = RecoveryDuration,
                                                 EasingFunction = new CircleEase { EasingMode = EasingMode.EaseOut }
                                             };
        Storyboard.SetTarget(animation0, Owner);
        // The [1] index has to match the position where rotateTransform was added to the group.
        Storyboard.SetTargetProperty(animation0, new PropertyPath("(UIElement.RenderTransform).(TransformGroup.Children)[1].(RotateTransform.Angle)"));
        Storyboard.SetTarget(animation1, Owner);
        Storyboard.SetTargetProperty(animation1, new PropertyPath("(UIElement.RenderTransform).(TransformGroup.Children)[1].(RotateTransform.Angle)"));
        Storyboard.SetTarget(animation2, Owner);
        Storyboard.SetTargetProperty(animation2, new PropertyPath("(UIElement.RenderTransform).(TransformGroup.Children)[1].(RotateTransform.Angle)"));
        // Clearing first keeps repeated InitializeStoryboard calls from stacking copies of the
        // three animations.
        CustomStoryboard.Children.Clear();
        CustomStoryboard.Children.Add(animation0);
        CustomStoryboard.Children.Add(animation1);
        CustomStoryboard.Children.Add(animation2);
    }

    protected override void OnCompleted() {
        // Passing null removes any animation on RenderTransformProperty, so the local value
        // assigned next takes effect.
        Owner.BeginAnimation(UIElement.RenderTransformProperty, null);
        Owner.RenderTransform = _oldTransform;
        base.OnCompleted();
    }

    protected override AnimationSaveInfo GetSaveInfoData() {
        var animationSaveInfo = base.GetSaveInfoData();
        animationSaveInfo.Magnitude = Magnitude;
        return animationSaveInfo;
    }

    protected override void SetSaveInfoData(AnimationSaveInfo saveInfo) {
        // A save record without a magnitude leaves the current Magnitude unchanged.
        if (saveInfo.Magnitude != null) {
            Magnitude = saveInfo.Magnitude.Value;
        }

        base.SetSaveInfoData(saveInfo);
    }

    private const double DefaultOnceMilliseconds = 100.0;
    /// <summary>
    /// Angle in degrees, as RotateTransform.Angle expects; the animations use it as ±4 around 0.
    /// </summary>
    private double _shakeAngle = 4.0;
    private Transform? _oldTransform;
    private AnimationMagnitude _magnitude = AnimationMagnitude.Medium;

    [AnimationProperty(AnimationProperty.Magnitude)]
    public AnimationMagnitude Magnitude {
        get => _magnitude;
        set {
            if (value == _magnitude) {
                return;
            }

            _magnitude = value;
            OnPropertyChanged();
        }
    }

    /// <summary>
    /// 震动角度
    /// </summary>
    protected double ShakeAngle {
        get => _shakeAngle;
        set {
            // Values within double.Epsilon of zero are ignored, and negatives are stored as
            // positive, so the sign always comes from the -ShakeAngle/ShakeAngle uses.
            if (Math.Abs(value) > double.Epsilon) {
                _shakeAngle = Math.Abs(value);
                OnPropertyChanged();
            }
        }
    }

    protected double DurationRatio {
        get {
            double ratio = 1.0;

            // Large doubles and Small halves the swing time; any other value keeps the 1.0
            // default.
            switch (Magnitude) {
                case AnimationMagnitude.Large:
                    ratio = 2.0;
                    break;

                case AnimationMagnitude.Medium:
                    ratio = 1.0;
                    break;

                case AnimationMagnitude.Small:
                    ratio = 0.5;
                    break;
            }

            return ratio;
        }
    }

    /// <summary>
    /// Time for one half-cycle (-A to +A): 100 ms × ratio, e.g. 200 ms for Large and 50 ms for
    /// Small.
    /// </summary>
    protected TimeSpan OnceShakeTimeSpan => TimeSpan.FromMilliseconds(DefaultOnceMilliseconds * DurationRatio);

    protected TimeSpan RepeatTime {
        get {
            // Short case: Duration is no longer than half a swing, so there is no time to
            // oscillate and the repeat time is zero. Otherwise oscillation fills whatever remains
            // after the run-up.
            if (Duration.TotalMilliseconds - OnceShakeTimeSpan.TotalMilliseconds / 2.0 < double.Epsilon) {
                return TimeSpan.Zero;
            }

            return TimeSpan.FromMilliseconds(Duration.TotalMilliseconds - BeforehandDuration.TotalMilliseconds);
        }
    }

    protected TimeSpan BeforehandDuration {
        get {
            // In the short case the run-up gets half of Duration, and the recovery below gets the
            // other half. Example: Duration 40 ms at Medium (half swing 50 ms) gives a run-up of
            // 20 ms, recovery starting at 20 ms and lasting 20 ms, 40 ms in all.
            if (Duration.TotalMilliseconds - OnceShakeTimeSpan.TotalMilliseconds / 2.0 < double.Epsilon) {
                return TimeSpan.FromMilliseconds(Duration.TotalMilliseconds / 2.0);
            }

            return TimeSpan.FromMilliseconds(OnceShakeTimeSpan.TotalMilliseconds / 2.0);
        }
    }

    protected TimeSpan RecoveryBeginTime {
        get {
            // A Duration of 1 ms or less makes recovery start immediately.
            if (Duration.TotalMilliseconds <= 1) {
                return TimeSpan.Zero;
            }

            if (Duration.TotalMilliseconds - OnceShakeTimeSpan.TotalMilliseconds / 2.0 < double.Epsilon) {
                return TimeSpan.FromMilliseconds(Duration.TotalMilliseconds / 2.0);
            }

            return Duration;
        }
    }

    protected TimeSpan RecoveryDuration {
        get {
            // A Duration of 1 ms or less gives an instant snap back to 0; otherwise recovery takes
            // half of Duration in the short case, or a fixed 50 ms.
            if (Duration.TotalMilliseconds <= 1) {
                return TimeSpan.Zero;
            }

            if (Duration.TotalMilliseconds - OnceShakeTimeSpan.TotalMilliseconds / 2.0 < double.Epsilon) {
                return TimeSpan.FromMilliseconds(Duration.TotalMilliseconds / 2.0);
            }

            return TimeSpan.FromMilliseconds(50.0);
        }
    }

    /// <summary>
    /// Recomputed from the element's bounds on every InitializeStoryboard and copied into the
    /// RotateTransform centre.
    /// </summary>
    protected Point RotationCenter { get; set; }
}
