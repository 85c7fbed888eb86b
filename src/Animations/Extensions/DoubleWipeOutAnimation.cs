/*
 * Exit wipe effect: both constructors call Initialize after DoubleWipeAnimation's constructor
 * runs, switching Effect to Out.
 */
using Sytazo.Paint.Framework.Animations;

namespace Sytazo.Paint.Animation.Effects.Animations.Extensions;

/// <summary>
/// 扫出特效
/// </summary>
public class DoubleWipeOutAnimation : DoubleWipeAnimation
{
    internal DoubleWipeOutAnimation()
    {
        Initialize();
    }

    /// <inheritdoc />
    public DoubleWipeOutAnimation(UIElement owner) : base(owner)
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
