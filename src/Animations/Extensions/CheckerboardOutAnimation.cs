/*
 * Exit checkerboard effect: both constructors call Initialize after CheckerboardAnimation's
 * constructor runs, setting Effect to Out.
 */
using Sytazo.Paint.Framework.Animations;

namespace Sytazo.Paint.Animation.Effects.Animations.Extensions;

/// <summary>
/// 退出格子图案特效
/// </summary>
public class CheckerboardOutAnimation : CheckerboardAnimation
{
    internal CheckerboardOutAnimation()
    {
        Initialize();
    }

    /// <inheritdoc />
    public CheckerboardOutAnimation(UIElement owner) : base(owner)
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
