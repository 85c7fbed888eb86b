/*
 * Runs a set of child animations as one run. Begin starts every child without audio, tracks them
 * in a playing list, and completes the run when the last child reports Completed. Audio belongs to
 * the composite and is played once by a one-shot timer after BeginTime. Property changes on the
 * composite are copied by name onto each child that has a property of that name, except Audio.
 * Save info nests each child's save info with its type key, and restoring rebuilds the children
 * with the composite's owner and easing function.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Timers;
using System.Windows;
using Sytazo.Paint.Animation.Storage;
using Sytazo.Paint.Framework;
using Sytazo.Paint.Framework.Animations;

namespace Sytazo.Paint.Animation.Effects.Animations
{
    /// <summary>
    /// 组合动画
    /// </summary>
    public abstract class ComposedAnimation : Animation
    {
        /// <summary>
        /// True from Begin until OnCompleted; Stop does nothing beyond stopping audio while it is
        /// false.
        /// </summary>
        private bool _isAnimating;
        /// <summary>
        /// Children still running in the current run; each is removed when it raises Completed, and
        /// the run completes when this list empties.
        /// </summary>
        private readonly List<IAnimation> _playingList = new List<IAnimation>();
        /// <summary>
        /// One-shot timer that holds back the composite's audio until BeginTime has passed.
        /// </summary>
        private readonly Timer _timer = new Timer();

        /// <summary>
        /// 动画集合
        /// </summary>
        public ObservableCollection<IAnimation> Children { get; set; }

        internal ComposedAnimation()
        {
            Initialize();
        }

        protected ComposedAnimation(UIElement owner) : base(owner)
        {
            Initialize();
        }

        /// <summary>
        /// Reads the changed property from this object by reflection and writes it to any child
        /// property with the same name; children without such a property are skipped.
        /// </summary>
        protected virtual void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(Audio))
            {
                return;
            }

            foreach (var child in Children)
            {
                var value = GetType().GetProperty(e.PropertyName).GetValue(this);
                var property = child.GetType().GetProperties()
                    .FirstOrDefault((PropertyInfo p) => p.Name == e.PropertyName);
                property?.SetValue(child, value);
            }
        }

        /// <summary>
        /// Each child's save info is tagged with its animation type key so SetSaveInfoData can
        /// recreate the right class through CreateAnimation.
        /// </summary>
        protected override AnimationSaveInfo GetSaveInfoData()
        {
            var saveInfo = base.GetSaveInfoData();
            saveInfo.Children = new List<AnimationSaveInfo>();
            foreach (var child in Children)
            {
                var childSaveInfo = child.GetSaveInfo();
                childSaveInfo.Type = child.GetAnimationTypeKey();
                saveInfo.Children.Add(childSaveInfo);
            }

            return saveInfo;
        }

        /// <summary>
        /// Replaces all children from the saved list; an entry that yields no animation throws
        /// ArgumentException, leaving the children added before it in place.
        /// </summary>
        protected override void SetSaveInfoData(AnimationSaveInfo saveInfo)
        {
            Children.Clear();
            foreach (var child in saveInfo.Children)
            {
                var animation = child.CreateAnimation();
                if (animation == null)
                {
                    throw new ArgumentException(child.ToString());
                }

                animation.Owner = Owner;
                animation.EasingFunction = EasingFunction;
                InterfaceCreator.GetInterfaceInstance<ISaveInfoProvider>().SetSaveInfo(animation, child);
                Children.Add(animation);
            }
        }

        public override void Begin()
        {
            this.Begin(true);
        }

        /// <summary>
        /// Each child's handler is removed before it is added, so repeated Begins never attach
        /// Animation_Completed twice. With no children nothing raises Completed, so such a run only
        /// ends through Stop.
        /// </summary>
        private void Begin(bool isNeedAudio)
        {
            _playingList.Clear();
            foreach (var child in Children)
            {
                child.IsHideOwnerInBeginTime = IsHideOwnerInBeginTime;
                child.Completed -= Animation_Completed;
                child.Completed += Animation_Completed;
                _playingList.Add(child);
                child.BeginWithoutAudio();
            }

            SetTimer(isNeedAudio);
            _isAnimating = true;
        }

        public override void Stop()
        {
            StopAudio();
            if (!_isAnimating)
            {
                return;
            }

            foreach (var p in Children)
            {
                p.Stop();
            }

            // A stopped child raises Completed, and the last one already completes this run.
            if (_isAnimating)
            {
                OnCompleted();
            }
        }

        public override void BeginWithoutAudio()
        {
            Begin(false);
        }

        /// <summary>
        /// Ends the run: raises completion through the base class, cancels a pending audio timer
        /// and clears the running flag.
        /// </summary>
        protected override void OnCompleted()
        {
            base.OnCompleted();
            _timer.Stop();
            _isAnimating = false;
        }

        private void Initialize()
        {
            Children = new ObservableCollection<IAnimation>();
            PropertyChanged += OnPropertyChanged;
        }

        /// <summary>
        /// Detaches itself so each child is counted at most once per run.
        /// </summary>
        private void Animation_Completed(object sender, EventArgs e)
        {
            var animation = (IAnimation) sender;
            animation.Completed -= Animation_Completed;

            _playingList.Remove(animation);

            if (!_playingList.Any())
            {
                OnCompleted();
            }
        }

        /// <summary>
        /// Without audio the timer just stays stopped. The interval is BeginTime plus 1 ms, e.g. a
        /// 500 ms BeginTime plays audio at 501 ms; the extra millisecond also keeps the interval
        /// above zero, which System.Timers.Timer requires, when BeginTime is zero.
        /// </summary>
        private void SetTimer(bool isNeedAudio)
        {
            _timer.Stop();
            if (isNeedAudio)
            {
                _timer.Interval = BeginTime.TotalMilliseconds + 1;
                _timer.Elapsed -= PlayAudioTimerOnTick;
                _timer.Elapsed += PlayAudioTimerOnTick;
                _timer.Start();
            }
        }

        /// <summary>
        /// Raised on a thread-pool thread; detaches and stops first so the audio plays once per
        /// Begin.
        /// </summary>
        private void PlayAudioTimerOnTick(object sender, ElapsedEventArgs e)
        {
            _timer.Elapsed -= PlayAudioTimerOnTick;
            _timer.Stop();
            PlayAudio();
        }
    }
}
