/*
 * Entry dissolve: both constructors set the progress to run from 1 down to 0, after
 * DissolveEffectAnimation's constructor, so these values replace any that the base sets.
 */
using Sytazo.Paint.Animation.Effects.Shaders.Transition;

namespace Sytazo.Paint.Animation.Effects.Animations.Extensions;

/// <summary>
/// 溶解特效的进入动画
/// </summary>
public class DissolveInEffectAnimation : DissolveEffectAnimation
{
    internal DissolveInEffectAnimation()
    {
        Initialize();
    }

    /// <inheritdoc />
    public DissolveInEffectAnimation(UIElement owner) : base(owner)
    {
        Initialize();
    }

    private void Initialize()
    {
        StartProgress = 1;
        EndProgress = 0;
    }
}
