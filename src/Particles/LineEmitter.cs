/*
 * Spawns particles along a horizontal segment that starts at Position.
 */
using System;
using System.Windows;

namespace Sytazo.Paint.Animation.Effects.Particles
{
    /// <summary>
    /// 直线发射器
    /// </summary>
    public class LineEmitter : Emitter
    {
        private readonly int _length;
        private readonly Random _random = new Random();

        public LineEmitter(int length)
        {
            _length = length;
        }

        protected override void ActivateParticle(Particle particle)
        {
            base.ActivateParticle(particle);
            // X is uniform in [Position.X, Position.X + length); for length 100 and a draw of
            // 0.25, it is Position.X + 25.
            particle.Position = new Point()
            {
                X = Position.X+_random.NextDouble()*_length,
                Y=Position.Y
            };
        }
    }
}
