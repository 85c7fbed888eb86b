/*
 * Reveals its owner through a star-shaped opacity mask that grows from StartSize to EndSize. The
 * mask is an ImageBrush of a packaged star image whose relative ScaleTransform is animated. Each
 * size is therefore turned into a scale factor by dividing it by the image's own size, StarSize.
 * EndSize starts at 100 by 100 and is replaced by the owner's actual size at construction when the
 * owner is a FrameworkElement. OnCompleted drops the mask animation and restores the owner's
 * previous mask.
 */
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;

namespace Sytazo.Paint.Animation.Effects.Animations
{
    public class StarAnimation : DirectAnimation
    {
        private Size _start = new Size{Height = 0.0, Width = 0.0};
        private Size _end = new Size{Height = 100.0, Width = 100.0};

        private BitmapImage _starImage;
        private Brush _oldOpacityMask;

        public Sytazo.Storage.Standard.Size StartSize
        {
            get { return _start; }
            set
            {
                _start = value;
                OnPropertyChanged("StartSize");
            }
        }
        public Sytazo.Storage.Standard.Size EndSize
        {
            get { return _end; }
            set
            {
                _end = value;
                OnPropertyChanged("EndSize");
            }
        }
        public Sytazo.Storage.Standard.Size StarSize { get; private set; }

        internal StarAnimation()
        {
            // With no owner here, EndSize keeps its 100 by 100 default.
            Initialize(null);
        }

        public StarAnimation(UIElement owner) : base(owner)
        {
            Initialize(owner);
        }

        protected override void InitializeStoryboard()
        {
            // Centering the scale at 0.5,0.5 makes the star grow from the middle of the owner
            // rather than from its top-left corner.
            var opacityBrush = new ImageBrush{ImageSource = _starImage, RelativeTransform = new ScaleTransform{CenterX = 0.5, CenterY = 0.5}};

            // Recorded only when not already animating, so a restart doesn't keep the star brush
            // as the mask to restore.
            if (!IsAnimating)
                _oldOpacityMask = Owner.OpacityMask;
            Owner.OpacityMask = opacityBrush;

            // With a star image 200 wide, a StartSize width of 0 and an EndSize width of 100
            // animate ScaleX from 0 to 0.5.
            var animationX = new DoubleAnimation
            {
                Duration = Duration,
                From = StartSize.Width / StarSize.Width,
                To = EndSize.Width / StarSize.Width,
                AccelerationRatio = AccelerationRatio,
                DecelerationRatio = DecelerationRatio,
            };

            var animationY = new DoubleAnimation
            {
                Duration = Duration,
                From = StartSize.Height / StarSize.Height,
                To = EndSize.Height / StarSize.Height,
                AccelerationRatio = AccelerationRatio,
                DecelerationRatio = DecelerationRatio,
            };

            Storyboard.SetTarget(animationX, Owner);
            Storyboard.SetTargetProperty(animationX, new PropertyPath("OpacityMask.RelativeTransform.(ScaleTransform.ScaleX)"));

            Storyboard.SetTarget(animationY, Owner);
            Storyboard.SetTargetProperty(animationY, new PropertyPath("OpacityMask.RelativeTransform.(ScaleTransform.ScaleY)"));

            CustomStoryboard.Children.Clear();
            CustomStoryboard.Children.Add(animationX);
            CustomStoryboard.Children.Add(animationY);
        }

        protected override void OnCompleted()
        {
            Owner.BeginAnimation(UIElement.OpacityMaskProperty, null);
            Owner.OpacityMask = _oldOpacityMask;

            base.OnCompleted();
        }

        protected override Framework.Animations.AnimationSaveInfo GetSaveInfoData()
        {
            var saveInfo = base.GetSaveInfoData();
            saveInfo.StartSize = StartSize;
            saveInfo.EndSize = EndSize;
            return saveInfo;
        }

        protected override void SetSaveInfoData(Framework.Animations.AnimationSaveInfo saveInfo)
        {
            StartSize = saveInfo.StartSize;
            EndSize = saveInfo.EndSize;
            base.SetSaveInfoData(saveInfo);
        }

        private void Initialize(UIElement owner)
        {
            _starImage = new BitmapImage(Global.MakePackUri("Effects/Animations/Resources/Star.png"));

            // StarSize is set only here, from the loaded image's Width and Height, so it stays
            // fixed for the animation's life.
            StarSize = new Size(_starImage.Width, _starImage.Height);

            var element = owner as FrameworkElement;
            if (element != null)
                EndSize = new Size(element.ActualWidth, element.ActualHeight);
        }
    }
}
