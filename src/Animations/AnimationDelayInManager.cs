using System;
using System.Windows;
using System.Windows.Media.Animation;

namespace Sytazo.Paint.Animation.Effects.Animations
{
    /// <summary>
    /// Keeps an owner hidden for a delay, then shows it. A single Hidden keyframe is held for the
    /// given duration, and Completed then makes the owner Visible, unless its own run has
    /// collapsed it.
    /// </summary>
    internal class AnimationDelayInManager
    {
        private UIElement _owner;
        ObjectAnimationUsingKeyFrames DelayInAnimation { get; }

        public AnimationDelayInManager()
        {
            DelayInAnimation = new ObjectAnimationUsingKeyFrames()
            {
                KeyFrames = new ObjectKeyFrameCollection
                {
                    new DiscreteObjectKeyFrame(Visibility.Hidden, KeyTime.FromTimeSpan(TimeSpan.FromSeconds(0))),
                },
                Duration = TimeSpan.FromSeconds(0),
                FillBehavior = FillBehavior.Stop,
            };

            DelayInAnimation.Completed += DelayInAnimationOnCompleted;
        }

        private void DelayInAnimationOnCompleted(object sender, EventArgs e)
        {
            OnCompleted();
        }

        public ObjectAnimationUsingKeyFrames GetDelayInAnimation(UIElement owner, Duration beginTime)
        {
            // One instance is reused, so only the owner from the latest call is shown on
            // completion.
            _owner = owner;
            SetDelay(beginTime);
            Storyboard.SetTarget(DelayInAnimation, owner);
            Storyboard.SetTargetProperty(DelayInAnimation, new PropertyPath("Visibility"));
            return DelayInAnimation;
        }

        public void SetDelay(Duration beginTime)
        {
            DelayInAnimation.Duration = beginTime;
        }

        public void OnCompleted()
        {
            // Nothing to show until GetDelayInAnimation has set an owner. An owner collapsed by its
            // run (a by-paragraph wipe under its part masks) stays so until that run restores it.
            if (_owner == null || Equals(_owner.ReadLocalValue(UIElement.VisibilityProperty), Visibility.Collapsed)) return;
            _owner.BeginAnimation(UIElement.VisibilityProperty, null);
            _owner.Visibility = Visibility.Visible;
        }
    }
}
