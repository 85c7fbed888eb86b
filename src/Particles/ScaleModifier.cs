/*
 * Multiplies each live particle's size by time on every update, so shrinking compounds: two
 * updates at 0.5 leave a quarter.
 */
using System.Windows;

namespace Sytazo.Paint.Animation.Effects.Particles
{
    /// <summary>
    /// 规模修改器
    /// </summary>
    public class ScaleModifier : Modifier
    {
        public override void UpdateParticle(Particle particle, double time)
        {
            particle.Size = new Size(particle.Size.Width * time, particle.Size.Height * time);
        }
    }
}
