/*
 * Steps through a slide's animations that have no trigger source, one click step at a time,
 * forward and backward, and keeps count of how far playback has got. PlayNext splits the
 * animations from the current position up to the next OnClick animation into groups and starts the
 * first group. Each completion callback removes the finished animation from its group and starts
 * the next group once the current one is empty. _playingIndex counts the animations started so
 * far, and PlayPrevious, GoToPlayedState and InternalExitPlaying use it to decide which animations
 * to roll back or fast-forward. PreparePlaying puts every owner into its before-animation look and
 * sets IsPlaying, and InternalExitPlaying makes every owner visible again and raises
 * PlayingCompleted.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows;
using Sytazo.Diagnostics.Annotations;
using Sytazo.Paint.Framework;
using Sytazo.Paint.Framework.Animations;

namespace Sytazo.Paint.Animation.Effects.Animations
{
    public class SlideAnimationPlayer : ISlideAnimationPlayer
    {
        /// <summary>
        ///     放映位置（动画）改变事件
        /// </summary>
        public EventHandler<ProgressingEventArgs> ProgressChanged;
        /// <summary>
        /// Animations of the slide that have no trigger source, in slide order; _playingIndex and
        /// every index argument refer to positions in this list.
        /// </summary>
        private List<IAnimation> _allAnimations;

        /// <summary>
        /// Position in _allAnimations of the last animation started or put into its played state;
        /// -1 means none, and PlayPrevious and InternalExitPlaying roll back from here.
        /// </summary>
        private int _playingIndex = -1;

        /// <summary>
        /// Pending groups for the current click step: the first group is running, and each later
        /// group starts only when every member of the group before it has completed.
        /// </summary>
        private readonly List<List<IAnimation>> _playingList = new List<List<IAnimation>>();

        public SlideAnimationPlayer(Slide slide)
        {
            if (slide == null)
            {
                throw new ArgumentNullException(nameof(slide));
            }

            Initialize(slide);

            // Makes PlayAnimation pass each started owner to AppendUnselect; subclasses may change
            // this through the protected setter.
            IsPlayingUnselect = true;
        }

        public bool IsPlaying { get; protected set; }

        public int CurrentIndex => _playingIndex;

        /// <summary>
        /// Zero until PreparePlaying or GoToPlayedState has set IsPlaying.
        /// </summary>
        public int TotalCount => IsPlaying ? _allAnimations.Count : 0;

        public Slide Slide { get; private set; }

        public IList<IAnimation> Animations => _allAnimations;

        public event EventHandler PlayingCompleted;

        public event Action<IAnimation> AnimationCompleted;

        public event Action<IAnimation> AnimationBackToPrepareFromPlay;

        protected bool IsPlayingUnselect { get; set; }

        public virtual void PreparePlaying()
        {
            // Walks backwards so that, where several animations share an owner, the earliest
            // animation's setup is applied last and decides the owner's starting look.
            for (var index = _allAnimations.Count - 1; index >= 0; index--)
            {
                var anim = _allAnimations[index];
                var visual = anim.Owner;
                var playIn = anim.GetAnimationType() == AnimationCategory.Appear;
                visual.IsHitTestVisible = !playIn;
                visual.Visibility = playIn ? Visibility.Hidden : Visibility.Visible;
                anim.IsHideOwnerInBeginTime = playIn;
                // 还原图元的状态到初始状态
                if (anim is IAnimationState state)
                {
                    state.BackToPreparingState();
                }
            }
            if (_playingIndex >= 0)
            {
                // Re-applies the animations already passed, so preparing again mid-show keeps the
                // current position instead of restarting.
                GoToPlayedState(_playingIndex);
            }

            IsPlaying = true;
        }

        public virtual void GoToAllPlayedState()
        {
            // With no animations this passes -1, which GoToPlayedState ignores.
            GoToPlayedState(_allAnimations.Count - 1);
        }

        public virtual void GoToPlayedState(int index)
        {
            if (index < 0 || index >= _allAnimations.Count)
            {
                return;
            }

            if (IsPlaying == false)
            {
                // Reloads the list when playback has not been prepared; the range check above
                // still used the previous list.
                _allAnimations = SlideExtensions.GetAnimations(this.Slide).Where(x => !x.HasTriggerSource()).ToList();
                this.IsPlaying = true;
            }

            // Every animation up to and including index is forced to its end state in order, so a
            // later animation on the same owner overrides an earlier one.
            for (var i = 0; i <= index; i++)
            {
                var anim = _allAnimations[i];
                var visual = anim.Owner;
                if (anim is IAnimationState state)
                {
                    state.GoToPlayedState();
                }

                switch (anim.GetAnimationType())
                {
                    case AnimationCategory.Appear:
                        visual.IsHitTestVisible = true;
                        visual.Visibility = Visibility.Visible;
                        break;
                    case AnimationCategory.Disappear:
                        visual.IsHitTestVisible = false;
                        visual.Visibility = Visibility.Hidden;
                        break;
                }
            }
            _playingIndex = index;
        }

        public virtual void StopPlaying()
        {
            StopPlayingAnimations();
        }

        public virtual void ExitPlaying()
        {
            InternalExitPlaying();
        }

        public virtual bool PlayNext()
        {
            // Halts whatever is still running from the previous step before moving on.
            StopPlayingAnimations();

            // Skips animations whose owner is no longer on the slide and counts them as passed, so
            // the step starts at the next animation whose owner is still present.
            while (_playingIndex < _allAnimations.Count - 1)
            {
                if (Slide.Elements.Contains(Animations[_playingIndex + 1].Owner))
                {
                    break;
                }
                _playingIndex++;
            }

            // True when every animation has already been passed, e.g. _playingIndex 4 with 5
            // animations.
            if (_playingIndex >= _allAnimations.Count - 1)
            {
                return false;
            }

            _playingList.Clear();
            var index = _playingIndex + 1;
            // Builds the groups of the next click step; PlayAnimations below advances
            // _playingIndex by one for each animation it starts.
            GetNextPlayingList(_playingList, index);

            var anims = _playingList.FirstOrDefault();
            if (anims == null || !anims.Any())
            {
                return false;
            }

            // Only the first group starts now; OnAnimationCompleted starts the rest.
            PlayAnimations(anims);
            return true;
        }

        public virtual bool CanPlayPrevious(int playingIndex)
        {
            //处理动画模式下可播放图元
            while (playingIndex >= 0)
            {
                if (Slide.Elements.Contains(Animations[playingIndex].Owner))
                {
                    break;
                }
                playingIndex--;
            }
            return playingIndex >= 0;
        }
        public virtual bool PlayPrevious()
        {

            StopPlayingAnimations();

            //处理撤销 清除动画后  clear undo动画数量会大于 Animations的数量
            while (_playingIndex >= 0)
            {
                if (Slide.Elements.Contains(Animations[_playingIndex].Owner))
                {
                    break;
                }
                _playingIndex--;
            }
            if (_playingIndex < 0)
            {
                return false;
            }

            var lastAnims = new List<IAnimation>();
            // Collects from the current position back to the OnClick animation that began the
            // step.
            GetLastPlayedAnimations(lastAnims, _playingIndex);
            if (!lastAnims.Any())
            {
                return false;
            }

            // Undoes the newest first: each animation returns to its preparing state, its owner
            // gets the look it had before that animation, and the position moves back by one.
            foreach (var anim in lastAnims)
            {
                (anim as IAnimationState)?.BackToPreparingState();
                AnimationBackToPrepareFromPlay?.Invoke(anim);

                if (anim.GetAnimationType() == AnimationCategory.Appear)
                {
                    anim.Owner.Visibility = Visibility.Hidden;
                    anim.Owner.IsHitTestVisible = false;
                }
                else
                {
                    anim.Owner.Visibility = Visibility.Visible;
                    anim.Owner.IsHitTestVisible = true;
                }
                _playingIndex--;
                Slide.AppendUnselect((Element)anim.Owner);
            }
            return true;
        }

        protected virtual bool OnAnimationCompleted(IAnimation animation)
        {
            // A finished Disappear leaves its owner hidden and, as PlayAnimation set it, not
            // hit-testable; any other type moves to its played state and becomes hit-testable.
            if (animation.GetAnimationType() == AnimationCategory.Disappear)
            {
                animation.Owner.Visibility = Visibility.Hidden;
            }
            else
            {
                (animation as IAnimationState)?.GoToPlayedState();
                animation.Owner.IsHitTestVisible = true;
            }

            AnimationCompleted?.Invoke(animation);
            // Detaches the handler that PlayAnimation attached.
            animation.Completed -= Animation_Completed;

            // Removes the finished animation from its group; while the group still has members,
            // the method returns false and waits.
            var list = _playingList.FirstOrDefault(x => x.Contains(animation));
            if (list != null)
            {
                list.Remove(animation);
                if (list.Any())
                {
                    return false;
                }
                _playingList.Remove(list);
            }
            // The emptied group has been removed, so the first remaining group is the next to
            // start; true means the whole click step has finished.
            var nextAnimList = _playingList.FirstOrDefault();
            if (nextAnimList == null || !nextAnimList.Any())
            {
                return true;
            }

            PlayAnimations(nextAnimList);

            return false;
        }

        protected void InternalExitPlaying(int millisecondsToWait = 0)
        {
            StopPlayingAnimations();
            if (millisecondsToWait > 0)
            {
                // Blocks the calling thread for the given time before owners are restored.
                Thread.Sleep(millisecondsToWait);
            }

            // Every owner is shown and made hit-testable, whatever its animation type.
            foreach (var anim in _allAnimations)
            {
                anim.Completed -= Animation_Completed;
                anim.Owner.IsHitTestVisible = true;
                anim.Owner.Visibility = Visibility.Visible;
            }

            // 先操作图元，再操作动画状态
            for (var i = _playingIndex; i >= 0; i--)
            {
                var anim = _allAnimations[i];
                (anim as IAnimationState)?.BackToPreparingState();
                AnimationBackToPrepareFromPlay?.Invoke(anim);
            }
            // Back at the start, so the next PreparePlaying begins from the first animation.
            _playingIndex = -1;

            IsPlaying = false;
            OnPlayingCompleted();
        }

        protected void OnPlayingCompleted()
        {
            PlayingCompleted?.Invoke(this, EventArgs.Empty);
        }

        private void Initialize(Slide slide)
        {
            Slide = slide;
            _allAnimations =
                SlideExtensions.GetAnimations(this.Slide)
                    .Where(x => !x.HasTriggerSource())
                    .ToList();
        }

        private void Animation_Completed(object sender, EventArgs e)
        {
            OnAnimationCompleted((IAnimation)sender);
        }

        /// <summary>
        /// Groups consecutive animations recursively from index: an OnClick opens the first group
        /// and ends the walk when another OnClick is reached, a WithPrevious joins the last group,
        /// and an AfterPrevious opens a new one. For OnClick A, WithPrevious B, AfterPrevious C,
        /// OnClick D starting at A, the result is [[A, B], [C]].
        /// </summary>
        private void GetNextPlayingList(ICollection<List<IAnimation>> list, int index)
        {
            if (index >= _allAnimations.Count)
            {
                return;
            }
            var current = _allAnimations[index];
            var trigger = current.GetTrigger();
            var lastAnimations = list.LastOrDefault();
            switch (trigger)
            {
                case AnimationTrigger.OnClick:
                    {
                        // An OnClick after the first group marks the next click step, so the walk
                        // ends here.
                        if (lastAnimations != null)
                        {
                            break;
                        }

                        list.Add(new List<IAnimation> { current });
                        GetNextPlayingList(list, ++index);

                        break;
                    }

                case AnimationTrigger.WithPrevious:
                    {
                        // A WithPrevious at the very start still gets its own group.
                        if (lastAnimations == null)
                        {
                            list.Add(new List<IAnimation> { current });
                        }
                        else
                        {
                            lastAnimations.Add(current);
                        }
                        GetNextPlayingList(list, ++index);
                        break;
                    }
                case AnimationTrigger.AfterPrevious:
                    {
                        list.Add(new List<IAnimation> { current });
                        GetNextPlayingList(list, ++index);
                        break;
                    }
            }
        }

        /// <summary>
        /// Walks backwards from index, collecting WithPrevious and AfterPrevious animations, and
        /// stops after the first OnClick it adds. For OnClick A, WithPrevious B, AfterPrevious C
        /// with index at C, it collects C, B, A.
        /// </summary>
        private void GetLastPlayedAnimations(ICollection<IAnimation> animations, int index)
        {
            if (index < 0 || index >= _allAnimations.Count)
            {
                return;
            }
            var anim = _allAnimations[index];
            var trigger = anim.GetTrigger();
            switch (trigger)
            {
                case AnimationTrigger.OnClick:
                    animations.Add(anim);
                    break;

                case AnimationTrigger.WithPrevious:
                case AnimationTrigger.AfterPrevious:
                    animations.Add(anim);
                    GetLastPlayedAnimations(animations, --index);
                    break;
            }
        }

        private void PlayAnimations([NotNull] List<IAnimation> animations)
        {
            if (animations == null) throw new ArgumentNullException(nameof(animations));

            // Longest first; this only decides which Begin is called first, since every member is
            // started in this loop.
            animations = OrderAnimationByDuration(animations);

            var newAnimations = new List<IAnimation>();
            foreach (var anim in animations)
            {
                // Advances the position once per started animation: if _playingIndex is 4 and the
                // group has three members, it ends at 7.
                ++_playingIndex;

                newAnimations.Add(anim);
                PlayAnimation(anim);
            }

            // 通知播放动画 进度改变
            RaiseProgressChanged(new ProgressingEventArgs(newAnimations));
        }

        private List<IAnimation> OrderAnimationByDuration([NotNull] List<IAnimation> animations)
        {
            if (animations == null) throw new ArgumentNullException(nameof(animations));
            if (animations.Count == 0)
                return animations;

            return animations.OrderByDescending(x => x.Duration).ToList();
        }

        private void PlayAnimation(IAnimation animation)
        {
            // Removing first keeps exactly one subscription even if this animation was started
            // before.
            animation.Completed -= Animation_Completed;
            animation.Completed += Animation_Completed;

            // The owner stays non-hit-testable while animating; OnAnimationCompleted re-enables it
            // for types other than Disappear.
            animation.Owner.IsHitTestVisible = false;
            animation.Owner.Visibility = Visibility.Visible;
            if (IsPlayingUnselect)
            {
                Slide.AppendUnselect((Element)animation.Owner);
            }
            animation.Begin();
        }

        private void StopPlayingAnimations()
        {
            // ToArray takes a snapshot, so changes to _playingList during the loop do not disturb
            // the enumeration.
            foreach (var animation in _playingList.SelectMany(list => list).ToArray())
            {
                animation.Stop();
            }
            StopPlayingAudio();
        }

        /// <summary>
        /// Stops every animation that has audio, whether or not it belongs to the current step.
        /// </summary>
        public void StopPlayingAudio()
        {
            //stop play audio
            foreach (var anim in Animations.Where(a => a.Audio != null))
            {
                anim.Stop();
            }
        }

        private void RaiseProgressChanged(ProgressingEventArgs args)
        {
            ProgressChanged?.Invoke(this, args);
        }
    }
}
