/*
 * Holds an audio clip's name and source Uri for an animation.
 */
using System;
using System.Globalization;
using Sytazo.Paint.Framework.Animations;

namespace Sytazo.Paint.Animation.Effects.Animations
{
    public class AnimationAudio : IAnimationAudio
    {
        public AnimationAudio(string name, Uri source)
        {
            // The name is lower-cased with the invariant culture; a null name throws.
            Name = name.ToLower(CultureInfo.InvariantCulture);
            Source = source;
        }

        public string Name { get; set; }

        public Uri Source { get; set; }
    }
}
