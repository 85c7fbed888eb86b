using System;
using System.Collections.Generic;
using Sytazo.Paint.Framework.Animations;

namespace Sytazo.Paint.Animation.Effects.Animations
{
    /// <summary>
    /// 表示一个进行中的动画。
    /// </summary>
    public class ProgressingEventArgs : EventArgs
    {
        /// <summary>
        /// 获取或设置正在播放的动画集合。
        /// </summary>
        // ReSharper disable once UnusedMember.Global, Justification
        public IEnumerable<IAnimation> PlayingAnimations { get; private set; }

        /// <summary>
        /// 构造 <see cref="ProgressingEventArgs"/>。
        /// </summary>
        /// <param name="animations">正在播放的动画集合。</param>
        public ProgressingEventArgs(IEnumerable<IAnimation> animations)
        {
            // The sequence is stored as given. A lazy query is evaluated each time it is read.
            this.PlayingAnimations = animations;
        }
    }
}
