/*
 * Entry stacks effect: both constructors set the progress to run from 0 to 10 after
 * StacksEffectAnimation has created its effect.
 */
using Sytazo.Paint.Animation.Effects.Shaders.Transition;

namespace Sytazo.Paint.Animation.Effects.Animations.Extensions;

/// <summary>
/// 路径特效进入动画
/// </summary>
public class StacksInEffectAnimation : StacksEffectAnimation
{
    internal StacksInEffectAnimation()
    {
        Initialize();
    }

    /// <inheritdoc />
    public StacksInEffectAnimation(UIElement owner) : base(owner)
    {
        Initialize();
    }

    private void Initialize()
    {
        StartProgress = 0;
        EndProgress = 10;
    }
}
