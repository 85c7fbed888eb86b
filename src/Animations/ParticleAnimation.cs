/*
 * Base for attached animations drawn from a ParticleEngine: each instance owns one engine, and
 * every Begin lets the subclass rebuild the engine before the base run starts.
 */
using System.Windows;
using Sytazo.Paint.Animation.Effects.Particles;

namespace Sytazo.Paint.Animation.Effects.Animations
{
    /// <summary>
    /// 粒子动画基类
    /// </summary>
    public abstract class ParticleAnimation : AttachedAnimation
    {
        protected abstract void InitializeParticleEngine();


        protected ParticleEngine ParticleEngine { get; }

        internal ParticleAnimation()
        {
            ParticleEngine = new ParticleEngine();
        }

        protected ParticleAnimation(FrameworkElement owner) : base(owner)
        {
            ParticleEngine = new ParticleEngine();
        }

        public override void Begin()
        {
            InitializeParticleEngine();
            base.Begin();
        }
    }
}
