/*
 * Nudges live particles sideways: each update adds cos(2π·Age·width) to the X velocity, so width
 * sets the swings per lifetime. Age 0 adds +1, and Age 0.5 with width 1 adds −1.
 */
using System;
using System.Windows;

namespace Sytazo.Paint.Animation.Effects.Particles
{
    /// <summary>
    /// 粒子波 X 向正方向浮动
    /// </summary>
    public class SineForceModifier : Modifier
    {
        public SineForceModifier(double width)
        {
            _width = width;
        }

        /// <summary>
        /// 更新粒子
        /// </summary>
        public override void UpdateParticle(Particle particle, double time)
        {
            particle.Velocity += new Vector(Math.Cos(2*Math.PI*particle.Age*_width),0);
        }

        private readonly double _width;
    }
}
