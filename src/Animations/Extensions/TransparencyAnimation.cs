/*
 * Fades the owner from its current opacity to 0.5 by default, decelerating throughout. Through
 * IAnimationState, callers can also jump the element to its end opacity and later restore the
 * value saved at that point.
 */
using Sytazo.Paint.Framework.Animations;
using System.Windows;

namespace Sytazo.Paint.Animation.Effects.Animations.Extensions;

public class TransparencyAnimation : FadeAnimation, IAnimationState {
    private double? _oldOpacity;

    internal TransparencyAnimation() {
        Initialize();
    }

    public TransparencyAnimation(Sytazo.Paint.Framework.Element owner) : base(owner) {
        Initialize();
    }

    protected override void InitializeStoryboard() {
        // The actual opacity at build time replaces the 1.0 set in Initialize, so an element
        // already at 0.8 fades from 0.8.
        StartOpacity = Owner.Opacity;
        base.InitializeStoryboard();
    }

    private void Initialize() {
        StartOpacity = 1.0;
        base.EndOpacity = 0.5;
        base.DecelerationRatio = 1.0;
    }

    #region Implementation of IAnimationState

    public void BackToPreparingState() {
        // Restores only if GoToPlayedState saved a value, then clears it, so a second call does
        // nothing.
        if (_oldOpacity != null) {
            Owner.Opacity = _oldOpacity.Value;
            _oldOpacity = null;
        }
    }

    public void GoToPlayedState() {
        // The current opacity is saved before the end opacity is applied, so BackToPreparingState
        // can put it back.
        _oldOpacity = Owner.Opacity;
        Owner.Opacity = base.EndOpacity;
    }

    #endregion
}
