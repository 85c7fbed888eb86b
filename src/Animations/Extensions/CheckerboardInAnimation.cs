/*
 * Entry checkerboard effect: both constructors call Initialize after CheckerboardAnimation's
 * constructor runs, setting Effect to In.
 */
using Sytazo.Paint.Framework.Animations;

namespace Sytazo.Paint.Animation.Effects.Animations.Extensions;

/// <summary>
/// 进入格子图案特效
/// </summary>
public class CheckerboardInAnimation : CheckerboardAnimation
{
    internal CheckerboardInAnimation()
    {
        Initialize();
    }

    /// <inheritdoc />
    public CheckerboardInAnimation(UIElement owner) : base(owner)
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
