/*
 * Entry wipe effect; neither constructor sets anything, so all behavior comes from
 * DoubleWipeAnimation.
 */
namespace Sytazo.Paint.Animation.Effects.Animations.Extensions;

/// <summary>
/// 扫入特效
/// </summary>
public class DoubleWipeInAnimation : DoubleWipeAnimation
{
    internal DoubleWipeInAnimation()
    {
    }

    /// <inheritdoc />
    public DoubleWipeInAnimation(UIElement owner) : base(owner)
    {
    }
}
