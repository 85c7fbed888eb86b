/*
 * Spawns every particle at the emitter's current Position, so the spawn point follows modifiers
 * that move the emitter.
 */
using System.Windows;

namespace Sytazo.Paint.Animation.Effects.Particles
{
    /// <summary>
    /// 点发射器
    /// </summary>
    public class PointEmitter : Emitter
    {
        protected override void ActivateParticle(Particle particle)
        {
            base.ActivateParticle(particle);
            particle.Position = Position;
        }
    }
}
