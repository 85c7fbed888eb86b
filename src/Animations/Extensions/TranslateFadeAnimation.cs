/*
 * Combines a fade and a straight-line move into one composed animation, steered by Orientation.
 * The abstract base sets decelerating timing, persists Orientation, and calls
 * InitializeComposedAnimation from its owner constructor. Each subclass fills Children with a
 * FadeInAnimation and a LineAnimation built from the current Duration and ratios. The in variant
 * moves from an offset toward the origin while fading in; the out variant moves from the origin to
 * an offset while fading out. On an Orientation change, each subclass recomputes the offset point
 * of its line child.
 */
using Sytazo.Paint.Framework;
using Sytazo.Paint.Framework.Animations;
using System;
using System.Windows;
using System.Windows.Media.Animation;

namespace Sytazo.Paint.Animation.Effects.Animations.Extensions;

public abstract class TranslateFadeAnimation : ComposedAnimation {
    /// <summary>
    /// 元素在播放状态下的方向。
    /// </summary>
    [AnimationProperty(AnimationProperty.Orientation)]
    public AnimationOrientation Orientation {
        get => _orientation;
        set {
            // OnPropertyChanged is called on every assignment, with no equality check, so setting
            // the same orientation again still triggers the subclasses' recalculation.
            _orientation = value;
            OnPropertyChanged();
        }
    }

    /// <summary>
    /// The offset on each moving axis, so Left starts at (-150, 0) and a diagonal such as UpLeft at
    /// (-150, -150), about 212 units away.
    /// </summary>
    protected readonly double DefaultDisplacement = 150;
    private AnimationOrientation _orientation = AnimationOrientation.Down;

    /// <summary>
    /// This constructor skips Initialize, so no children are built and this class sets no ratios.
    /// </summary>
    protected TranslateFadeAnimation() {
    }

    protected TranslateFadeAnimation(Sytazo.Paint.Framework.Element owner) : base(owner) {
        // This calls the abstract InitializeComposedAnimation before the subclass constructor body
        // runs. The children take Duration and the ratios as they stand at this moment.
        Initialize(owner);
    }

    protected override AnimationSaveInfo GetSaveInfoData() {
        var animationSaveInfo = base.GetSaveInfoData();
        animationSaveInfo.Orientation = Orientation;
        return animationSaveInfo;
    }

    protected override void SetSaveInfoData(AnimationSaveInfo saveInfo) {
        if (saveInfo.Orientation != null) {
            Orientation = saveInfo.Orientation.Value;
        }

        base.SetSaveInfoData(saveInfo);
    }

    protected void Initialize(Sytazo.Paint.Framework.Element owner) {
        // The ratios must be set before InitializeComposedAnimation, because the line child copies
        // AccelerationRatio 0 and DecelerationRatio 1 from here.
        base.AccelerationRatio = 0;
        base.DecelerationRatio = 1;
        InitializeComposedAnimation(owner);
    }

    /// <summary>
    /// Implementations clear Children and add their own fade and line children.
    /// </summary>
    public abstract void InitializeComposedAnimation(Sytazo.Paint.Framework.Element owner);
}

public class TranslateFadeInAnimation : TranslateFadeAnimation {
    internal TranslateFadeInAnimation() {
    }

    public TranslateFadeInAnimation(Sytazo.Paint.Framework.Element owner) : base(owner) {
    }

    protected override void OnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e) {
        base.OnPropertyChanged(sender, e);

        // Only StartPoint of the LineAnimation children is refreshed; the fade child and all other
        // properties keep the values set at construction.
        if (e.PropertyName == nameof(Orientation)) {
            foreach (var animation in Children) {
                if (animation is LineAnimation lineAnimation) {
                    lineAnimation.StartPoint = GetStartPoint();
                }
            }
        }
    }

    public override void InitializeComposedAnimation(Sytazo.Paint.Framework.Element owner) {
        // No opacities are set here, so the fade uses FadeInAnimation's own defaults.
        var fadeInAnimation = new FadeInAnimation(owner) {
                                                             Duration = Duration,
                                                             EasingFunction = new CircleEase { EasingMode = EasingMode.EaseOut }
                                                         };
        // The element moves from the orientation's offset to (0, 0), so it finishes with no
        // displacement.
        var lineAnimation = new LineAnimation(owner) {
                                                         Duration = Duration,
                                                         AccelerationRatio = AccelerationRatio,
                                                         DecelerationRatio = DecelerationRatio,
                                                         StartPoint = GetStartPoint(),
                                                         EndPoint = new Point(0, 0),
                                                         EasingFunction = new CircleEase { EasingMode = EasingMode.EaseInOut }
                                                     };
        // Clearing first keeps a second initialisation from adding duplicate children.
        Children.Clear();
        Children.Add(fadeInAnimation);
        Children.Add(lineAnimation);
    }

    private Point GetStartPoint() {
        Point startPoint;

        // Orientation names the side the element comes from, using WPF's downward y axis: Up gives
        // (0, -150), so the element enters from above. Any value not listed throws.
        switch (Orientation) {
            case AnimationOrientation.Left:
                startPoint = new Point(-DefaultDisplacement, 0);
                break;
            case AnimationOrientation.Right:
                startPoint = new Point(+DefaultDisplacement, 0);
                break;
            case AnimationOrientation.Up:
                startPoint = new Point(0, -DefaultDisplacement);
                break;
            case AnimationOrientation.Down:
                startPoint = new Point(0, +DefaultDisplacement);
                break;
            case AnimationOrientation.UpLeft:
                startPoint = new Point(-DefaultDisplacement, -DefaultDisplacement);
                break;
            case AnimationOrientation.DownLeft:
                startPoint = new Point(-DefaultDisplacement, +DefaultDisplacement);
                break;
            case AnimationOrientation.UpRight:
                startPoint = new Point(+DefaultDisplacement, -DefaultDisplacement);
                break;
            case AnimationOrientation.DownRight:
                startPoint = new Point(+DefaultDisplacement, +DefaultDisplacement);
                break;
            default:
                throw new InvalidOperationException("Orientation is invalid");
        }

        return startPoint;
    }
}

public class TranslateFadeOutAnimation : TranslateFadeAnimation {
    internal TranslateFadeOutAnimation() {
    }

    public TranslateFadeOutAnimation(Sytazo.Paint.Framework.Element owner) : base(owner) {
    }

    protected override void OnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e) {
        base.OnPropertyChanged(sender, e);

        // Only EndPoint of the LineAnimation children is refreshed when Orientation changes.
        if (e.PropertyName == nameof(Orientation)) {
            foreach (var animation in Children) {
                if (animation is LineAnimation lineAnimation) {
                    lineAnimation.EndPoint = GetEndPoint();
                }
            }
        }
    }

    public override void InitializeComposedAnimation(Sytazo.Paint.Framework.Element owner) {
        // A FadeInAnimation running from opacity 1.0 to 0.0 is what produces the fade-out.
        var fadeInAnimation = new FadeInAnimation(owner) {
                                                             Duration = Duration,
                                                             StartOpacity = 1.0,
                                                             EndOpacity = 0.0,
                                                             EasingFunction = new CircleEase { EasingMode = EasingMode.EaseOut }
                                                         };
        // The element moves from (0, 0) to the orientation's offset.
        var lineAnimation = new LineAnimation(owner) {
                                                         Duration = Duration,
                                                         AccelerationRatio = AccelerationRatio,
                                                         DecelerationRatio = DecelerationRatio,
                                                         StartPoint = new Point(0, 0),
                                                         EndPoint = GetEndPoint(),
                                                         EasingFunction = new CircleEase { EasingMode = EasingMode.EaseInOut }
                                                     };
        Children.Clear();
        Children.Add(fadeInAnimation);
        Children.Add(lineAnimation);
    }

    private Point GetEndPoint() {
        Point endPoint;

        // Each point is the negation of the in variant's start point: Left gives (+150, 0) and
        // Down gives (0, -150), so the element leaves toward the side opposite the orientation's
        // name. Any value not listed throws.
        switch (Orientation) {
            case AnimationOrientation.Left:
                endPoint = new Point(+DefaultDisplacement, 0);
                break;
            case AnimationOrientation.Right:
                endPoint = new Point(-DefaultDisplacement, 0);
                break;
            case AnimationOrientation.Up:
                endPoint = new Point(0, +DefaultDisplacement);
                break;
            case AnimationOrientation.Down:
                endPoint = new Point(0, -DefaultDisplacement);
                break;
            case AnimationOrientation.UpLeft:
                endPoint = new Point(+DefaultDisplacement, +DefaultDisplacement);
                break;
            case AnimationOrientation.DownLeft:
                endPoint = new Point(+DefaultDisplacement, -DefaultDisplacement);
                break;
            case AnimationOrientation.UpRight:
                endPoint = new Point(-DefaultDisplacement, +DefaultDisplacement);
                break;
            case AnimationOrientation.DownRight:
                endPoint = new Point(-DefaultDisplacement, -DefaultDisplacement);
                break;
            default:
                throw new InvalidOperationException("Orientation is invalid");
        }

        return endPoint;
    }
}
