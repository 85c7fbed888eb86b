/*
 * Plays a slide's animations one after another without user steps, then exits after the last one
 * finishes. AutoPlay resets the exit flag, prepares playback and starts the first animation. Each
 * completion callback starts the next animation, and when none is left the player exits after
 * MillisecondsToExit. _toExit makes the exit happen once: after it is set, InnerExitPlaying
 * returns at once and completions stop starting further animations.
 */
using System;
using Sytazo.Paint.Framework;
using Sytazo.Paint.Framework.Animations;

namespace Sytazo.Paint.Animation.Effects.Animations
{
    // 自动播放的动画播放器  必须要等动画播放结束后才触发结束
    public class SlideAnimationAutoPlayer : SlideAnimationPlayer
    {
        private bool _toExit;
        private int _millisecondsToWait;

        /// <summary>
        /// 获取或设置要退出时所等待的毫秒数。.
        /// </summary>
        /// <value>等待时间</value>
        /// <exception cref="ArgumentOutOfRangeException">值不允许小于 0。</exception>//参数值小于指定有效值领域
        public int MillisecondsToExit
        {
            get { return _millisecondsToWait; }
            set
            {
                // Zero is allowed and means exiting with no delay.
                if (value < 0) //间隔时间大于0
                {
                    throw new ArgumentOutOfRangeException(nameof(MillisecondsToExit));
                }

                _millisecondsToWait = value;
            }
        }

        /// <summary>
        /// 构造 <see cref="SlideAnimationAutoPlayer"/>.
        /// </summary>
        /// <param name="slide">页面.</param>
        public SlideAnimationAutoPlayer(Slide slide) : base(slide)
        {
            this.IsPlayingUnselect = false;//正在播放动画的选择
        }

        /// <summary>
        /// 自动播放.
        /// </summary>
        /// <remarks>一直从第一个动画播放到最后一个动画。</remarks>
        public void AutoPlay()
        {
            //开始播放 马上的
            this._toExit = false;//可以播放

            // Preparation comes before the first PlayNext.
            this.PreparePlaying();
            this.PlayNext();//播放第一个possion
        }

        /// <summary>
        /// 退出播放。
        /// </summary>
        public override void ExitPlaying()
        {
            this.InnerExitPlaying();
        }

        //回调即可
        protected override bool OnAnimationCompleted(IAnimation animation)
        {
            // animation 会等所有的执行完毕后才执行退出播放
            if (base.OnAnimationCompleted(animation))
            {
                // PlayNext returning true means another animation has started, so playback
                // continues; once exiting, completions are left to the base class.
                if (this._toExit || this.PlayNext())//  当前是否播放完毕 没有 下一个动画
                {
                    return false;//不自己处理
                }

                // Nothing is left to play, so the single exit is scheduled after the configured
                // wait.
                this.InnerExitPlaying(this.MillisecondsToExit);//但在退出播放之前，会等待指定的时间，然后退出播放
                return true;//处理动画完成
            }

            if (!this._toExit)//compalete状态不是退出中
            {
                return true;
            }

            this.InnerExitPlaying();
            return true;
        }

        /// <summary>
        /// _toExit is set before InternalExitPlaying is called, so a repeated call during a delayed
        /// exit does not start a second exit.
        /// </summary>
        private void InnerExitPlaying(int millisecondsToWait = 0)
        {
            if (this._toExit)
            {
                return;
            }
            this._toExit = true;
            this.InternalExitPlaying(millisecondsToWait);
        }
    }
}
