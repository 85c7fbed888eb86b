/*
 * Combines a scale and a 720-degree rotation as two children of a composed animation, run together
 * by the composite. Effect chooses whether the scale grows from 0 to 1 (Appear) or shrinks from 1
 * to 0 (Vanishing). On every property change the base class first copies same-named properties to
 * the children, then the centre is pushed again: the scale gets it in board coordinates, the
 * rotation relative to the owner. The constructor with an owner builds the children; the
 * parameterless one builds none, and after SetSaveInfoData the two references point at the
 * restored children.
 */
using System.ComponentModel;
using System.Linq;
using System.Windows;
using Sytazo.Paint.Animation.Storage;
using Sytazo.Paint.Framework.Animations;
using Point = System.Windows.Point;

namespace Sytazo.Paint.Animation.Effects.Animations
{
    /// <summary>
    /// 缩放旋转动画
    /// </summary>
    public class RotationScaleAnimation : ComposedAnimation
    {
        private Point _center;
        private AnimationEffect _effect;

        /// <summary>
        /// 旋转中心点
        /// </summary>
        public Point Center
        {
            get { return _center; }
            set
            {
                // Unlike Effect, raises a change on every set, so each assignment re-applies the
                // centre to both children.
                _center = value;
                OnPropertyChanged(nameof(Center));
            }
        }

        /// <summary>
        /// 缩效果
        /// </summary>
        public AnimationEffect Effect
        {
            get { return _effect; }
            set
            {
                if (_effect != value)
                {
                    // Applied to the scale child before the field changes; ApplyEffect does
                    // nothing while no scale child exists.
                    ApplyEffect(value);
                    _effect = value;
                    OnPropertyChanged(nameof(Effect));
                }
            }
        }

        protected ScaleAnimation ScaleAnimation { get; private set; }

        protected RotationAnimation RotationAnimation { get; private set; }

        internal RotationScaleAnimation()
        {
        }

        public RotationScaleAnimation(UIElement owner) : base(owner)
        {
            Initialize(owner);
        }

        /// <summary>
        /// Re-applies the centre after the base class has copied same-named properties to the
        /// children.
        /// </summary>
        protected override void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base.OnPropertyChanged(sender, e);
            ApplyCenter();
        }

        private void ApplyCenter()
        {
            // The scale applies after the element's placement, so its centre is converted to board
            // coordinates; this needs the children's owner.
            ScaleAnimation.ScaleCenter = RotationAnimation.TransformPointOwnerToBoard(Center);
            // The rotation centre stays relative to the owner; RotationAnimation converts it.
            RotationAnimation.RotationCenter = Center;
        }

        protected override AnimationSaveInfo GetSaveInfoData()
        {
            var saveInfo = base.GetSaveInfoData();
            // Center is converted to the storage point type; Effect is saved alongside it.
            saveInfo.Center = (Sytazo.Storage.Standard.Point) Center;
            saveInfo.Effect = Effect;
            return saveInfo;
        }

        protected override void SetSaveInfoData(AnimationSaveInfo saveInfo)
        {
            // Center and Effect are restored before the children; base.SetSaveInfoData then clears
            // and rebuilds Children.
            Center = (Point) saveInfo.Center;
            if (saveInfo.Effect != null)
            {
                Effect = saveInfo.Effect.Value;
            }

            base.SetSaveInfoData(saveInfo);
            // The restored children replace the ones built in Initialize.
            ScaleAnimation = Children.OfType<ScaleAnimation>().FirstOrDefault();
            // Takes the first restored child of each type, or null if there is none.
            RotationAnimation = Children.OfType<RotationAnimation>().FirstOrDefault();
        }

        /// <summary>
        /// Duration and ratios are copied from the composite when built; later changes reach the
        /// children through the base property forwarding. Owner and centre are set only when an
        /// owner is given.
        /// </summary>
        private void Initialize(UIElement owner)
        {
            ScaleAnimation = new ScaleAnimation()
            {
                StartScale = new Size(0, 0),
                EndScale = new Size(1, 1),
                Duration = Duration,
                ScaleCenter = Center,
                AccelerationRatio = AccelerationRatio,
                DecelerationRatio = DecelerationRatio,
            };
            RotationAnimation = new RotationAnimation()
            {
                StartAngle = 0,
                EndAngle = 720,
                Duration = Duration,
                AccelerationRatio = AccelerationRatio,
                DecelerationRatio = DecelerationRatio,
            };
            ApplyEffect(Effect);
            if (owner != null)
            {
                ScaleAnimation.Owner = owner;
                RotationAnimation.Owner = owner;
                ApplyCenter();
            }

            // Children ends up holding exactly these two, scale first.
            Children.Clear();
            Children.Add(ScaleAnimation);
            Children.Add(RotationAnimation);
        }

        /// <summary>
        /// Effects other than Appear and Vanishing leave the scale's range unchanged.
        /// </summary>
        private void ApplyEffect(AnimationEffect effect)
        {
            if (ScaleAnimation == null)
            {
                return;
            }

            switch (effect)
            {
                case AnimationEffect.Appear:
                    ScaleAnimation.StartScale = new Size(0, 0);
                    ScaleAnimation.EndScale = new Size(1, 1);
                    break;
                case AnimationEffect.Vanishing:
                    ScaleAnimation.StartScale = new Size(1, 1);
                    ScaleAnimation.EndScale = new Size(0, 0);
                    break;
            }
        }
    }
}
