/*
 * Blends each live particle's color linearly from the start brush's color to the final one by its
 * Age, and assigns a new brush on every update.
 */
using System.Windows.Media;

namespace Sytazo.Paint.Animation.Effects.Particles
{
    /// <summary>
    /// 颜色修改器，用于渐变颜色
    /// </summary>
    public class ColorModifier : Modifier
    {
        public ColorModifier(SolidColorBrush startBrush, SolidColorBrush finalBrush)
        {
            _startBrush = startBrush;
            _finalBrush = finalBrush;
        }

        public override void UpdateParticle(Particle particle, double time)
        {
            //把粒子的颜色从开始的颜色一致向后修改 直到最后一种颜色
            var color = _startBrush.Color + (_finalBrush.Color - _startBrush.Color) * (float)particle.Age;
            // Age 0.5 gives the midpoint of each color channel.
            particle.ColorBrush = new SolidColorBrush(color);
        }

        private readonly SolidColorBrush _startBrush;
        private readonly SolidColorBrush _finalBrush;
    }
}
