using System.Collections.Generic;
using System.Windows.Media;

namespace Sytazo.Paint.Framework.Animations
{
    /// <summary>
    /// The saved settings of an animation. Each animation type fills the fields it uses; the
    /// others stay null.
    /// </summary>
    public class AnimationSaveInfo
    {
        /// <summary>
        /// The animation's type key, from which it is created again.
        /// </summary>
        public string Type { get; set; }

        public string Id { get; set; }

        public int Number { get; set; }

        public AnimationCategory Category { get; set; }

        public AnimationTrigger Trigger { get; set; }

        public string TriggerSource { get; set; }

        public AnimationAudioSaveInfo AnimationAudio { get; set; }

        public Sytazo.Storage.Standard.TimeSpan Duration { get; set; }

        public Sytazo.Storage.Standard.TimeSpan Delay { get; set; }

        public double AccelerationRatio { get; set; }

        public double DecelerationRatio { get; set; }

        public double RepeatBehavior { get; set; }

        /// <summary>
        /// The saved settings of a composed animation's children, in order.
        /// </summary>
        public List<AnimationSaveInfo> Children { get; set; }

        public double? Start { get; set; }

        public double? End { get; set; }

        public Sytazo.Storage.Standard.Point Center { get; set; }

        public Sytazo.Storage.Standard.Size StartSize { get; set; }

        public Sytazo.Storage.Standard.Size EndSize { get; set; }

        public AnimationEffect? Effect { get; set; }

        public AnimationDirection? Direction { get; set; }

        public AnimationOrientation? Orientation { get; set; }

        public AnimationMagnitude? Magnitude { get; set; }

        public double? Frequency { get; set; }

        public PathGeometry Path { get; set; }

        /// <summary>
        /// The name of an AnimationSequence value.
        /// </summary>
        public string AnimationSequence { get; set; }

        public override string ToString()
        {
            return $"{Type} {Id}";
        }
    }
}
