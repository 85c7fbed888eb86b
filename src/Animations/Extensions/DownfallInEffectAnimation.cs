/*
 * Entry downfall: both constructors set the progress to run from 0 to 2 after
 * DownfallEffectAnimation has created its effect.
 */
using Sytazo.Paint.Animation.Effects.Shaders.Transition;

namespace Sytazo.Paint.Animation.Effects.Animations.Extensions;

/// <summary>
/// 下坠特效进入动画
/// </summary>
public class DownfallInEffectAnimation : DownfallEffectAnimation
{
    internal DownfallInEffectAnimation()
    {
        Initialize();
    }

    /// <inheritdoc />
    public DownfallInEffectAnimation(UIElement owner) : base(owner)
    {
        Initialize();
    }

    private void Initialize()
    {
        StartProgress = 0;
        EndProgress = 2;
    }
}
