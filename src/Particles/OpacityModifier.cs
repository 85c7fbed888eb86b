/*
 * Fades particles in and out: sin(π·Age) is 0 at birth, 1 at half life and 0 at expiry.
 */
using System;

namespace Sytazo.Paint.Animation.Effects.Particles
{
    /// <summary>
    /// 透明度修改器
    /// </summary>
    public class OpacityModifier : Modifier
    {
        public override void UpdateParticle(Particle particle, double time)
        {
            particle.Opacity = Math.Sin(Math.PI * particle.Age);
        }
    }
}
