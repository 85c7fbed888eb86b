/*
 * Fade-out: opacity falls from 1 to 0, with a DecelerationRatio of 1 so it starts fast and slows
 * down for the whole duration.
 */
namespace Sytazo.Paint.Animation.Effects.Animations.Extensions;

/// <summary>
/// 淡出动画
/// </summary>
public class FadeOutAnimation : FadeAnimation
{
    internal FadeOutAnimation()
    {
        Initialize();
    }

    /// <inheritdoc />
    public FadeOutAnimation(UIElement owner) : base(owner)
    {
        Initialize();
    }

    private void Initialize()
    {
        StartOpacity = 1;
        EndOpacity = 0;

        AccelerationRatio = 0;
        DecelerationRatio = 1;
    }
}
