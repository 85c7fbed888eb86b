/*
 * Fade-in: opacity rises from 0 to 1, with an AccelerationRatio of 1 so it starts slowly and
 * speeds up for the whole duration.
 */
namespace Sytazo.Paint.Animation.Effects.Animations.Extensions;

/// <summary>
/// 淡入动画
/// </summary>
public class FadeInAnimation : FadeAnimation
{
    internal FadeInAnimation()
    {
        Initialize();
    }

    /// <inheritdoc />
    public FadeInAnimation(UIElement owner) : base(owner)
    {
        Initialize();
    }

    private void Initialize()
    {
        StartOpacity = 0;
        EndOpacity = 1;

        AccelerationRatio = 1;
        DecelerationRatio = 0;
    }
}
