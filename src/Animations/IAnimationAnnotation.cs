namespace Sytazo.Paint.Animation.Effects.Animations
{
    /// <summary>
    /// 动画动作预览
    /// </summary>
    public interface IAnimationAnnotation
    {
        /// <summary>
        /// 是否支持预览
        /// </summary>
        bool IsSupportPreview { get; }
    }
}
