/*
 * Adds the same vector to every live particle's velocity on each update, so velocity grows
 * linearly, like constant acceleration.
 */
using System.Windows;

namespace Sytazo.Paint.Animation.Effects.Particles
{
    public class ForceModifier : Modifier
    {
        public ForceModifier(Vector force)
        {
            _force = force;
        }

        public override void UpdateParticle(Particle particle, double time)
        {
            particle.Velocity += _force;
        }

        private readonly Vector _force;
    }
}
