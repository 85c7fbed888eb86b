/*
 * Entry blind effect; neither constructor sets anything, so all behavior comes from
 * BlindAnimation.
 */
namespace Sytazo.Paint.Animation.Effects.Animations.Extensions;

/// <summary>
/// 进入百叶窗动画
/// </summary>
public class BlindInAnimation : BlindAnimation
{
    internal BlindInAnimation()
    {
    }

    /// <inheritdoc />
    public BlindInAnimation(UIElement owner) : base(owner)
    {
    }
}
