/*
 * Runs the downfall shader on an Element. Before the base storyboard is built, it widens the
 * shader's area with padding taken from the element's bounds. Both constructors create the effect
 * object in Initialize.
 */
using Sytazo.Paint.Animation.Effects.Shaders.Transition;
using Sytazo.Paint.Framework;

namespace Sytazo.Paint.Animation.Effects.Animations.Extensions;

/// <summary>
/// 下坠特效动画
/// </summary>
public class DownfallEffectAnimation : ElementEffectAnimation
{
    private const double ScalePadding = 0.5;

    internal DownfallEffectAnimation()
    {
        Initialize();
    }

    /// <inheritdoc />
    public DownfallEffectAnimation(UIElement owner) : base(owner)
    {
        Initialize();
    }

    protected override void InitializeStoryboard()
    {
        if (Owner is not Element ele)
        {
            throw new ArgumentException("Owner isn't element!");
        }

        if (TransitionEffect is DownfallTransitionEffect downfallTransitionEffect)
        {
            EffectPadding padding = new EffectPadding();
            // Adds half the width on each side: a 200-wide element gets 100 on the left and 100 on
            // the right.
            padding.PaddingLeft = ScalePadding * ele.Bounds.Width;
            padding.PaddingRight = ScalePadding * ele.Bounds.Width;
            // Top padding is Bounds.Y clamped at zero: y=150 gives 150, y=-20 gives 0.
            padding.PaddingTop = ele.Bounds.Y < 0 ? 0 : ele.Bounds.Y;
            padding.PaddingBottom = 0;

            // Applied only while TransitionEffect is still a DownfallTransitionEffect; a replaced
            // effect gets no padding.
            downfallTransitionEffect.SetPadding(padding);
        }

        base.InitializeStoryboard();
    }

    private void Initialize()
    {
        TransitionEffect = new DownfallTransitionEffect();
    }
}
