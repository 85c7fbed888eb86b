/*
 * Exit randomized-lines effect that sets nothing itself, so it uses whatever progress
 * RandomizedLinesEffectAnimation leaves.
 */
using Sytazo.Paint.Animation.Effects.Shaders.Transition;

namespace Sytazo.Paint.Animation.Effects.Animations.Extensions;

/// <summary>
/// 随机线条特效退出动画
/// </summary>
public class RandomizedLinesOutEffectAnimation : RandomizedLinesEffectAnimation
{
    internal RandomizedLinesOutEffectAnimation()
    {
    }

    /// <inheritdoc />
    public RandomizedLinesOutEffectAnimation(UIElement owner) : base(owner)
    {
    }
}
