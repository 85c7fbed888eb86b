/*
 * Plays a slide-in shader transition whose look depends on Effect and Orientation. The effect
 * object is created once, at construction. Each InitializeStoryboard call first configures it,
 * putting a transparent brush in as the old image or the input and setting the slide direction. It
 * then lets EffectAnimation install the effect and animate its Progress. Effect is carried through
 * the save info.
 */
using Sytazo.Paint.Framework.Animations;
using System.Windows;
using SlideDirection = Microsoft.Expression.Media.Effects.SlideDirection;

namespace Sytazo.Paint.Animation.Effects.Animations
{
    public class SlideEffectAnimation : EffectAnimation
    {
        /// <summary>
        /// 特效填充过程
        /// </summary>
        protected AnimationEffect Effect
        {
            get => _effect;
            set
            {
                if(_effect != value)
                {
                    _effect = value;
                    OnPropertyChanged(nameof(Effect));
                }
            }
        }

        private AnimationEffect _effect;

        /// <summary>
        /// 特效的方向
        /// </summary>
        public AnimationOrientation Orientation
        {
            get => _orientation;
            set
            {
                if(_orientation != value)
                {
                    _orientation = value;
                    OnPropertyChanged(nameof(Orientation));
                }
            }
        }

        private AnimationOrientation _orientation;

        internal SlideEffectAnimation()
        {
            Initialize();
        }

        public SlideEffectAnimation(UIElement owner) : base(owner) 
        {
            Initialize();
        }

        protected override void InitializeStoryboard()
        {
            // Must run before the base, so the effect the base installs on the element is already
            // configured.
            ApplyEffectAndDirection();
            base.InitializeStoryboard();
        }

        protected override AnimationSaveInfo GetSaveInfoData()
        {
            var saveInfo = base.GetSaveInfoData();

            saveInfo.Effect = Effect;

            return saveInfo;
        }

        protected override void SetSaveInfoData(AnimationSaveInfo saveInfo)
        {
            // Effect is taken from the save info only when present.
            if(saveInfo.Effect != null) 
            {
                Effect = (AnimationEffect)saveInfo.Effect;
            }

            base.SetSaveInfoData(saveInfo);
        }

        /// <summary>
        /// 初始化动画
        /// </summary>
        private void Initialize()
        {
            // The transparent brush is assigned per run in ApplyEffectAndDirection, not here.
            TransitionEffect = new Microsoft.Expression.Media.Effects.SlideInTransitionEffect();
        }

        /// <summary>
        /// 根据条件应用Shader
        /// </summary>
        private void ApplyEffectAndDirection()
        {
            // A hard cast, which throws InvalidCastException if TransitionEffect has been replaced
            // with another type.
            var slideInEffect = (Microsoft.Expression.Media.Effects.SlideInTransitionEffect)(object)TransitionEffect;
            // In makes the old image transparent and Out makes the input transparent; other values
            // change neither.
            switch (Effect)
            {
                case AnimationEffect.In:
                    TransitionEffect.OldImage = TransparentBrush;
                    break;
                case AnimationEffect.Out:
                    TransitionEffect.Input = TransparentBrush;
                    break;
                default:
                    break;
            }
            // Diagonal orientations collapse to vertical slides: LeftTop and LeftBottom slide top
            // to bottom, and RightTop and RightBottom slide bottom to top. Unlisted values keep
            // the previous direction.
            switch (Orientation)
            {
                case AnimationOrientation.Right:
                    slideInEffect.SlideDirection = SlideDirection.LeftToRight;
                    break;
                case AnimationOrientation.Left:
                    slideInEffect.SlideDirection = SlideDirection.RightToLeft;
                    break;
                case AnimationOrientation.LeftTop:
                case AnimationOrientation.LeftBottom:
                    slideInEffect.SlideDirection = SlideDirection.TopToBottom;
                    break;
                case AnimationOrientation.RightTop:
                case AnimationOrientation.RightBottom:
                    slideInEffect.SlideDirection = SlideDirection.BottomToTop;
                    break;
                default:
                    break;
            }
        }
    }
}
