using System;
using Sytazo.Paint.Framework;
using Sytazo.Paint.Framework.Animations;

namespace Sytazo.Paint.Animation.Effects.Animations
{
    /// <summary>
    /// Slide Animation Player
    /// </summary>
    public interface ISlideAnimationPlayer
    {
        /// <summary>
        /// Slide
        /// </summary>
        Slide Slide { get; }

        /// <summary>
        /// True if is playing
        /// </summary>
        bool IsPlaying { get; }

        /// <summary>
        /// Prepare Playing
        /// </summary>
        void PreparePlaying();

        /// <summary>
        /// Stop playing
        /// </summary>
        void StopPlaying();

        /// <summary>
        /// Exit playing
        /// </summary>
        void ExitPlaying();

        /// <summary>
        /// Stop playing audio
        /// </summary>
        void StopPlayingAudio();

        /// <summary>
        /// Playing completed
        /// </summary>
        event EventHandler PlayingCompleted;
        
        /// <summary>
        /// Animation completed
        /// </summary>
        event Action<IAnimation> AnimationCompleted;
    }
}
