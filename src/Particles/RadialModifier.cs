/*
 * Moves the emitter along a spiral out of the origin, making one full turn as time goes from 0 to
 * 1, with the radius growing with time.
 */
using System;
using System.Windows;

namespace Sytazo.Paint.Animation.Effects.Particles
{
    /// <summary>
    /// 粒子发射器环形
    /// </summary>
    public class RadialModifier : Modifier
    {
        public RadialModifier(Point origin, double radius)
        {
            _origin = origin;
            _radius = radius;
        }

        /// <summary>
        /// 更新发射器
        /// </summary>
        public override void UpdateEmitter(Emitter emitter, double time)
        {
            // Time 0.25 gives angle π/2 and distance radius/4, which puts the emitter at
            // (origin.X, origin.Y + radius/4).
            emitter.Position=new Point()
            {
                X = _origin.X + Math.Cos(2 * Math.PI * time) * _radius * time,
                Y=_origin.Y+ Math.Sin(2 * Math.PI * time) * _radius * time
            };
        }

        private readonly Point _origin;
        private readonly double _radius;
    }
}
