/*
 * Exit slide: both constructors set Effect to Out, with a DecelerationRatio of 1 so the motion
 * slows down over its whole duration.
 */
using Sytazo.Paint.Framework.Animations;

namespace Sytazo.Paint.Animation.Effects.Animations.Extensions;

/// <summary>
/// 滑动特效的退出动画
/// </summary>
public class SlideOutEffectAnimation : SlideEffectAnimation
{
    internal SlideOutEffectAnimation()
    {
        Initialize();
    }

    /// <inheritdoc />
    public SlideOutEffectAnimation(UIElement owner) : base(owner)
    {
        Initialize();
    }

    private void Initialize()
    {
        Effect = AnimationEffect.Out;

        AccelerationRatio = 0;
        DecelerationRatio = 1;
    }
}
