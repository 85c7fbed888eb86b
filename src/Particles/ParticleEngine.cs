/*
 * Groups emitters and forwards Initialize and Update to each one in list order, passing the same
 * time value to every emitter. Call Initialize first so the emitters have particles.
 */
using System.Collections.Generic;

namespace Sytazo.Paint.Animation.Effects.Particles
{
    public class ParticleEngine
    {
        public List<Emitter> Emitters { get; set; }=new List<Emitter>();

        /// <summary>
        /// 初始化
        /// </summary>
        public void Initialize()
        {
            foreach (var emitter in Emitters)
            {
                emitter.Initialize();
            }
        }

        /// <summary>
        /// 更新
        /// </summary>
        public void Update(double time)
        {
            foreach (var emitter in Emitters)
            {
                emitter.Update(time);
            }
        }
    }
}
