/*
 * Entry scroll: both constructors set the progress to run from 0 to 1.25 after
 * ScrollEffectAnimation has created its effect.
 */
using Sytazo.Paint.Animation.Effects.Shaders.Transition;

namespace Sytazo.Paint.Animation.Effects.Animations.Extensions;

/// <summary>
/// 滚动特效进入动画
/// </summary>
public class ScrollInEffectAnimation : ScrollEffectAnimation
{
    internal ScrollInEffectAnimation()
    {
        Initialize();
    }

    /// <inheritdoc />
    public ScrollInEffectAnimation(UIElement owner) : base(owner)
    {
        Initialize();
    }

    private void Initialize()
    {
        StartProgress = 0;
        EndProgress = 1.25;
    }
}
