/*
 * Exit blind effect: both constructors call Initialize after the BlindAnimation constructor has
 * run, switching Effect to Out.
 */
using Sytazo.Paint.Framework.Animations;

namespace Sytazo.Paint.Animation.Effects.Animations.Extensions;

/// <summary>
/// 退出百叶窗动态特效
/// </summary>
public class BlindOutAnimation : BlindAnimation
{
    internal BlindOutAnimation()
    {
        Initialize();
    }

    /// <inheritdoc />
    public BlindOutAnimation(UIElement owner) : base(owner)
    {
        Initialize();
    }

    /// <summary>
    /// Private, so it replaces nothing in the base and runs only from these constructors.
    /// </summary>
    private void Initialize()
    {
        Effect = AnimationEffect.Out;
    }
}
