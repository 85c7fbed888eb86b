/*
 * Entry randomized-lines effect: both constructors set the progress to run from 1 down to 0,
 * replacing any values set by RandomizedLinesEffectAnimation.
 */
using Sytazo.Paint.Animation.Effects.Shaders.Transition;

namespace Sytazo.Paint.Animation.Effects.Animations.Extensions;

/// <summary>
/// 随机线条特效进入动画
/// </summary>
public class RandomizedLinesInEffectAnimation : RandomizedLinesEffectAnimation
{
    internal RandomizedLinesInEffectAnimation()
    {
        Initialize();
    }

    /// <inheritdoc />
    public RandomizedLinesInEffectAnimation(UIElement owner) : base(owner)
    {
        Initialize();
    }

    private void Initialize()
    {
        StartProgress = 1;
        EndProgress = 0;
    }
}
