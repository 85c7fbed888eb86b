/*
 * On each emitter update, wakes dischargeCount × time expired particles.
 */
namespace Sytazo.Paint.Animation.Effects.Particles
{
    /// <summary>
    /// 用于唤醒粒子的修改器
    /// </summary>
    public class EmitterWakeUpModifier : Modifier
    {
        public EmitterWakeUpModifier(int dischargeCount)
        {
            _dischargeCount = dischargeCount;
        }

        public override void UpdateEmitter(Emitter emitter, double time)
        {
            // The product is truncated: 50 with time 0.45 gives 22.
            emitter.WakeUpParticles((int) (_dischargeCount * time));
        }

        private readonly int _dischargeCount;
    }
}
