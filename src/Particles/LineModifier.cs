/*
 * Slides the emitter's X across the line as time grows, keeping Y.
 */
namespace Sytazo.Paint.Animation.Effects.Particles
{
    /// <summary>
    /// 直线修改器
    /// </summary>
    public class LineModifier : Modifier
    {
        public LineModifier(int length)
        {
            _length = length;
        }

        public override void UpdateEmitter(Emitter emitter, double time)
        {
            var point = emitter.Position;
            // The position is absolute, not an offset from the start: time 0.5 with length 200
            // sets X to 100.
            point.X = time * _length;
            emitter.Position = point;
        }

        private readonly int _length;
    }
}
