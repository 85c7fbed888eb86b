using System;
using Sytazo.Paint.Framework;

namespace Sytazo.Paint.Animation.Effects.Shaders.Transition
{
    /// <summary>
    /// 切页动画者接口
    /// </summary>
    public interface ISlideTransformer
    {
        /// <summary>
        /// 切页前模板
        /// </summary>
        Slide OldSlide { get; set; }

        /// <summary>
        /// 切页后模板
        /// </summary>
        Slide NewSlide { get; set; }

        /// <summary>
        /// 开始动画
        /// </summary>
        /// <param name="delay">延迟（毫秒）</param>
        /// <param name="duration">动画时长（毫秒）</param>
        /// <returns>False表示启动动画失败</returns>
        bool StartTransform(int delay, int duration);

        /// <summary>
        /// 结束动画
        /// </summary>
        void StopTransform();

        /// <summary>
        /// Marks the end of a transition started by StartTransform. A false return from
        /// StartTransform means no transition started.
        /// </summary>
        event EventHandler Completed;
    }
}
