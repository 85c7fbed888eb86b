using System.Linq;
using Sytazo.Paint.Animation.Effects.Animations;
using Sytazo.Paint.Framework.Animations;

namespace Sytazo.Paint.Animation.Storage
{
    /// <summary>
    /// Saves an animation's type as its key in a factory with the default animations, and creates
    /// an animation of that type again from saved settings.
    /// </summary>
    public static class AnimationStorageExtensions
    {
        private static readonly AnimationFactory Factory = CreateFactory();

        /// <summary>
        /// The factory's key of the animation's type, or an empty string for a type it doesn't hold.
        /// </summary>
        public static string GetAnimationTypeKey(this IAnimation animation)
        {
            return Factory.GetAnimationKey(animation);
        }

        /// <summary>
        /// A new animation of the saved type with no owner, or null when the type is empty or
        /// unknown. The caller sets the owner and applies the saved settings.
        /// </summary>
        public static IAnimation CreateAnimation(this AnimationSaveInfo saveInfo)
        {
            if (string.IsNullOrEmpty(saveInfo.Type) || Factory.Animations.All(x => x.Key != saveInfo.Type))
            {
                return null;
            }
            return Factory.CreateNewAnimation(saveInfo.Type, null);
        }

        private static AnimationFactory CreateFactory()
        {
            var factory = new AnimationFactory();
            factory.RegisterDefaultAnimations();
            return factory;
        }
    }
}
