/*
 * Spawns each particle at a random angle around Position. Particles start on the circle of the
 * given radius, anywhere from the centre out to that radius for RadialSpread, or on the circle
 * with velocity turned toward the centre for CentralInward.
 */
using System;
using System.Windows;

namespace Sytazo.Paint.Animation.Effects.Particles
{
    /// <summary>
    /// 环形发射器
    /// </summary>
    public class CircleEmitter : Emitter
    {
        private readonly double _radius;
        private readonly CircleType _type;
        private readonly Random _random = new Random();

        public CircleEmitter(double radius, CircleType type)
        {
            _radius = radius;
            _type = type;
        }

        /// <summary>
        /// 粒子活动方法
        /// </summary>
        protected override void ActivateParticle(Particle particle)
        {
            base.ActivateParticle(particle);
            var angle = _random.NextDouble() * Math.PI * 2;
            // Types not handled below keep the full radius, so their particles start on the circle
            // itself.
            var distance = _radius;
            switch (_type)
            {
                case CircleType.RadialSpread:
                    distance = _random.NextDouble() * _radius;
                    break;
                case CircleType.CentralInward:
                    // Unit vector from the spawn point toward the centre. Each velocity component's
                    // size is multiplied by it, so (2, 2) or (-2, 2) at angle 0 becomes (-2, 0).
                    var inwardX = -Math.Cos(angle) * distance;
                    var inwardY = -Math.Sin(angle) * distance;
                    var vector = new Vector(inwardX, inwardY);
                    vector.Normalize();
                    particle.Velocity = new Vector(vector.X * Math.Abs(particle.Velocity.X),
                        vector.Y * Math.Abs(particle.Velocity.Y));
                    break;
            }

            // Example: an angle of π/2 and a distance of 10 put the particle at (Position.X,
            // Position.Y + 10).
            particle.Position =
                new Point(Position.X + Math.Cos(angle) * distance, Position.Y + Math.Sin(angle) * distance);
        }
    }
}
