/*
 * Draws a particle explosion: a ring emitter of small ellipses, rebuilt on each Begin through
 * ParticleAnimation, is advanced and drawn on every render around the centre of the render area.
 * Particle lifespans follow Duration, and opacity and colour modifiers (orange and red) are
 * attached to the emitter.
 */
using System.Windows;
using System.Windows.Media;
using Sytazo.Paint.Animation.Effects.Particles;
using Sytazo.Paint.Animation.Storage;
using Sytazo.Paint.Framework.Animations;

namespace Sytazo.Paint.Animation.Effects.Animations
{
    /// <summary>
    /// 爆炸动画
    /// </summary>
    public class ExplosionAnimation : ParticleAnimation
    {
        /// <summary>
        /// Working brush: colour and opacity are set per particle before a clone is drawn; it is
        /// also the emitter's starting ColorBrush.
        /// </summary>
        private readonly SolidColorBrush _brush = new SolidColorBrush(Colors.Red);

        internal ExplosionAnimation()
        {
        }

        public ExplosionAnimation(FrameworkElement owner) : base(owner)
        {
        }

        protected override void OnRendering(DrawingContext drawingContext, Size size)
        {
            // Advances the particles once per render call, before drawing them.
            ParticleEngine.Update(0);

            var center = new Point(size.Width / 2, size.Height / 2);

            foreach (var emitter in ParticleEngine.Emitters)
            {
                foreach (var p in emitter.ActiveParticles)
                {
                    _brush.Color = p.ColorBrush.Color;
                    _brush.Opacity = p.Opacity;
                    var position = p.Position;
                    // Particle positions are relative to the centre, so they are shifted by half
                    // the render size; e.g. in a 200×100 area, (0,0) is drawn at (100,50).
                    position.Offset(center.X, center.Y);
                    // A copy carries this particle's colour and opacity: the drawing keeps the brush
                    // it is given, so the shared brush itself would show the last particle's values.
                    drawingContext.DrawEllipse(_brush.Clone(), null, position, p.Size.Width, p.Size.Height);
                }
            }
        }

        /// <summary>
        /// Lifespan and its tolerance both equal Duration, tying particle life to the animation
        /// length. Emitters are cleared first so repeated Begins never stack rings.
        /// </summary>
        protected override void InitializeParticleEngine()
        {
            var ringEmitter = new CircleEmitter(50, CircleType.Ring)
            {
                MaxParticleCount = 500,
                LifeSpan = Duration.TotalMilliseconds,
                LifeSpanTolerance = Duration.TotalMilliseconds,
                Velocity = new Vector(-2, -2),
                VelocityTolerance = new Vector(10, -10),
                Size = new Size(3, 3),
                ColorBrush = _brush,
            };
            ringEmitter.Modifiers.Add(new OpacityModifier());
            ringEmitter.Modifiers.Add(new ColorModifier(new SolidColorBrush(Colors.Orange), new SolidColorBrush(Colors.Red)));
            ParticleEngine.Emitters.Clear();
            ParticleEngine.Emitters.Add(ringEmitter);
            ParticleEngine.Initialize();
        }
    }
}
