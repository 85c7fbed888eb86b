/*
 * Runs the fireworks shader on an Element. InitializeStoryboard pads the shader's area out to a
 * centered square before building the base storyboard. Both constructors create the effect in
 * Initialize.
 */
using Sytazo.Paint.Animation.Effects.Shaders.Transition;
using Sytazo.Paint.Framework;

namespace Sytazo.Paint.Animation.Effects.Animations.Extensions;

/// <summary>
/// 烟花特效动画
/// </summary>
public class FireWorksEffectAnimation : ElementEffectAnimation
{
    private const double ScalePadding = 2;

    internal FireWorksEffectAnimation()
    {
        Initialize();
    }

    /// <inheritdoc />
    public FireWorksEffectAnimation(UIElement owner) : base(owner)
    {
        Initialize();
    }

    /// <inheritdoc />
    protected override void InitializeStoryboard()
    {
        if (Owner is not Element ele)
        {
            throw new ArgumentException("Owner isn't element!");
        }

        if (TransitionEffect is FireWorksTransitionEffect transitionEffect)
        {
            // The square's side is twice the larger dimension. A 100×50 element gives side 200,
            // left and right padding 50, and top and bottom padding 75, for a 200×200 area.
            double squareSide = Math.Max(ele.Bounds.Width, ele.Bounds.Height) * ScalePadding;
            double paddingLeft = (squareSide - ele.Bounds.Width) / 2;
            double paddingTop = (squareSide - ele.Bounds.Height) / 2;

            // Padding is skipped if TransitionEffect was replaced by another type.
            transitionEffect.SetPadding(new EffectPadding { PaddingLeft = paddingLeft, PaddingRight = paddingLeft, PaddingTop = paddingTop, PaddingBottom = paddingTop });
        }

        base.InitializeStoryboard();
    }

    private void Initialize()
    {
        TransitionEffect = new FireWorksTransitionEffect();
    }
}
