/*
 * Base for animations built from WPF timelines: subclasses fill CustomStoryboard in
 * InitializeStoryboard, and it sits inside a private Storyboard that Begin starts. A run ends on
 * whichever comes first: the storyboard's Completed event, a DispatcherTimer set to the computed
 * total time, or Stop. The Completed handler and the timer go through OnCompleted only while
 * _isAnimating is true, and Stop returns early when it is false, so after the first ending the
 * others do nothing. Audio starts at once or through a one-shot timer after BeginTime. For
 * IsHideOwnerInBeginTime, a delay animation from DelayInManager is added to the storyboard once.
 */
using System;
using System.ComponentModel;
using System.Timers;
using System.Windows;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using Sytazo.Paint.Framework.Animations;
using Size = System.Windows.Size;
using Timer = System.Timers.Timer;

namespace Sytazo.Paint.Animation.Effects.Animations
{
    /// <summary>
    /// 直接作用于WPF中动画对象的动画
    /// </summary>
    public abstract class DirectAnimation : Animation
    {
        /// <summary>
        /// Set once the delay animation is in AnimationStoryboard and never cleared, so later
        /// Begins keep that animation and only its delay is updated through SetDelay.
        /// </summary>
        private bool _isDelayAnimationAdded;
        private bool _isAnimating;

        /// <summary>
        /// 动画故事板
        /// </summary>
        protected ParallelTimeline CustomStoryboard { get; private set; }

        /// <summary>
        /// 初始化动画故事板
        /// </summary>
        protected abstract void InitializeStoryboard();

        /// <summary>
        /// 总动画故事板
        /// </summary>
        private Storyboard AnimationStoryboard { get; set; }

        /// <summary>
        /// 延时时隐藏管理器
        /// </summary>
        private AnimationDelayInManager DelayInManager { get; } = new AnimationDelayInManager();

        /// <summary>
        /// 播放音频的定时器
        /// </summary>
        private readonly Timer _timer = new Timer();

        /// <summary>
        /// 结束动画的定时器（由于准确性不高，不用于动画播放结束的判断）
        /// </summary>
        private readonly DispatcherTimer _completedTimer = new DispatcherTimer();

        protected DirectAnimation()
        {
            Initialize();
        }

        protected DirectAnimation(UIElement owner) : base(owner)
        {
            Initialize();
        }

        public override void Begin()
        {
            this.Begin(true);
        }

        /// <summary>
        /// 开始动画，参数控制是否播放音频
        /// </summary>
        /// <param name="isNeedAudio">是否播放音频</param>
        public void Begin(bool isNeedAudio)
        {
            // Subclasses fill CustomStoryboard here on every Begin, before the storyboard starts.
            InitializeStoryboard();

            if (IsHideOwnerInBeginTime && !_isDelayAnimationAdded)
            {
                // 需要创建延时动画且还未创建过
                _isDelayAnimationAdded = true;
                AnimationStoryboard.Children.Add(DelayInManager.GetDelayInAnimation(Owner, BeginTime));
            }

            _isAnimating = true;
            AnimationStoryboard.Begin();
            // The completed timer starts together with the storyboard and forces the end if the
            // storyboard has not completed by then.
            StartCompletedTimer();
            SetTimer(isNeedAudio);
        }

        /// <summary>
        /// Audio is stopped even when idle; during a run the storyboard is stopped and the run
        /// completed directly here.
        /// </summary>
        public override void Stop()
        {
            StopAudio();
            if (!_isAnimating)
            {
                return;
            }

            AnimationStoryboard.Stop();
            OnCompleted();
        }

        public override void BeginWithoutAudio()
        {
            this.Begin(false);
        }

        /// <summary>
        /// The delay manager is told only when a delay animation was actually added; then both
        /// timers are cancelled and the running flag cleared.
        /// </summary>
        protected override void OnCompleted()
        {
            base.OnCompleted();

            if (IsHideOwnerInBeginTime && _isDelayAnimationAdded)
            {
                DelayInManager.OnCompleted();
            }

            _timer.Stop();
            _completedTimer.Stop();
            _isAnimating = false;
        }

        /// <summary>
        /// True from Begin until the run completes or is stopped. A Begin during a run finds the
        /// owner's state already replaced by that run, so subclasses keep what they recorded before.
        /// </summary>
        protected bool IsAnimating => _isAnimating;

        /// <summary>
        /// FillBehavior.Stop on both timelines drops the animated values once they end, so the
        /// owner goes back to its base values.
        /// </summary>
        private void Initialize()
        {
            AnimationStoryboard = new Storyboard() {FillBehavior = FillBehavior.Stop};
            AnimationStoryboard.Completed += (sender, e) =>
            {
                if (_isAnimating)
                {
                    OnCompleted();
                }
            };
            CustomStoryboard = new ParallelTimeline() {FillBehavior = FillBehavior.Stop};
            AnimationStoryboard.Children.Add(CustomStoryboard);
            PropertyChanged += DirectAnimation_PropertyChanged;
            // Called here and again on every property change, keeping CustomStoryboard's BeginTime
            // and repeat count in step with the animation's properties.
            ApplyBeginTime();
        }

        private void DirectAnimation_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            ApplyBeginTime();
        }

        /// <summary>
        /// The numeric RepeatBehavior becomes a WPF iteration-count RepeatBehavior, e.g. 1.5 plays
        /// the custom timeline one and a half times.
        /// </summary>
        private void ApplyBeginTime()
        {
            if (CustomStoryboard != null)
            {
                CustomStoryboard.BeginTime = BeginTime;
                CustomStoryboard.RepeatBehavior = new RepeatBehavior(RepeatBehavior);
            }
            if (IsHideOwnerInBeginTime)
            {
                DelayInManager?.SetDelay(BeginTime);
            }
        }

        /// <summary>
        /// With audio, a positive BeginTime schedules PlayAudio after that many milliseconds; zero
        /// or less plays it immediately, which also avoids a non-positive Timer interval.
        /// </summary>
        private void SetTimer(bool isNeedAudio)
        {
            _timer.Stop();
            if (isNeedAudio)
            {
                if (BeginTime.TotalMilliseconds > 0)
                {
                    _timer.Interval = BeginTime.TotalMilliseconds;
                    _timer.Elapsed -= PlayAudioTimerOnTick;
                    _timer.Elapsed += PlayAudioTimerOnTick;
                    _timer.Start();
                }
                else
                {
                    PlayAudio();
                }
            }
        }

        /// <summary>
        /// One-shot and raised on a thread-pool thread: detaches and stops before playing.
        /// </summary>
        private void PlayAudioTimerOnTick(object sender, EventArgs e)
        {
            _timer.Elapsed -= PlayAudioTimerOnTick;
            _timer.Stop();
            PlayAudio();
        }

        /// <summary>
        /// 动画结束强制停止动画播放(宽松一毫秒，以免由于误差导致某一属性没有抵达最终值）
        /// </summary>
        private void StartCompletedTimer()
        {
            // Restarting drops any countdown left from a previous Begin.
            _completedTimer.Stop();
            // For example, delay 0, begin 500 ms, duration 2 s and 3 repeats give 6.501 s, and
            // 1.5 repeats give 3.501 s.
            _completedTimer.Interval = this.DelayTime + this.BeginTime +
                                       new TimeSpan((long) (Duration.Ticks * RepeatBehavior)) +
                                       TimeSpan.FromMilliseconds(1);
            // Removing before adding keeps a single handler across repeated Begins.
            _completedTimer.Tick -= CompletedTimerOnTick;
            _completedTimer.Tick += CompletedTimerOnTick;
            _completedTimer.Start();
        }

        /// <summary>
        /// Ends a run the storyboard has not completed by the computed time; does nothing if the
        /// run already ended.
        /// </summary>
        private void CompletedTimerOnTick(object sender, EventArgs e)
        {
            if (_isAnimating)
            {
                AnimationStoryboard.Stop();
                OnCompleted();
            }
        }
    }
}
