/*
 * Entry dot effect: both constructors call Initialize after DotAnimation's constructor runs,
 * setting Effect to In.
 */
using Sytazo.Paint.Framework.Animations;

namespace Sytazo.Paint.Animation.Effects.Animations.Extensions;

/// <summary>
/// 点放大进入特效
/// </summary>
public class DotInAnimation : DotAnimation
{
    internal DotInAnimation()
    {
        Initialize();
    }

    /// <inheritdoc />
    public DotInAnimation(UIElement owner) : base(owner)
    {
        Initialize();
    }

    /// <summary>
    /// Private, so it runs only from this class's constructors.
    /// </summary>
    private void Initialize()
    {
        Effect = AnimationEffect.In;
    }
}
