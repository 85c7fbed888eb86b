/*
 * Holds one process-wide IMediaProxy, created lazily as a MediaProxy on first request unless one
 * was set earlier.
 */
using System;
using Sytazo.ComponentModel;
using Sytazo.Paint.Media;

namespace Sytazo.Paint.Animation.Effects.Animations
{
    /// <summary>
    /// 动画声音播放处理
    /// </summary>
    public static class AnimationMediaPlayerManager
    {
        private static IMediaProxy _defaultMediaProxy;

        public static IMediaProxy GetDefualtMediaProxy()
        {
            if (_defaultMediaProxy == null)
                _defaultMediaProxy = new MediaProxy();

            return _defaultMediaProxy;
        }

        internal static void SetDefualtMediaProxy(IMediaProxy mediaProxy)
        {
            // A second setting, including one made after lazy creation, throws only in debug mode;
            // otherwise it replaces the proxy.
            if (_defaultMediaProxy != null && DebuggingProperties.IsDebug)
                throw new InvalidOperationException("已设置过默认的 MediaProxy 禁止重复设置");

            _defaultMediaProxy = mediaProxy ?? throw new ArgumentNullException(nameof(mediaProxy));
        }
    }
}
