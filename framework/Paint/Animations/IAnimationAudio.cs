namespace Sytazo.Paint.Framework.Animations
{
    /// <summary>
    /// The sound played with an animation.
    /// </summary>
    public interface IAnimationAudio
    {
        string Name { get; }

        System.Uri Source { get; }
    }
}
