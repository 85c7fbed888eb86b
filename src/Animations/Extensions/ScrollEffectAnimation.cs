/*
 * Runs the scroll shader on an Element. Initialize creates the effect with Scale 0.8, and
 * InitializeStoryboard replaces that value with one scaled by the element's aspect ratio before
 * building the base storyboard.
 */
using Sytazo.Paint.Animation.Effects.Shaders.Transition;
using Sytazo.Paint.Framework;

namespace Sytazo.Paint.Animation.Effects.Animations.Extensions;

/// <summary>
/// 滚动动画效果
/// </summary>
public class ScrollEffectAnimation : ElementEffectAnimation
{
    private const double ZoomScale = 0.8;

    internal ScrollEffectAnimation()
    {
        Initialize();
    }

    /// <inheritdoc />
    public ScrollEffectAnimation(UIElement owner) : base(owner)
    {
        Initialize();
    }

    protected override void InitializeStoryboard()
    {
        if (Owner is not Element ele)
        {
            throw new ArgumentException("Owner isn't element!");
        }

        if (TransitionEffect is ScrollTransitionEffect scrollTransitionEffect)
        {
            // Scale is 0.8 times width over height: a 200×100 element gives 1.6, a 100×200 one
            // gives 0.4.
            scrollTransitionEffect.Scale = ZoomScale * (ele.Bounds.Width / ele.Bounds.Height);
        }

        base.InitializeStoryboard();
    }

    private void Initialize()
    {
        TransitionEffect = new ScrollTransitionEffect
        {
            Scale = ZoomScale
        };
    }
}
