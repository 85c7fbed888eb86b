/*
 * Frame-by-frame animation drawn on an adorner over Owner. Begin places a new AnimationAdorner in
 * the owner's adorner layer and starts a DispatcherTimer. Each tick invalidates the adorner, whose
 * render pass calls the subclass's OnRendering with the adorner size, and adds one TimerInterval
 * to ElapsedTime. Once ElapsedTime passes Duration, Stop halts the timer, removes the adorner and
 * raises Completed. Audio plays with Begin unless BeginWithoutAudio is used.
 */
using System;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Threading;

namespace Sytazo.Paint.Animation.Effects.Animations
{
    /// <summary>
    /// 附加动画
    /// </summary>
    public abstract class AttachedAnimation : Animation
    {
        private AnimationAdorner _adorner;
        private AdornerLayer _adornerLayer;

        private readonly DispatcherTimer _timer;

        private const double DefaultFrameRate = 25.0;

        private bool _isAnimating;

        private bool _isWithoutAudio;

        protected abstract void OnRendering(DrawingContext drawingContext, System.Windows.Size size);

        /// <summary>
        /// 获取或设置两个工具启动之间的间隔，全局帧率
        /// </summary>
        protected TimeSpan TimerInterval
        {
            get => _timer.Interval;
            set
            {
                if (value == _timer.Interval)
                    return;

                if (value.TotalMilliseconds < 0)
                {
                    // Negative intervals fall back to the default rate: 1 / 25 × 1000 gives 40 ms.
                    value = TimeSpan.FromMilliseconds(1 / DefaultFrameRate * 1000);
                }

                _timer.Interval = value;
                OnPropertyChanged(nameof(TimerInterval));
            }
        }

        protected TimeSpan ElapsedTime { get; set; }

        /// <summary>
        /// 构造函数
        /// </summary>
        protected AttachedAnimation()
        {
            _timer = new DispatcherTimer {Interval = TimeSpan.FromMilliseconds(1 / DefaultFrameRate * 1000)};
            _timer.Tick += OnTimerTick;
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="owner">组件</param>
        protected AttachedAnimation(FrameworkElement owner) : base(owner)
        {
            _timer = new DispatcherTimer {Interval = TimeSpan.FromMilliseconds(1 / DefaultFrameRate * 1000)};
            _timer.Tick += OnTimerTick;
        }

        private void Adorner_OnRendering(DrawingContext drawingContext)
        {
            OnRendering(drawingContext, _adorner.GetElementDesiredSize());
        }

        private void FreeResources()
        {
            // Resets the frame clock and removes any adorner, so Begin can restart without
            // stacking adorners.
            ElapsedTime = TimeSpan.FromMilliseconds(0);

            //清空
            if (_adorner != null)
            {
                _adornerLayer.Remove(_adorner);
                _adorner = null;
                _adornerLayer = null;
            }
        }

        /// <summary>
        /// 每个计时器刻度上叫用的方法
        /// </summary>
        protected virtual void OnTimerTick(object sender, EventArgs e)
        {
            _adorner.InvalidateVisual();
            // Time advances by the nominal interval, not by measured time. With Duration 500 ms at
            // 40 ms, the 13th tick reaches 520 ms and stops.
            ElapsedTime += TimerInterval;
            if (ElapsedTime > Duration)
                Stop();
        }

        public override void Begin()
        {
            // Plays audio unless the call comes from BeginWithoutAudio, which sets the flag around
            // this call.
            Begin(!_isWithoutAudio);
        }
        
        private void Begin(bool isNeedAudio)
        {
            FreeResources();
            // Owner must be a FrameworkElement, since the cast throws otherwise, and it must sit
            // under an adorner layer.
            _adorner = AnimationAdorner.Create((FrameworkElement) Owner);
            _adorner.OnRendering += Adorner_OnRendering;
            _adornerLayer = AdornerLayer.GetAdornerLayer(Owner);
            _adornerLayer.Add(_adorner);
            _timer.Start();
            _isAnimating = true;

            //播放音频
            if (isNeedAudio)
                PlayAudio();
        }

        /// <summary>
        /// 停止动画
        /// </summary>
        public override void Stop()
        {
            StopAudio();
            // Audio stops on every call, but the rest runs only while animating, so Completed is
            // raised once per run.
            if (!_isAnimating)
                return;

            _timer.Stop();
            FreeResources();
            OnCompleted();
        }

        public override void BeginWithoutAudio()
        {
            // Runs the subclass's Begin setup too; only PlayAudio is left out.
            _isWithoutAudio = true;
            try
            {
                Begin();
            }
            finally
            {
                // Cleared in finally, so later Begin calls play audio again even if Begin threw.
                _isWithoutAudio = false;
            }
        }

        protected override void OnCompleted()
        {
            base.OnCompleted();
            // The flag is cleared only after the Completed handlers have run.
            _isAnimating = false;
        }
    }
}
