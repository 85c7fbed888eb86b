using System.Windows;
using System.Windows.Media.Animation;
using Sytazo.Storage;

namespace Sytazo.Paint.Framework.Animations
{
    /// <summary>
    /// An animation that plays on an element of a slide, saves its settings and carries extensions.
    /// </summary>
    public interface IAnimation : ISavable<AnimationSaveInfo>, IExtensible<IAnimation>
    {
        /// <summary>
        /// The element the animation runs on.
        /// </summary>
        UIElement Owner { get; set; }

        System.TimeSpan Duration { get; }

        IEasingFunction EasingFunction { get; set; }

        /// <summary>
        /// Whether the owner stays hidden until the animation's begin time has passed.
        /// </summary>
        bool IsHideOwnerInBeginTime { get; set; }

        IAnimationAudio Audio { get; }

        void Begin();

        void BeginWithoutAudio();

        void Stop();

        event System.EventHandler Completed;
    }
}
