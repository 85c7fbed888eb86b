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
    internal class AniamtionDelayInManager
    {
        private UIElement _ower;
        ObjectAnimationUsingKeyFrames DelayInAniamtion { get; }

        public AniamtionDelayInManager()
        {
            DelayInAniamtion = new ObjectAnimationUsingKeyFrames()
            {
                KeyFrames = new ObjectKeyFrameCollection
                {
                    new DiscreteObjectKeyFrame(Visibility.Hidden, KeyTime.FromTimeSpan(TimeSpan.FromSeconds(0))),
                },
                Duration = TimeSpan.FromSeconds(0),
                FillBehavior = FillBehavior.Stop,
            };

            DelayInAniamtion.Completed += DelayInAniamtionOnCompleted;
        }

        private void DelayInAniamtionOnCompleted(object sender, EventArgs e)
        {
            OnCompleted();
        }

        public ObjectAnimationUsingKeyFrames GetDelayInAniamtion(UIElement owner, Duration beginTime)
        {
            // One instance is reused, so only the owner from the latest call is shown on
            // completion.
            _ower = owner;
            SetDelay(beginTime);
            Storyboard.SetTarget(DelayInAniamtion, owner);
            Storyboard.SetTargetProperty(DelayInAniamtion, new PropertyPath("Visibility"));
            return DelayInAniamtion;
        }

        public void SetDelay(Duration beginTime)
        {
            DelayInAniamtion.Duration = beginTime;
        }

        public void OnCompleted()
        {
            // Nothing to show until GetDelayInAniamtion has set an owner. An owner collapsed by its
            // run (a by-paragraph wipe under its part masks) stays so until that run restores it.
            if (_ower == null || Equals(_ower.ReadLocalValue(UIElement.VisibilityProperty), Visibility.Collapsed)) return;
            _ower.BeginAnimation(UIElement.VisibilityProperty, null);
            _ower.Visibility = Visibility.Visible;
        }
    }
}
