namespace Sytazo.Paint.Framework.Animations
{
    /// <summary>
    /// The saved sound of an animation.
    /// </summary>
    public class AnimationAudioSaveInfo
    {
        public string Name { get; set; }

        public Sytazo.Storage.Standard.Uri Source { get; set; }
    }
}
