/*
 * Entry slide: both constructors set Effect to In, with an AccelerationRatio of 1 so the motion
 * speeds up over its whole duration.
 */
using Sytazo.Paint.Framework.Animations;

namespace Sytazo.Paint.Animation.Effects.Animations.Extensions;

/// <summary>
/// 滑动特效的进入动画
/// </summary>
public class SlideInEffectAnimation : SlideEffectAnimation
{
    internal SlideInEffectAnimation()
    {
        Initialize();
    }

    /// <inheritdoc />
    public SlideInEffectAnimation(UIElement owner) : base(owner)
    {
        Initialize();
    }

    private void Initialize()
    {
        Effect = AnimationEffect.In;

        AccelerationRatio = 1;
        DecelerationRatio = 0;
    }
}
