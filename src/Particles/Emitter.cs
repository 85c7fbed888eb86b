/*
 * Base particle source. It holds template settings (size, velocity, lifespan and color, each with
 * a tolerance) and a pool split into ActiveParticles and ExpiredParticles. Initialize fills the
 * active queue with MaxParticleCount particles, so MaxParticleCount must be set first. Each Update
 * lets every modifier adjust the emitter, advances each active particle and applies modifiers to
 * those still alive, then moves expired particles off the front of the active queue only. A
 * particle that expires behind a live one therefore stays there, flagged Expired. WakeUpParticles
 * recycles expired particles, and subclasses override ActivateParticle to set the spawn position.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;

namespace Sytazo.Paint.Animation.Effects.Particles
{
    /// <summary>
    /// 粒子发射器
    /// </summary>
    public abstract class Emitter
    {
        private readonly System.Random _random = new System.Random();

        protected Emitter()
        {
            Modifiers = new List<Modifier>();
            Size = new Size(5, 5);
            SizeTolerance = new Size(0, 0);
            LifeSpan = 0;
            LifeSpanTolerance = 0;
            Velocity = new Vector();
            VelocityTolerance = new Vector();
            Position = new Point();
            ColorBrush = Brushes.Black;
            MaxParticleCount = 0;
            ActiveParticles = new Queue<Particle>();
            ExpiredParticles = new Queue<Particle>();
        }

        /// <summary>
        /// 粒子修改器
        /// </summary>
        public List<Modifier> Modifiers { get; }

        /// <summary>
        /// 最大粒子数
        /// </summary>
        public int MaxParticleCount { get; set; }

        /// <summary>
        /// 活动中的粒子
        /// </summary>
        public Queue<Particle> ActiveParticles { get; internal set; }

        /// <summary>
        /// 已经消亡的粒子的集合
        /// </summary>
        public Queue<Particle> ExpiredParticles { get; internal set; }

        /// <summary>
        /// 粒子大小
        /// </summary>
        public Size Size { get; set; }

        /// <summary>
        /// 大小偏差
        /// </summary>
        public Size SizeTolerance { get; set; }

        /// <summary>
        /// 粒子速度
        /// </summary>
        public Vector Velocity { get; set; }

        /// <summary>
        /// 速度偏差
        /// </summary>
        public Vector VelocityTolerance { get; set; }

        /// <summary>
        /// 粒子位置
        /// </summary>
        public Point Position { get; set; }

        /// <summary>
        /// 颜色
        /// </summary>
        public SolidColorBrush ColorBrush { get; set; }

        /// <summary>
        /// 生命周期
        /// </summary>
        public double LifeSpan { get; set; }

        /// <summary>
        /// 生命周期偏差
        /// </summary>
        public double LifeSpanTolerance { get; set; }

        /// <summary>
        /// 获取所有过程中的粒子
        /// </summary>
        public IEnumerable<Particle> AllParticles
        {
            get
            {
                // Lazily yields active particles, then expired ones; changing either queue while
                // enumerating makes the queue enumerator throw.
                foreach (var particle in ActiveParticles) yield return particle;
                foreach (var particle in ExpiredParticles) yield return particle;
            }
        }

        /// <summary>
        /// 创建粒子并激活
        /// </summary>
        protected Particle ProduceParticle()
        {
            var particle = new Particle();
            ActivateParticle(particle);
            return particle;
        }

        protected virtual void ActivateParticle(Particle particle)
        {
            // Truncated to whole milliseconds; for example, a drawn 1423.8 becomes 1423.
            particle.LifeSpan = (int) Randomize(LifeSpan, LifeSpanTolerance);
            particle.Size = Randomize(Size, SizeTolerance);
            particle.Velocity = Randomize(Velocity, VelocityTolerance);
            // The emitter's brush instance is shared until a modifier or the Opacity setter
            // assigns a new one.
            particle.ColorBrush = ColorBrush;
        }

        /// <summary>
        /// 初始化最大产生粒子数的粒子
        /// </summary>
        internal void Initialize()
        {
            // Replaces both queues and drops any earlier particles; every new particle starts
            // active. A MaxParticleCount of 0 leaves the emitter empty.
            ActiveParticles = new Queue<Particle>(MaxParticleCount);
            ExpiredParticles = new Queue<Particle>(MaxParticleCount);
            for (var i = 0; i < MaxParticleCount; i++) ActiveParticles.Enqueue(ProduceParticle());
        }

        /// <summary>
        /// 更新发射器和所有粒子
        /// </summary>
        /// <param name="time"></param>
        internal void Update(double time)
        {
            //修改者更新发射器
            foreach (var modifier in Modifiers) modifier.UpdateEmitter(this, time);

            //修改者更新粒子
            foreach (var particle in ActiveParticles)
            {
                // Moves a live particle by its velocity or marks it expired; modifiers then run
                // only on particles that are still alive.
                particle.Update();
                if (!particle.Expired) foreach (var modifier in Modifiers) modifier.UpdateParticle(particle, time);
            }

            //检查过期的器粒子
            while (ActiveParticles.Count > 0 && ActiveParticles.Peek().Expired)
                ExpiredParticles.Enqueue(ActiveParticles.Dequeue());
        }

        /// <summary>
        /// 唤醒粒子
        /// </summary>
        /// <param name="dischargeCount"></param>
        internal void WakeUpParticles(int dischargeCount)
        {
            // Wakes at most as many particles as are expired; a zero or negative count wakes none.
            var count = System.Math.Min(ExpiredParticles.Count, dischargeCount);
            for (var i = 0; i < count; i++)
            {
                // Particles are woken in the order they expired and re-randomised by
                // ActivateParticle before joining the active queue.
                var particle = ExpiredParticles.Peek();
                particle.Expired = false;
                ActivateParticle(particle);
                ActiveParticles.Enqueue(ExpiredParticles.Dequeue());
            }
        }

        #region 随机函数

        protected Color Randomize(Color startColor, Color endColor)
        {
            // Picks a random color on the straight line between the two colors.
            var span = endColor - startColor;
            return startColor + span * (float) _random.NextDouble();
        }

        protected Size Randomize(Size value, Size tolerance)
        {
            // Width and height are drawn independently with the double overload.
            return new Size
            {
                Width = Randomize(value.Width, tolerance.Width),
                Height = Randomize(value.Height, tolerance.Height)
            };
        }

        protected Vector Randomize(Vector value, Vector tolerance)
        {
            return new Vector
            {
                X = Randomize(value.X, tolerance.X),
                Y = Randomize(value.Y, tolerance.Y)
            };
        }

        protected double Randomize(double value, double tolerance)
        {
            // Uniform over [value - tolerance/2, value + tolerance/2). For example, value 10 with
            // tolerance 4 gives 8 up to 12. The span always equals tolerance.
            var min = value - tolerance * 0.5;
            var span = value + tolerance * 0.5 - min;
            return min + span * _random.NextDouble();
        }

        #endregion 随机函数
    }
}
