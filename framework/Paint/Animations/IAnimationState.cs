namespace Sytazo.Paint.Framework.Animations
{
    /// <summary>
    /// An animation that can jump to its end state without playing and back to its start state.
    /// </summary>
    public interface IAnimationState
    {
        void BackToPreparingState();

        void GoToPlayedState();
    }
}
