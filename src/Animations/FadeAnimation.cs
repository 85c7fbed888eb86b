/*
 * Animates the owner's Opacity from StartOpacity to EndOpacity in a single DoubleAnimation, going
 * from 0 to 1 by default. The opacity the element had before the run is saved at start and written
 * back by OnCompleted, so the end value is not kept after completion. Both opacities are clamped
 * to 0–1 and carried through the save info.
 */
using System;
using System.Windows;
using System.Windows.Media.Animation;
using Sytazo.Paint.Framework.Animations;

namespace Sytazo.Paint.Animation.Effects.Animations
{
    public class FadeAnimation : DirectAnimation
    {
        /// <summary>
        /// 起始透明度 0-1.
        /// </summary>
        public double StartOpacity 
        {
            get => _startOpacity;
            set 
            {
                // Compares with the stored value before clamping. Setting 1.4 stores 1 and raises
                // the notice even when 1 was already stored, while setting the current value again
                // does nothing.
                if (Math.Abs(_startOpacity - value) > double.Epsilon)
                {
                    if (value < 0)
                    {
                        _startOpacity = 0;
                    }
                    else if (value > 1)
                    {
                        _startOpacity = 1;
                    }
                    else
                    {
                        _startOpacity = value;
                    }
                    OnPropertyChanged(nameof(StartOpacity));
                }
            }
        }

        /// <summary>
        /// 结束透明度 0-1. 默认1
        /// </summary>
        [AnimationProperty(AnimationProperty.Transparency)]
        public double EndOpacity 
        {
            get => _endOpacity;
            set 
            {
                // Same clamping as StartOpacity: -0.3 stores 0 and 2 stores 1.
                if (Math.Abs(_endOpacity - value) > double.Epsilon)
                {
                    if (value < 0)
                    {
                        _endOpacity = 0;
                    }
                    else if (value > 1)
                    {
                        _endOpacity = 1;
                    }
                    else
                    {
                        _endOpacity = value;
                    }
                    OnPropertyChanged(nameof(EndOpacity));
                }
            } 
        }

        /// <summary>
        /// These defaults make an unconfigured fade go from invisible to fully opaque.
        /// </summary>
        private double _startOpacity = 0;
        private double _endOpacity = 1;
        private double _oldOpacity;

        internal FadeAnimation() { }

        public FadeAnimation(UIElement owner) : base(owner) { }

        protected override void InitializeStoryboard()
        {
            // Saved only on a fresh start, so a rebuild during a run does not record a
            // mid-animation opacity.
            if (!IsAnimating)
                _oldOpacity = Owner.Opacity;

            var anim = new DoubleAnimation
            {
                Duration = Duration,
                From = StartOpacity,
                To = EndOpacity,
                AccelerationRatio = AccelerationRatio,
                DecelerationRatio = DecelerationRatio,
            };

            Storyboard.SetTarget(anim, Owner);
            Storyboard.SetTargetProperty(anim, new PropertyPath("Opacity"));

            CustomStoryboard.Children.Clear();
            CustomStoryboard.Children.Add(anim);
        }

        protected override void OnCompleted()
        {
            // Removing the animation first lets the plain assignment take effect. For example, an
            // element at 0.8 that fades from 0 to 1 ends back at 0.8.
            Owner.BeginAnimation(UIElement.OpacityProperty, null);
            Owner.Opacity = _oldOpacity;
            base.OnCompleted();
        }

        protected override AnimationSaveInfo GetSaveInfoData()
        {
            var saveInfo = base.GetSaveInfoData();

            saveInfo.Start = StartOpacity;
            saveInfo.End = EndOpacity;

            return saveInfo;
        }

        protected override void SetSaveInfoData(AnimationSaveInfo saveInfo)
        {
            // Values pass through the setters, so saved values are clamped again.
            if (saveInfo.Start != null) StartOpacity = (double)saveInfo.Start;
            if (saveInfo.End != null) EndOpacity = (double)saveInfo.End;
            
            base.SetSaveInfoData(saveInfo);
        }
    }
}
