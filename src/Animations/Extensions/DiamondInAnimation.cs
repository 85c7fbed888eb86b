/*
 * Entry diamond effect: both constructors call Initialize after DiamondAnimation's constructor
 * runs, setting Effect to In.
 */
using Sytazo.Paint.Framework.Animations;

namespace Sytazo.Paint.Animation.Effects.Animations.Extensions;

/// <summary>
/// 菱形形式进入
/// </summary>
public class DiamondInAnimation : DiamondAnimation
{
    internal DiamondInAnimation()
    {
        Initialize();
    }

    /// <inheritdoc />
    public DiamondInAnimation(UIElement owner) : base(owner)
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
