/*
 * State of one particle. Update turns the milliseconds since creation into Age, a fraction of
 * LifeSpan, and marks the particle Expired once Age reaches 1. Otherwise it moves the particle by
 * one Velocity step per call, not scaled by elapsed time. Opacity is clamped to 0..1 and applied
 * by replacing ColorBrush with a new brush, so a brush shared with the emitter is not changed.
 */
using System;
using System.Windows;
using System.Windows.Media;

namespace Sytazo.Paint.Animation.Effects.Particles
{
    /// <summary>
    /// 粒子
    /// </summary>
    public class Particle
    {
        private double _opacity;

        public Particle()
        {
            // ColorBrush is still null here, so only the stored value is set.
            Opacity = 1;
            CreationTime = Environment.TickCount;
        }

        public int Id { get; set; }

        /// <summary>
        /// 粒子位置
        /// </summary>
        public Point Position { get; set; }

        /// <summary>
        /// 粒子速度
        /// </summary>
        public Vector Velocity { get; set; }

        /// <summary>
        /// 粒子大小
        /// </summary>
        public Size Size { get; set; }

        public SolidColorBrush ColorBrush { get; set; }

        public double Opacity
        {
            get => _opacity;
            set
            {
                if (value > 1) value = 1;
                if (value < 0) value = 0;

                if (ColorBrush != null)
                {
                    var brush = new SolidColorBrush(ColorBrush.Color);
                    brush.Opacity = value;
                    ColorBrush = brush;
                }

                _opacity = value;
            }
        }

        /// <summary>
        /// 创建时间
        /// </summary>
        public int CreationTime { get; private set; }

        /// <summary>
        /// 生命周期
        /// </summary>
        public int LifeSpan { get; set; }

        /// <summary>
        /// 存在的时间
        /// </summary>
        public double Age { get; private set; }

        /// <summary>
        /// 粒子是否过期
        /// </summary>
        public bool Expired { get; set; }

        public void Update()
        {
            // A particle created 1000 ms ago with LifeSpan 2000 has Age 0.5. Update only ever sets
            // Expired to true.
            Age = (double) (Environment.TickCount - CreationTime) / LifeSpan;
            if (Age >= 1)
            {
                Expired = true;
            }
            else
            {
                Position += Velocity;
            }
        }
    }
}
