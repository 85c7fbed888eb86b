/*
 * Base for effect animations. It keeps an owner element, timing settings (duration, delay,
 * acceleration and deceleration ratios, repeat count) and an optional audio clip, and raises
 * PropertyChanged when they change. The setters normalise their input: out-of-range values fall
 * back to defaults, and each ratio setter lowers the other ratio when their sum would pass 1.
 * GetSaveInfo and SetSaveInfo copy these settings to and from an AnimationSaveInfo, and
 * GetSaveInfoData and SetSaveInfoData let subclasses add their own data. Audio plays through one
 * media adapter, created lazily from AnimationMediaPlayerManager's default proxy and dropped on
 * stop or failure.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Media.Animation;
using Sytazo.IO;
using Sytazo.Paint.Framework;
using Sytazo.Paint.Framework.Animations;
using Sytazo.Paint.Media;
using Sytazo.Storage;
using Sytazo.Storage.Standard;
using TimeSpan = System.TimeSpan;
using Uri = Sytazo.Storage.Standard.Uri;
using IAnimation = Sytazo.Paint.Framework.Animations.IAnimation;

namespace Sytazo.Paint.Animation.Effects.Animations
{
    /// <summary>
    /// 动画的抽象类
    /// </summary>
    public abstract class Animation : DependencyObject, IAnimation, ISavable<AnimationSaveInfo>, ISavable,
        IExtensible<IAnimation>, INotifyPropertyChanged
    {
        private UIElement _owner;
        private TimeSpan _beginTime;

        private IAnimationAudio _audio;
        private IAudioMediaAdapter _mediaPlayer;

        #region 成员字段

        private TimeSpan _duration;
        private double _accelerationRatio;
        private double _decelerationRatio;
        private double _repeatBehavior;

        #endregion

        #region 默认属性

        /// <summary>
        /// 最小持续时间
        /// </summary>
        private readonly TimeSpan _minimumDuration = TimeSpan.FromMilliseconds(1);

        /// <summary>
        /// 默认持续时间
        /// </summary>
        private readonly TimeSpan _defaultDuration = TimeSpan.FromMilliseconds(500);

        /// <summary>
        /// 默认的加速率 
        /// </summary>
        private const double DefaultAccelerationRatio = 0.0;

        /// <summary>
        /// 默认的减速率
        /// </summary>
        private const double DefaultDecelerationRatio = 0.0;

        /// <summary>
        /// 默认的重复行为
        /// </summary>
        private const double DefaultRepeatBehavior = 1.0;

        #endregion

        /// <summary>
        /// Each value goes through its property setter, so the defaults pass the same checks as
        /// later assignments. Extensions is created last and is given this instance.
        /// </summary>
        protected Animation()
        {
            Duration = _defaultDuration;
            RepeatBehavior = DefaultRepeatBehavior;
            AccelerationRatio = DefaultAccelerationRatio;
            DecelerationRatio = DefaultDecelerationRatio;
            Extensions = new ExtensionCollection<IAnimation>(this);
        }

        /// <summary>
        /// Chains to the parameterless constructor first, so the defaults are in place before Owner
        /// is set.
        /// </summary>
        protected Animation(UIElement owner) : this()
        {
            Owner = owner;
        }

        /// <summary>
        /// 开始动画
        /// </summary>
        public abstract void Begin();

        /// <summary>
        /// 停止动画
        /// </summary>
        public abstract void Stop();

        public abstract void BeginWithoutAudio();

        /// <summary>
        /// 获取或设置这些动画要运行的基础元素
        /// </summary>
        public UIElement Owner
        {
            get => _owner;
            set
            {
                // Uses a reference comparison, so assigning the same element again raises no
                // PropertyChanged.
                if (ReferenceEquals(_owner, value))
                    return;

                _owner = value;
                OnPropertyChanged(nameof(Owner));
            }
        }

        /// <summary>
        /// 获取或设置动画开始之前的暂停时间量，也就是延时
        /// </summary>
        public TimeSpan BeginTime
        {
            get => _beginTime;
            set
            {
                if (_beginTime == value)
                    return;

                _beginTime = value;
                OnPropertyChanged(nameof(BeginTime));
            }
        }
        
        /// <summary>
        /// 动画音频
        /// </summary>
        public IAnimationAudio Audio
        {
            get => _audio;
            set
            {
                if (ReferenceEquals(_audio, value))
                    return;

                _audio = value;
                OnPropertyChanged(nameof(Audio));
            }
        }

        /// <summary>
        /// 动画持续时间
        /// </summary>
        public TimeSpan Duration
        {
            get => _duration;
            set
            {
                // Zero or negative durations become 1 ms, so Duration stays positive; for example,
                // TimeSpan.Zero is stored as 1 ms.
                if (value <= TimeSpan.Zero)
                    value = _minimumDuration;

                if (_duration == value)
                    return;

                _duration = value;
                OnPropertyChanged(nameof(Duration));
            }
        }

        /// <summary>
        /// 加速率
        /// </summary>
        public double AccelerationRatio
        {
            get => _accelerationRatio;
            set
            {
                // Values outside 0 to 1 fall back to 0 instead of throwing.
                if (value < 0 || value > 1)
                    value = DefaultAccelerationRatio;

                // DecelerationRatio is lowered before this value is stored. With DecelerationRatio
                // 0.6 and AccelerationRatio 0, setting 0.7 first makes DecelerationRatio 0.3, and
                // then 0.7 is stored.
                if (value + DecelerationRatio > 1)
                    DecelerationRatio = 1 - value;

                // Skips only when the stored value is unchanged; the adjustment of
                // DecelerationRatio above has already run either way.
                if (Math.Abs(_accelerationRatio - value) < double.Epsilon)
                    return;


                _accelerationRatio = value;
                OnPropertyChanged(nameof(AccelerationRatio));
            }
        }

        /// <summary>
        /// 减速率
        /// </summary>
        public double DecelerationRatio
        {
            get => _decelerationRatio;
            set
            {
                if (value < 0 || value > 1)
                    value = DefaultDecelerationRatio;

                // Mirrors the AccelerationRatio rule: AccelerationRatio is set to 1 - value when
                // the sum passes 1.
                if (value + AccelerationRatio > 1)
                    AccelerationRatio = 1 - value;

                if (Math.Abs(_decelerationRatio - value) < double.Epsilon)
                    return;

                _decelerationRatio = value;
                OnPropertyChanged(nameof(DecelerationRatio));
            }
        }

        /// <summary>
        /// 重复行为
        /// </summary>
        public double RepeatBehavior
        {
            get => _repeatBehavior;
            set
            {
                // Zero or negative counts become 1. Unlike the other setters, this one raises
                // PropertyChanged even when the value is unchanged.
                _repeatBehavior = value <= 0 ? DefaultRepeatBehavior : value;
                OnPropertyChanged(nameof(RepeatBehavior));
            }
        }

        public IEasingFunction EasingFunction { get; set; }
        public bool IsHideOwnerInBeginTime { get; set; }

        /// <summary>
        /// 延时时间
        /// </summary>
        internal TimeSpan DelayTime { get; set; }
        
        public ExtensionCollection<IAnimation> Extensions { get; }

        public AnimationSaveInfo GetSaveInfo()
        {
            // The subclass supplies the AnimationSaveInfo instance with its own fields, and the
            // shared fields below are written over it.
            var saveInfo = GetSaveInfoData();

            // Audio is saved only when it has a Source; otherwise AnimationAudio stays as the
            // subclass left it.
            if (Audio?.Source != null)
                saveInfo.AnimationAudio =
                    new AnimationAudioSaveInfo {Name = Audio.Name, Source = (Uri) Audio.Source};

            // Explicit conversions turn the platform TimeSpan into the storage type, and BeginTime
            // is saved as Delay.
            saveInfo.Duration = (Sytazo.Storage.Standard.TimeSpan) Duration;
            saveInfo.Delay = (Sytazo.Storage.Standard.TimeSpan) BeginTime;
            saveInfo.AccelerationRatio = AccelerationRatio;
            saveInfo.DecelerationRatio = DecelerationRatio;
            saveInfo.RepeatBehavior = RepeatBehavior;

            return saveInfo;
        }

        public void SetSaveInfo(AnimationSaveInfo saveInfo)
        {
            // A null argument throws before any property changes.
            if (saveInfo == null)
                throw new ArgumentException(nameof(saveInfo));

            // Audio is replaced only when the saved info carries a source; without one, the
            // current Audio is kept.
            if (saveInfo.AnimationAudio?.Source != null)
                Audio = new AnimationAudio(saveInfo.AnimationAudio.Name, (System.Uri) saveInfo.AnimationAudio.Source);
            // Values pass through the property setters, so saved data is normalised like a direct
            // assignment. AccelerationRatio is set before DecelerationRatio, and each may lower
            // the other.
            Duration = (TimeSpan) saveInfo.Duration;
            BeginTime = (TimeSpan) saveInfo.Delay;
            AccelerationRatio = saveInfo.AccelerationRatio;
            DecelerationRatio = saveInfo.DecelerationRatio;
            RepeatBehavior = saveInfo.RepeatBehavior;
            // Runs last, so subclasses read their data after the shared settings are restored.
            SetSaveInfoData(saveInfo);
        }

        /// <summary>
        /// 播放音频
        /// </summary>
        public virtual void PlayAudio()
        {
            // When there is no audio, or the audio has no Source, nothing plays and no adapter is
            // created.
            if (Audio?.Source == null)
                return;

            // The adapter is created once and reused until StopAudio or a failure clears it. The
            // Failed handler is attached only when the adapter is created.
            if (_mediaPlayer == null)
            {
                _mediaPlayer = AnimationMediaPlayerManager.GetDefualtMediaProxy().GetAudioMediaAdapter();
                _mediaPlayer.Failed += MediaPlayerOnMediaFailed;
            }

            // Source is reassigned on every call, so a changed Audio is picked up on the next
            // play.
            _mediaPlayer.Source = Audio.Source;
            _mediaPlayer.Play();
        }

        private void MediaPlayerOnMediaFailed(object sender, MediaFailedEventArgs mediaFailedEventArgs)
        {
            try
            {
                _mediaPlayer.Close();
            }
            catch (Exception e)
            {
                Log.Error(e);
            }
            finally
            {
                // Clearing the field makes the next PlayAudio build a new adapter. The failure is
                // logged whether or not Close succeeded.
                _mediaPlayer = null;
                Log.Error(mediaFailedEventArgs.ErrorCode.ToString(), mediaFailedEventArgs.Exception);
            }
        }

        /// <summary>
        /// 停止播放音频
        /// </summary>
        public virtual void StopAudio()
        {
            // Copies the adapter to a local and clears the field before closing. A later PlayAudio
            // therefore creates a new adapter, while the old one is closed on a thread-pool task.
            var mediaPlayer = _mediaPlayer;
            if (mediaPlayer != null)
            {
                mediaPlayer.Stop();
                _mediaPlayer = null;
                Task.Run(() => { mediaPlayer.Close(); }); //异步关闭
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The properties pass their names explicitly; CallerMemberName fills in the caller's name
        /// only when the argument is omitted.
        /// </summary>
        protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        public event EventHandler Completed;

        /// <summary>
        /// Raises Completed. Subclasses can override it to reset their own state; AttachedAnimation
        /// clears its running flag here.
        /// </summary>
        protected virtual void OnCompleted()
        {
            Completed?.Invoke(this, new EventArgs());
        }

        /// <summary>
        /// Hook for subclasses to return their own AnimationSaveInfo instance; GetSaveInfo fills in
        /// the shared fields afterwards.
        /// </summary>
        protected virtual AnimationSaveInfo GetSaveInfoData()
        {
            return new AnimationSaveInfo();
        }

        /// <summary>
        /// Called at the end of SetSaveInfo; it does nothing here.
        /// </summary>
        protected virtual void SetSaveInfoData(AnimationSaveInfo saveInfo)
        {
        }

        /// <summary>
        /// 用于设置动画的声音处理器，如果不设置则用默认的
        /// </summary>
        public static void SetAudioProxy(IMediaProxy mediaProxy)
        {
            // Call this before the first PlayAudio. Playback lazily creates the default proxy, and
            // when DebuggingProperties.IsDebug is true, setting one afterwards throws
            // InvalidOperationException.
            AnimationMediaPlayerManager.SetDefualtMediaProxy(mediaProxy);
        }
    }
}
