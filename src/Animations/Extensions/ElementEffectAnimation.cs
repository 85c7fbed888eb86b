/*
 * Base for shader animations on an Element: InitializeStoryboard points EffectElement at the
 * element's children visual before calling the base, so the effect applies to that visual.
 */
using Sytazo.Paint.Framework;

namespace Sytazo.Paint.Animation.Effects.Animations.Extensions;

/// <summary>
/// 具有自定义着色器特效的可视动画对象
/// </summary>
public abstract class ElementEffectAnimation : EffectAnimation
{
    protected ElementEffectAnimation(UIElement owner) : base(owner)
    {
    }

    public ElementEffectAnimation()
    {
    }

    protected override void InitializeStoryboard()
    {
        if (Owner is not Element ele)
        {
            // Any owner that is not an Element is rejected with ArgumentException.
            throw new ArgumentException("Owner isn't element!");
        }

        EffectElement = ele.GetChildrenVisual();

        base.InitializeStoryboard();
    }
}
