/*
 * Exit dissolve that sets nothing itself, so its progress range is whatever
 * DissolveEffectAnimation leaves.
 */
using Sytazo.Paint.Animation.Effects.Shaders.Transition;

namespace Sytazo.Paint.Animation.Effects.Animations.Extensions;

/// <summary>
/// 溶解特效的退出动画
/// </summary>
public class DissolveOutEffectAnimation : DissolveEffectAnimation
{
    internal DissolveOutEffectAnimation()
    {
    }

    /// <inheritdoc />
    public DissolveOutEffectAnimation(UIElement owner) : base(owner)
    {
    }
}
