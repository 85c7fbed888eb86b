/*
 * Entry swirl effect: both constructors set the progress to run from 1 down to 0, replacing any
 * values set by SwirlEffectAnimation.
 */
using Sytazo.Paint.Animation.Effects.Shaders.Transition;

namespace Sytazo.Paint.Animation.Effects.Animations.Extensions;

/// <summary>
/// 螺旋特效进入动画
/// </summary>
public class SwirlInEffectAnimation : SwirlEffectAnimation
{
    internal SwirlInEffectAnimation()
    {
        Initialize();
    }

    /// <inheritdoc />
    public SwirlInEffectAnimation(UIElement owner) : base(owner)
    {
        Initialize();
    }

    private void Initialize()
    {
        StartProgress = 1;
        EndProgress = 0;
    }
}
