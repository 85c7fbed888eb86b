/*
 * Entry fireworks: both constructors set the progress to run from 0 to 1.6 after
 * FireWorksEffectAnimation has created its effect.
 */
using Sytazo.Paint.Animation.Effects.Shaders.Transition;

namespace Sytazo.Paint.Animation.Effects.Animations.Extensions;

/// <summary>
/// 烟花特效进入动画
/// </summary>
public class FireWorksInEffectAnimation : FireWorksEffectAnimation
{
    internal FireWorksInEffectAnimation()
    {
        Initialize();
    }

    /// <inheritdoc />
    public FireWorksInEffectAnimation(UIElement owner) : base(owner)
    {
        Initialize();
    }

    private void Initialize()
    {
        StartProgress = 0;
        EndProgress = 1.6;
    }
}
