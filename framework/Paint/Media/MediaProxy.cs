using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Threading;

namespace Sytazo.Paint.Media
{
    /// <summary>
    /// Plays sounds with WPF's MediaPlayer.
    /// </summary>
    public class MediaProxy : IMediaProxy
    {
        public IAudioMediaAdapter GetAudioMediaAdapter()
        {
            return new AudioMediaAdapter();
        }

        /// <summary>
        /// A MediaPlayer on the application's dispatcher. Animations call it from timer and
        /// thread-pool threads, so every call is queued to that dispatcher, in order.
        /// </summary>
        private class AudioMediaAdapter : IAudioMediaAdapter
        {
            private readonly Dispatcher _dispatcher = Application.Current?.Dispatcher ?? Dispatcher.CurrentDispatcher;
            private MediaPlayer _player;

            public AudioMediaAdapter()
            {
                _dispatcher.InvokeAsync(() =>
                {
                    _player = new MediaPlayer();
                    _player.MediaFailed += (sender, e) => Failed?.Invoke(this, new MediaFailedEventArgs(e.ErrorException));
                });
            }

            public Uri Source
            {
                set { _dispatcher.InvokeAsync(() => _player.Open(value)); }
            }

            public void Play()
            {
                _dispatcher.InvokeAsync(() => _player.Play());
            }

            public void Stop()
            {
                _dispatcher.InvokeAsync(() => _player.Stop());
            }

            public void Close()
            {
                _dispatcher.InvokeAsync(() => _player.Close());
            }

            public event EventHandler<MediaFailedEventArgs> Failed;
        }
    }
}
