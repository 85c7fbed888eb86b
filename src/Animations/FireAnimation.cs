/*
 * Renders an animated fire as an 8-bit indexed bitmap from FireGenerator, redrawn on each render
 * and stretched to the render size. Duration is split into 300 timer steps, and the last
 * FireHeight steps form the put-out phase, in which UpdateFire receives true.
 */
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Sytazo.Paint.Animation.Storage;
using Sytazo.Paint.Framework.Animations;

namespace Sytazo.Paint.Animation.Effects.Animations
{
    /// <summary>
    /// 火焰动画
    /// </summary>
    public class FireAnimation : AttachedAnimation
    {
        /// <summary>
        /// Becomes true once the put-out phase starts and stays so until Stop.
        /// </summary>
        private bool _toPutOut;
        private TimeSpan _putOutTime;
        private readonly BitmapPalette _palette;
        private FireGenerator _fireGenerator;

        /// <summary>
        /// 灭火时长
        /// </summary>
        public TimeSpan PutOutTime
        {
            get { return _putOutTime; }
            private set
            {
                if (_putOutTime != value)
                {
                    _putOutTime = value;
                    OnPropertyChanged(nameof(PutOutTime));
                }
            }
        }

        internal FireAnimation()
        {
            _palette = FireGenerator.SetupFirePalette();
            DistributeTime();
            PropertyChanged += (sender, e) => DistributeTime();
        }

        public FireAnimation(FrameworkElement owner) : base(owner)
        {
            _palette = FireGenerator.SetupFirePalette();
            DistributeTime();
            PropertyChanged += (sender, e) => DistributeTime();
        }

        protected override void OnTimerTick(object sender, EventArgs e)
        {
            // E.g. Duration 3 s gives a 10 ms interval, so the put-out phase starts FireHeight ×
            // 10 ms before the end.
            if (ElapsedTime > Duration - PutOutTime && !_toPutOut)
            {
                _toPutOut = true;
            }
            base.OnTimerTick(sender, e);
        }

        protected override void OnRendering(DrawingContext drawingContext, Size size)
        {
            _fireGenerator.UpdateFire(_toPutOut);
            // Indexed8 uses one byte per pixel, so the stride equals the width.
            var bitmapSource = BitmapSource.Create(_fireGenerator.Width, _fireGenerator.Height, FireGenerator.Dpi,
                FireGenerator.Dpi,
                PixelFormats.Indexed8, _palette, _fireGenerator.FireData, _fireGenerator.Width);
            drawingContext.DrawImage(bitmapSource, new Rect(0, 0, size.Width, size.Height));
        }

        public override void Begin()
        {
            // A new generator per Begin starts each run from a fresh fire; OnRendering uses it.
            _fireGenerator = new FireGenerator(FireGenerator.FireWidth, FireGenerator.FireHeight);
            base.Begin();
        }

        public override void Stop()
        {
            _toPutOut = false;
            base.Stop();
        }

        /// <summary>
        /// Runs in the constructor and on every property change, so a new Duration resets both the
        /// tick interval and the put-out length.
        /// </summary>
        private void DistributeTime()
        {
            TimerInterval = TimeSpan.FromMilliseconds(Duration.TotalMilliseconds / 300);
            PutOutTime = TimeSpan.FromMilliseconds(TimerInterval.TotalMilliseconds * FireGenerator.FireHeight);
        }
    }
}
