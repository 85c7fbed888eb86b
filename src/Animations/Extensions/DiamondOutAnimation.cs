/*
 * Exit diamond effect: both constructors call Initialize after DiamondAnimation's constructor
 * runs, setting Effect to Out.
 */
using Sytazo.Paint.Framework.Animations;

namespace Sytazo.Paint.Animation.Effects.Animations.Extensions;

/// <summary>
/// 菱形形式退出
/// </summary>
public class DiamondOutAnimation : DiamondAnimation
{
    internal DiamondOutAnimation()
    {
        Initialize();
    }

    /// <inheritdoc />
    public DiamondOutAnimation(UIElement owner) : base(owner)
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
