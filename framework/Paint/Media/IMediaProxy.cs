using System;

namespace Sytazo.Paint.Media
{
    /// <summary>
    /// Gives the players that animations play their sounds with.
    /// </summary>
    public interface IMediaProxy
    {
        IAudioMediaAdapter GetAudioMediaAdapter();
    }

    /// <summary>
    /// A sound player. Setting Source opens the sound.
    /// </summary>
    public interface IAudioMediaAdapter
    {
        Uri Source { set; }

        void Play();

        void Stop();

        void Close();

        event EventHandler<MediaFailedEventArgs> Failed;
    }

    /// <summary>
    /// Data of a failure to open or play a sound.
    /// </summary>
    public class MediaFailedEventArgs : EventArgs
    {
        public MediaFailedEventArgs(Exception exception)
        {
            Exception = exception;
        }

        public Exception Exception { get; }

        /// <summary>
        /// The HRESULT of the failure.
        /// </summary>
        public int ErrorCode => Exception?.HResult ?? 0;
    }
}
