using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;

namespace Sytazo.Paint.Animation.Effects.Particles
{
    /// <summary>
    /// 粒子容器
    /// </summary>
    public abstract class ParticleContainer : Canvas
    {
        /// <summary>
        /// Starts at 0, so the first tick sees a large elapsed time, caps it to 1, and restarts the
        /// engine with the real start time.
        /// </summary>
        private int _startTicks;

        private readonly DispatcherTimer _timer;
        private ParticleEngine _particleEngine;

        /// <summary>
        /// 创建粒子引擎
        /// </summary>
        protected abstract ParticleEngine CreateParticleEngine();

        public int TotalTimeSpan { get; set; }

        protected ParticleContainer()
        {
            // 40 ms gives 25 ticks per second.
            _timer = new DispatcherTimer {Interval = TimeSpan.FromMilliseconds(40)};
            _timer.Tick += Timer_Tick;
            // The timer ticks only while the container is in the visual tree; a running timer
            // would keep it alive after removal.
            Unloaded += (sender, e) => _timer.Stop();
            Loaded += (sender, e) =>
            {
                if (_particleEngine != null)
                {
                    _timer.Start();
                }
            };
        }

        /// <summary>
        /// 时间更新方法
        /// </summary>
        private void Timer_Tick(object sender, EventArgs e)
        {
            var nowTicks = Environment.TickCount;
            // Seconds since the cycle started, capped at 1, so each engine lives for one second.
            // For example, 400 ms gives 0.4. The difference is read unsigned, so it stays right
            // once TickCount wraps to negative values.
            var elapsedSeconds = (uint) (nowTicks - _startTicks) / 1000.0;
            var time = Math.Min(1.0f, elapsedSeconds);
            if (time >= 1)
            {
                // When the cycle ends, a fresh engine replaces the current one and the timer
                // restarts.
                _timer.Stop();

                _startTicks = nowTicks;
                StartParticleEngine();
            }
            else
            {
                _particleEngine.Update(time);
                InvalidateVisual();
            }
        }       

        /// <summary>
        /// 系统渲染方法
        /// </summary>
        protected override void OnRender(DrawingContext drawingContext)
        {
            if (_particleEngine == null)
                return;
            foreach (var emitter in _particleEngine.Emitters)
            {
                // Only active particles are drawn. Size is passed as the radii, so the drawn
                // ellipse is twice Size across.
                foreach (var particle in emitter.ActiveParticles)
                    drawingContext.DrawEllipse(particle.ColorBrush, null,
                        new Point(particle.Position.X, particle.Position.Y), particle.Size.Width,
                        particle.Size.Height);
            }
        }

        /// <summary>
        /// 开始粒子引擎
        /// </summary>
        public void StartParticleEngine()
        {
            _particleEngine = CreateParticleEngine();
            _timer.Start();
        }
    }
}
