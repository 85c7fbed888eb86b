namespace Sytazo.Paint.Animation.Effects.Particles
{
    /// <summary>
    /// 粒子修改器
    /// </summary>
    public abstract class Modifier
    {
        /// <summary>
        /// 在发射器更新时更新发射器
        /// </summary>
        public virtual void UpdateEmitter(Emitter emitter, double time)
        {
        }

        /// <summary>
        /// 在发射器更新时更新发射器粒子
        /// </summary>
        /// <param name="particle">粒子</param>
        /// <param name="time">时间</param>
        public virtual void UpdateParticle(Particle particle, double time)
        {
        }
    }
}
