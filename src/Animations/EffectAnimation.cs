/*
 * Base for animations that play a shader transition on an element. A subclass assigns
 * TransitionEffect, and InitializeStoryboard puts it on EffectElement, saving the element's
 * previous effect. It then adds one DoubleAnimation that drives the effect's Progress from
 * StartProgress to EndProgress. OnCompleted restores the saved effect. The progress range is set
 * to 0 to 1 during construction and is carried through the save info.
 */
using Sytazo.Paint.Framework.Animations;
using Microsoft.Xaml.Behaviors.Media;
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Effects;

namespace Sytazo.Paint.Animation.Effects.Animations
{
    /// <summary>
    /// 使用Shader特效执行的动画基类
    /// </summary>
    public abstract class EffectAnimation : DirectAnimation
    {
        /// <summary>
        /// 动画的起始进度
        /// </summary>
        protected double StartProgress
        {
            get => _startProgress;
            set 
            {
                // Values outside 0 to 1 fall back to 0 instead of being clamped, so 1.5 and -0.2
                // both become 0.
                if(value<0 || value > 1)
                {
                    value = _defaultStartProgress;
                }

                _startProgress = value;
                OnPropertyChanged("StartProgress");
            }
        }

        private readonly double _defaultStartProgress = 0.0;
        private double _startProgress;

        /// <summary>
        /// 动画的结束进度
        /// </summary>
        protected double EndProgress
        {
            get => _endProgress;
            set 
            {
                // Only negatives are rejected, falling back to 1. Values above 1, such as 1.5, are
                // kept as given.
                if(value < 0)
                {
                    value = _defaultEndProgress;
                }

                _endProgress = value;
                OnPropertyChanged("EndProgress");
            }
        }

        private readonly double _defaultEndProgress = 1.0f;
        private double _endProgress;

        /// <summary>
        /// 使用的特效
        /// </summary>
        protected TransitionEffect TransitionEffect { get; set; }

        /// <summary>
        /// 特效使用到的UIElement
        /// </summary>
        protected UIElement EffectElement
        {
            // Falls back to Owner while no element has been set, and assigning null restores that
            // fallback.
            get { return _effectElement ?? Owner; }
            set { _effectElement = value; }
        }

        private UIElement _effectElement;

        /// <summary>
        /// 用于特效填充的透明画刷
        /// </summary>
        protected ImageBrush TransparentBrush 
        { 
            get 
            {
                // Each read builds a new ImageBrush over a new BitmapImage, so callers get
                // separate instances.
                return new ImageBrush
                    (new System.Windows.Media.Imaging.BitmapImage(Global.MakePackUri("Effects/Animations/Resources/Transparent.png"))); 
            }
        }

        private Effect _oldEffect;

        /// <summary>
        /// Runs before any subclass constructor body, so subclasses already have the default
        /// progress range when they set their effect.
        /// </summary>
        protected EffectAnimation()
        {
            Initialize();
        }

        protected EffectAnimation(UIElement owner) : base(owner)
        { 
            Initialize();
        }

        protected override void InitializeStoryboard()
        {
            // A subclass must assign TransitionEffect before the storyboard is built.
            if(TransitionEffect == null)
            {
                throw new InvalidOperationException("TransitionEffect is null");
            }

            // The previous effect is saved only when not already animating, so a rebuild mid-run
            // keeps the real original.
            if (!IsAnimating)
                _oldEffect = EffectElement.Effect;
            EffectElement.Effect = TransitionEffect;

            var anim = new DoubleAnimation
            {
                Duration = Duration,
                From = StartProgress,
                To = EndProgress,
                AccelerationRatio = AccelerationRatio,
                DecelerationRatio = DecelerationRatio,
            };

            Storyboard.SetTarget(anim, EffectElement);
            // The path resolves Effect.Progress on EffectElement, which now holds
            // TransitionEffect.
            Storyboard.SetTargetProperty(anim, new PropertyPath("Effect.Progress"));

            CustomStoryboard.Children.Clear();
            CustomStoryboard.Children.Add(anim);
        }

        protected override void OnCompleted()
        {
            // Removes any animation on the element's Effect property before putting the saved
            // effect back.
            EffectElement.BeginAnimation(UIElement.EffectProperty, null);
            EffectElement.Effect = _oldEffect;
            base.OnCompleted();
        }

        protected override AnimationSaveInfo GetSaveInfoData()
        {
            var saveInfo = base.GetSaveInfoData();

            saveInfo.Start = StartProgress;
            saveInfo.End = EndProgress;

            return saveInfo;
        }

        protected override void SetSaveInfoData(AnimationSaveInfo saveInfo)
        {
            // Saved values pass through the setters, so out-of-range numbers get the same
            // fallbacks.
            if (saveInfo.Start != null) StartProgress = (double)saveInfo.Start;
            if (saveInfo.End != null) EndProgress = (double)saveInfo.End;
            
            base.SetSaveInfoData(saveInfo);
        }

        private void Initialize() 
        {
            StartProgress = _defaultStartProgress;
            EndProgress = _defaultEndProgress;
        }
    }
}
