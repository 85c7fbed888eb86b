/*
 * Exit wave effect that sets nothing itself, so it uses whatever progress WaveEffectAnimation
 * leaves.
 */
using Sytazo.Paint.Animation.Effects.Shaders.Transition;

namespace Sytazo.Paint.Animation.Effects.Animations.Extensions;

/// <summary>
/// 波纹特效退出动画
/// </summary>
public class WaveOutEffectAnimation : WaveEffectAnimation
{
    internal WaveOutEffectAnimation()
    {
    }

    /// <inheritdoc />
    public WaveOutEffectAnimation(UIElement owner) : base(owner)
    {
    }
}
