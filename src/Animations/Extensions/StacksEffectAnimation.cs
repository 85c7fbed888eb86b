/*
 * Stacks shader animation: both constructors create a StacksTransitionEffect as TransitionEffect,
 * and ElementEffectAnimation then binds it to the element's children visual.
 */
using Sytazo.Paint.Animation.Effects.Shaders.Transition;
using Sytazo.Paint.Framework;

namespace Sytazo.Paint.Animation.Effects.Animations.Extensions;

/// <summary>
/// 路径特效动画
/// </summary>
public class StacksEffectAnimation : ElementEffectAnimation
{
    internal StacksEffectAnimation()
    {
        Initialize();
    }

    /// <inheritdoc />
    public StacksEffectAnimation(UIElement owner) : base(owner)
    {
        Initialize();
    }

    private void Initialize()
    {
        TransitionEffect = new StacksTransitionEffect();
    }
}
