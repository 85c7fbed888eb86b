using Sytazo.Paint.Framework.Animations;

namespace Sytazo.Paint.Animation.Storage
{
    /// <summary>
    /// Applies saved settings to an animation that was created again from them.
    /// </summary>
    public interface ISaveInfoProvider
    {
        void SetSaveInfo(IAnimation animation, AnimationSaveInfo saveInfo);
    }

    /// <summary>
    /// Applies the saved settings through the animation's own SetSaveInfo.
    /// </summary>
    public class AnimationSaveInfoProvider : ISaveInfoProvider
    {
        public void SetSaveInfo(IAnimation animation, AnimationSaveInfo saveInfo)
        {
            animation.SetSaveInfo(saveInfo);
        }
    }
}
