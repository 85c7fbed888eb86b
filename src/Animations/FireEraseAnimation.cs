/*
 * Plays the fire effect while wiping the owner in or out with an opacity mask: a bottom-to-top
 * gradient holding one opaque and one transparent stop, installed on Begin and removed on Stop or
 * the next Begin. During the put-out phase, the last FireHeight timer ticks, both stops move up by
 * 1/FireHeight per tick, so the mask edge sweeps from the bottom to the top. The order of the two
 * stops decides the side that shows: opaque below the edge reveals the owner, transparent below it
 * erases.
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
    /// 火焰橡皮擦动画
    /// </summary>
    public class FireEraseAnimation : AttachedAnimation
    {
        /// <summary>
        /// Fraction of the height the mask edge moves per tick; FireHeight ticks of the put-out
        /// phase cover the full height.
        /// </summary>
        private double _eraseStep;
        private AnimationEffect _effect;
        private bool _toPutOut;
        private TimeSpan _putOutTime;
        private readonly BitmapPalette _palette;
        private FireGenerator _fireGenerator;
        /// <summary>
        /// Owner's mask from before this animation replaced it; restored on Stop and on a repeated
        /// Begin.
        /// </summary>
        private Brush _oldOpacityMask;
        private LinearGradientBrush _newOpacityMask;
        private GradientStop _visibleStop;
        private GradientStop _transparentStop;

        public AnimationEffect Effect
        {
            get { return _effect; }
            set
            {
                if (_effect != value)
                {
                    _effect = value;
                    OnPropertyChanged(nameof(Effect));
                }
            }
        }

        internal FireEraseAnimation()
        {
            _palette = FireGenerator.SetupFirePalette();
            PropertyChanged += (sender, e) => DistributeTime();
            DistributeTime();

            InitializeOpacityMask();
        }

        public FireEraseAnimation(FrameworkElement owner) : base(owner)
        {
            _palette = FireGenerator.SetupFirePalette();
            PropertyChanged += (sender, e) => DistributeTime();
            DistributeTime();

            InitializeOpacityMask();
        }

        protected override void OnTimerTick(object sender, EventArgs e)
        {
            // On the first put-out tick both stops jump to one step below the bottom, so the step
            // added just below puts the edge exactly at 0.
            if (ElapsedTime > Duration - _putOutTime && !_toPutOut)
            {
                _toPutOut = true;

                _visibleStop.Offset = -_eraseStep;
                _transparentStop.Offset = -_eraseStep;
                if (Effect == AnimationEffect.Vanishing)
                {
                    // Placing the opaque stop just above the transparent one flips the order,
                    // making the part below the edge transparent; e.g. at offsets 0.5 and 0.5001
                    // the lower half is erased.
                    _visibleStop.Offset += 0.0001;
                }
            }

            if (_toPutOut)
            {
                _visibleStop.Offset += _eraseStep;
                _transparentStop.Offset += _eraseStep;
            }

            base.OnTimerTick(sender, e);
        }

        protected override void OnRendering(DrawingContext drawingContext, Size size)
        {
            _fireGenerator.UpdateFire(_toPutOut);
            var bitmapSource = BitmapSource.Create(_fireGenerator.Width, _fireGenerator.Height, FireGenerator.Dpi,
                FireGenerator.Dpi,
                PixelFormats.Indexed8, _palette, _fireGenerator.FireData, _fireGenerator.Width);
            drawingContext.DrawImage(bitmapSource, new Rect(0, 0, size.Width, size.Height));
        }

        public override void Begin()
        {
            // _fireGenerator is null only before the first Begin; later Begins put the saved mask
            // back first so ApplyOpacityMask records the original rather than this animation's own
            // mask.
            if (_fireGenerator != null)
            {
                _toPutOut = false;
                Owner.OpacityMask = _oldOpacityMask;
            }

            ApplyOpacityMask();
            _fireGenerator = new FireGenerator(FireGenerator.FireWidth, FireGenerator.FireHeight);
            // Advances the fire FireHeight times before the run starts, so the first rendered
            // frame shows a fire already updated that often.
            for (var i = 0; i < FireGenerator.FireHeight; i++)
            {
                _fireGenerator.UpdateFire(false);
            }
            base.Begin();
        }

        public override void Stop()
        {
            _toPutOut = false;
            Owner.OpacityMask = _oldOpacityMask;
            base.Stop();
        }

        /// <summary>
        /// Ticks are 2.5 times the FireAnimation interval: e.g. Duration 3 s gives 25 ms ticks and
        /// a put-out phase of FireHeight × 25 ms.
        /// </summary>
        private void DistributeTime()
        {
            _eraseStep = 1.0 / FireGenerator.FireHeight;
            TimerInterval = TimeSpan.FromMilliseconds(Duration.TotalMilliseconds / 300 * 2.5);
            _putOutTime = TimeSpan.FromMilliseconds(TimerInterval.TotalMilliseconds * FireGenerator.FireHeight);
        }

        /// <summary>
        /// StartPoint at the bottom and EndPoint at the top make offset 0 the bottom edge and 1 the
        /// top edge.
        /// </summary>
        private void InitializeOpacityMask()
        {
            _visibleStop = new GradientStop(Colors.White, 0);
            _transparentStop = new GradientStop(Colors.Transparent, 0);
            _newOpacityMask = new LinearGradientBrush()
            {
                StartPoint = new Point(0, 1),
                EndPoint = new Point(0, 0),
            };
            _newOpacityMask.GradientStops.Add(_visibleStop);
            _newOpacityMask.GradientStops.Add(_transparentStop);
        }

        /// <summary>
        /// Appear puts both stops at the bottom so everything above is transparent and the owner
        /// starts hidden; other effects put them at the top so it starts fully visible.
        /// </summary>
        private void ApplyOpacityMask()
        {
            if (Effect == AnimationEffect.Appear)
            {
                _visibleStop.Offset = 0;
                _transparentStop.Offset = 0;
            }
            else
            {
                _visibleStop.Offset = 1;
                _transparentStop.Offset = 1;
            }

            _oldOpacityMask = Owner.OpacityMask;
            Owner.OpacityMask = _newOpacityMask;
        }
    }
}
