/*
 * Keeps the emitter on the mouse pointer. Each emitter update reads Mouse.GetPosition relative to
 * the host element and moves the emitter there, so new particles spawn under the cursor.
 */
using System.Windows;
using System.Windows.Input;

namespace Sytazo.Paint.Animation.Effects.Particles
{
    /// <summary>
    /// 轨迹修改器
    /// </summary>
    public class TrackMouseModifier : Modifier
    {
        private readonly IInputElement _hostVisual;

        public TrackMouseModifier(IInputElement hostVisual)
        {
            _hostVisual = hostVisual;
        }

        public override void UpdateEmitter(Emitter emitter, double time)
        {
            //在发射器更新时更新发射器
            var point = Mouse.GetPosition(_hostVisual);
            emitter.Position = new Point(point.X, point.Y);
        }
    }
}
