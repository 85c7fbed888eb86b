/*
 * Exit ripple effect that sets nothing itself, so it uses whatever progress RippleEffectAnimation
 * leaves.
 */
using Sytazo.Paint.Animation.Effects.Shaders.Transition;

namespace Sytazo.Paint.Animation.Effects.Animations.Extensions;

/// <summary>
/// 波纹特效退出动画
/// </summary>
public class RippleOutEffectAnimation : RippleEffectAnimation
{
    internal RippleOutEffectAnimation()
    {
    }

    /// <inheritdoc />
    public RippleOutEffectAnimation(UIElement owner) : base(owner)
    {
    }
}
