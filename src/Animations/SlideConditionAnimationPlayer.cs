/*
 * Plays the slide's animations that have a trigger source, picking on each Play call the ones that
 * a caller-supplied condition matches. Play builds click-step groups from the first matching
 * animation not yet played and starts the first group. OnAnimationCompleted records each finished
 * animation in _playedList and starts the next group once the current one is empty. When every
 * match has already been played, Play rolls those matches back and runs them again, so repeating a
 * condition after all its matches have run starts them over. PreparePlaying re-applies the end
 * look of recorded animations, so played results survive a fresh preparation.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Sytazo.Linq;
using Sytazo.Paint.Framework;
using Sytazo.Paint.Framework.Animations;

namespace Sytazo.Paint.Animation.Effects.Animations
{
    public class SlideConditionAnimationPlayer : ISlideAnimationPlayer
    {
        /// <summary>
        /// Index into _satisfiedAnimations, not _allAnimations; Play sets it, then PlayAnimations
        /// advances it once per started animation.
        /// </summary>
        private int _playingIndex = -1;
        private List<IAnimation> _allAnimations;
        /// <summary>
        /// Matches of the last Play condition, in slide order; null until Play is first called.
        /// </summary>
        private List<IAnimation> _satisfiedAnimations;
        /// <summary>
        /// Animations that have completed, across all Play calls; Play removes entries only when
        /// every match of a condition has run.
        /// </summary>
        private readonly List<IAnimation> _playedList = new List<IAnimation>();
        /// <summary>
        /// Pending groups of the current step; the next group starts only when the current group is
        /// empty.
        /// </summary>
        private readonly List<List<IAnimation>> _playingList = new List<List<IAnimation>>();

        public SlideConditionAnimationPlayer(Slide slide)
        {
            this.Initialize(slide);
        }

        public Slide Slide { get; private set; }

        public event EventHandler PlayingCompleted;

        public event Action<IAnimation> AnimationCompleted;

        public event Action<IAnimation> AnimationBackToPrepareFromPlay;

        public bool IsPlaying { get; private set; }

        public bool Play(Predicate<IAnimation> condition)
        {
            this.StopPlayingAnimations();

            // The predicate is called once for each triggered animation.
            _satisfiedAnimations = _allAnimations.Where(x => condition(x)).ToList();
            // Also true for an empty match list, in which case nothing is reset and Play returns
            // false below.
            if (_satisfiedAnimations.All(x => this._playedList.Contains(x)))
            {
                // Forgets the matches as played and rolls them back newest first, restoring each
                // owner's look from before its animation and reporting it through
                // AnimationBackToPrepareFromPlay.
                _satisfiedAnimations.ForEach(x => this._playedList.Remove(x));
                for (var index = _satisfiedAnimations.Count - 1; index >= 0; index--)
                {
                    var anim = _satisfiedAnimations[index];
                    var visual = anim.Owner;
                    if (anim is IAnimationState state)
                    {
                        state.BackToPreparingState();
                    }

                    this.AnimationBackToPrepareFromPlay?.Invoke(anim);

                    visual.Visibility = anim.GetAnimationType() == AnimationCategory.Appear ? Visibility.Hidden : Visibility.Visible;
                }
            }

            this._playingList.Clear();

            if (_satisfiedAnimations.Any())
            {
                // Starts at the first match that is not in _playedList.
                _playingIndex = _satisfiedAnimations.FirstIndexOf(x => !this._playedList.Contains(x));
                // Groups run until the next OnClick match; e.g. matches [OnClick A, WithPrevious
                // B, OnClick C] starting at A give [[A, B]], and C waits for a later Play.
                this.GetNextPlayingList(_playingList, _playingIndex);

                var animations = this._playingList.FirstOrDefault();
                if (animations == null || !animations.Any())
                {
                    return false;
                }

                PlayAnimations(animations.ToArray());
                return true;
            }
            return false;
        }

        private void Initialize(Slide slide)
        {
            Slide = slide;
            _allAnimations =
                SlideExtensions.GetAnimations(this.Slide).Where(x => x.HasTriggerSource()).ToList();
        }

        /// <summary>
        /// Same grouping as the slide player, but over _satisfiedAnimations: an OnClick opens the
        /// first group or ends the walk, a WithPrevious joins the last group, and an AfterPrevious
        /// opens a new one.
        /// </summary>
        private void GetNextPlayingList(ICollection<List<IAnimation>> list, int index)
        {
            if (index >= _satisfiedAnimations.Count)
            {
                return;
            }
            var current = _satisfiedAnimations[index];
            var trigger = current.GetTrigger();
            var lastAnimations = list.LastOrDefault();
            switch (trigger)
            {
                case AnimationTrigger.OnClick:
                    {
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

        private void PlayAnimation(IAnimation animation)
        {
            animation.Completed -= this.OnAnimationCompleted;
            animation.Completed += this.OnAnimationCompleted;

            animation.Owner.IsHitTestVisible = false;
            animation.Owner.Visibility = Visibility.Visible;
            // Every started owner is always passed to AppendUnselect here; there is no switch to
            // turn this off.
            this.Slide.AppendUnselect((Element)animation.Owner);

            animation.Begin();
        }

        private void PlayAnimations(IEnumerable<IAnimation> animations)
        {
            foreach (var animation in animations)
            {
                ++this._playingIndex;
                this.PlayAnimation(animation);
            }
        }

        public void PreparePlaying()
        {
            // Backwards so that, for a shared owner, the earliest animation's starting look is
            // applied last.
            for (var index = _allAnimations.Count - 1; index >= 0; index--)
            {
                var anim = this._allAnimations[index];
                var visual = anim.Owner;
                var playIn = anim.GetAnimationType() == AnimationCategory.Appear;
                visual.IsHitTestVisible = !playIn;
                visual.Visibility = playIn ? Visibility.Hidden : Visibility.Visible;
                anim.IsHideOwnerInBeginTime = playIn;
                if (anim is IAnimationState state)
                {
                    state.BackToPreparingState();
                }
            }
            // Then re-applies the final look of completed animations: Disappear owners are hidden
            // and not hit-testable, others are visible and hit-testable; their IAnimationState is
            // not moved to played here.
            foreach (var playedAnimation in _playedList)
            {
                var visual = playedAnimation.Owner;
                var disappear = playedAnimation.GetAnimationType() == AnimationCategory.Disappear;
                visual.IsHitTestVisible = !disappear;
                visual.Visibility = disappear ? Visibility.Hidden : Visibility.Visible;
            }

            this.IsPlaying = true;
        }

        public void StopPlaying()
        {
            this.StopPlayingAnimations();
        }

        public void ExitPlaying()
        {
            this.StopPlayingAnimations();

            // Shows every owner and removes every completion handler; _playedList and
            // _playingIndex keep their values.
            foreach (var anim in this._allAnimations)
            {
                anim.Completed -= this.OnAnimationCompleted;
                anim.Owner.IsHitTestVisible = true;
                anim.Owner.Visibility = Visibility.Visible;
            }

            // _playingIndex counts into the last Play's matches and stands one past the last one
            // started, since Play sets it to the first match not yet played before counting.
            for (var i = 0; i < _playingIndex && i < _satisfiedAnimations.Count; i++)
            {
                var anim = _satisfiedAnimations[i];
                if (anim is IAnimationState state)
                {
                    state.BackToPreparingState();
                }
                this.AnimationBackToPrepareFromPlay?.Invoke(anim);
            }

            IsPlaying = false;
            this.OnPlayingCompleted();
        }

        private void StopPlayingAnimations()
        {
            // ToArray takes a snapshot, so changes to _playingList during the loop do not disturb
            // the enumeration.
            foreach (var animation in this._playingList.SelectMany(list => list).ToArray())
            {
                animation.Stop();
            }
            this.StopPlayingAudio();
        }

        public void StopPlayingAudio()
        {
            // Stops every triggered animation that has audio, not only the running ones.
            foreach (var anim in this._allAnimations.Where(a => a.Audio != null))
            {
                anim.Stop();
            }
        }

        private void OnPlayingCompleted()
        {
            this.PlayingCompleted?.Invoke(this, EventArgs.Empty);
        }

        private void OnAnimationCompleted(object sender, EventArgs e)
        {
            if (!(sender is IAnimation animation))
            {
                return;
            }

            // Recording the completion here is what lets the next Play skip this animation or,
            // once all matches are recorded, reset them.
            this._playedList.Add(animation);
            if (animation.GetAnimationType() == AnimationCategory.Disappear)
            {
                animation.Owner.Visibility = Visibility.Hidden;
            }
            else
            {
                (animation as IAnimationState)?.GoToPlayedState();
                animation.Owner.IsHitTestVisible = true;
            }

            this.AnimationCompleted?.Invoke(animation);
            animation.Completed -= this.OnAnimationCompleted;

            // The next group starts only when the finished animation's group has no members left.
            var list = _playingList.FirstOrDefault(x => x.Contains(animation));
            if (list != null)
            {
                list.Remove(animation);
                if (list.Any())
                {
                    return;
                }
                _playingList.Remove(list);
            }

            var nextAnimList = _playingList.FirstOrDefault();
            if (nextAnimList == null || !nextAnimList.Any())
            {
                return;
            }
            // ToArray copies the group before PlayAnimations enumerates it.
            this.PlayAnimations(nextAnimList.ToArray());
        }
    }
}
