/*
 * Exit dot effect: both constructors call Initialize after DotAnimation's constructor runs,
 * setting Effect to Out.
 */
using Sytazo.Paint.Framework.Animations;

namespace Sytazo.Paint.Animation.Effects.Animations.Extensions;

/// <summary>
/// 点放大退出特效
/// </summary>
public class DotOutAnimation : DotAnimation
{
    internal DotOutAnimation()
    {
        Initialize();
    }

    /// <inheritdoc />
    public DotOutAnimation(UIElement owner) : base(owner)
    {
        Initialize();
    }

    /// <summary>
    /// Private, so it runs only from this class's constructors.
    /// </summary>
    private void Initialize()
    {
        Effect = AnimationEffect.Out;
    }
}
