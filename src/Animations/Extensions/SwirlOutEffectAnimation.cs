/*
 * Exit swirl effect that sets nothing itself, so it uses whatever progress SwirlEffectAnimation
 * leaves.
 */
using Sytazo.Paint.Animation.Effects.Shaders.Transition;

namespace Sytazo.Paint.Animation.Effects.Animations.Extensions;

/// <summary>
/// 螺旋特效退出动画
/// </summary>
public class SwirlOutEffectAnimation : SwirlEffectAnimation
{
    internal SwirlOutEffectAnimation()
    {
    }

    /// <inheritdoc />
    public SwirlOutEffectAnimation(UIElement owner) : base(owner)
    {
    }
}
