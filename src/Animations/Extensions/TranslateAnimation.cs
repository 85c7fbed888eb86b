/*
 * Shared base for straight-line moves of an element across its parent. It sets decelerating
 * timing, a 25-unit margin beyond the parent edge and Right as the default orientation, and it
 * persists Orientation through save info. The in and out subclasses read MarginTolerance and
 * Orientation when they build their storyboards.
 */
using Sytazo.Paint.Framework;
using Sytazo.Paint.Framework.Animations;
using System.Windows;

namespace Sytazo.Paint.Animation.Effects.Animations.Extensions;

public abstract class TranslateAnimation : LineAnimation, IAnimationAnnotation {
    protected TranslateAnimation() {
        Initialize();
    }

    protected TranslateAnimation(Sytazo.Paint.Framework.Element owner) : base(owner) {
        OwnerElement = owner;
        Initialize();
    }

    protected override AnimationSaveInfo GetSaveInfoData() {
        var animationSaveInfo = base.GetSaveInfoData();
        animationSaveInfo.Orientation = Orientation;
        return animationSaveInfo;
    }

    protected override void SetSaveInfoData(AnimationSaveInfo saveInfo) {
        // A save record without an orientation leaves the current Orientation unchanged.
        if (saveInfo.Orientation != null) {
            Orientation = saveInfo.Orientation.Value;
        }

        base.SetSaveInfoData(saveInfo);
    }

    /// <summary>
    /// Reported through the interface only; always false for every translate animation.
    /// </summary>
    bool IAnimationAnnotation.IsSupportPreview { get; } = false;

    /// <summary>
    /// 边距容差。
    /// </summary>
    public Thickness MarginTolerance { get; set; }

    public Sytazo.Paint.Framework.Element? OwnerElement {
        // Returns null when the owner is not an Element, which makes the subclasses skip their
        // edge calculations.
        get => Owner as Sytazo.Paint.Framework.Element;
        private set => base.Owner = value;
    }

    /// <summary>
    /// 元素在播放状态下的方向。
    /// </summary>
    [AnimationProperty(AnimationProperty.Orientation)]
    public AnimationOrientation Orientation { get; set; }

    private void Initialize() {
        AccelerationRatio = 0;
        DecelerationRatio = 1;
        MarginTolerance = new Thickness(25.0);
        Orientation = AnimationOrientation.Right;
    }
}
