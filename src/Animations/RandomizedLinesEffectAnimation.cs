/*
 * Plays a randomized-lines shader transition in one of two orientations. Direction picks which
 * effect instance becomes TransitionEffect. Each instance is created on first need with a
 * transparent input and then reused, and the base class drives its Progress. Direction is added to
 * the save info and restored through its setter, so a restore also swaps the effect.
 */
using Sytazo.Paint.Animation.Effects.Shaders.Transition;
using Sytazo.Paint.Framework.Animations;
using System.Windows;

namespace Sytazo.Paint.Animation.Effects.Animations
{
    public class RandomizedLinesEffectAnimation : EffectAnimation
    {
        /// <summary>
        /// 动画方向
        /// </summary>
        [AnimationProperty(AnimationProperty.Direction)]
        public AnimationDirection Direction
        {
            get => _direction;
            set
            {
                if(_direction != value)
                {
                    _direction = value;
                    // Swaps the effect before notifying, so listeners see a TransitionEffect that
                    // already matches. A storyboard built afterwards uses the new effect.
                    UpdateEffectDirection(value);
                    OnPropertyChanged(nameof(Direction));
                }
            }
        }

        private AnimationDirection _direction;

        /// <summary>
        /// 用到的水平效果
        /// </summary>
        private RandomizedLinesHorizontalTransitionEffect _horizontalEffect;

        /// <summary>
        /// 用到的垂直效果
        /// </summary>
        private RandomizedLinesVerticalTransitionEffect _verticalEffect;

        internal RandomizedLinesEffectAnimation()
        {
            Initialize();
        }

        public RandomizedLinesEffectAnimation(UIElement owner) : base(owner) 
        {
            Initialize();
        }

        /// <summary>
        /// 初始化动画
        /// </summary>
        private void Initialize()
        {
            // Called directly because the setter skips a value equal to the field's default, which
            // would leave TransitionEffect unset.
            UpdateEffectDirection(Direction);
        }

        /// <summary>
        /// 更新Effect的方向
        /// </summary>
        /// <param name="direction">方向参数</param>
        private void UpdateEffectDirection(AnimationDirection direction)
        {
            // Horizontal gets the horizontal effect, and every other value uses the vertical one.
            if(direction == AnimationDirection.Horizontal)
            {
                // 如果没有实例化，初始化实例
                _horizontalEffect ??= new RandomizedLinesHorizontalTransitionEffect()
                {
                    Input = TransparentBrush,
                };

                TransitionEffect = _horizontalEffect;
            }
            else
            {
                // 如果没有初始化实例，初始化实例
                _verticalEffect ??= new RandomizedLinesVerticalTransitionEffect()
                {
                    Input = TransparentBrush,
                };

                TransitionEffect = _verticalEffect;
            }
        }

        protected override AnimationSaveInfo GetSaveInfoData()
        {
            var saveInfo = base.GetSaveInfoData();

            saveInfo.Direction = Direction;

            return saveInfo;
        }

        protected override void SetSaveInfoData(AnimationSaveInfo saveInfo)
        {
            // Restored through the setter, so the matching effect is installed before the base
            // applies the progress values.
            if(saveInfo.Direction != null) Direction = (AnimationDirection)saveInfo.Direction;
            base.SetSaveInfoData(saveInfo);
        }
    }
}
