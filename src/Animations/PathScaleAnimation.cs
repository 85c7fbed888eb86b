using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace Sytazo.Paint.Animation.Effects.Animations
{
    /// <summary>
    /// Moves the owner along Path as PathAnimation does and, over the same time, scales it from
    /// StartScale to EndScale about its own centre.
    /// </summary>
    public abstract class PathScaleAnimation : PathAnimation
    {
        public Size StartScale { get; set; }

        public Size EndScale { get; set; }

        internal PathScaleAnimation()
        {
        }

        protected PathScaleAnimation(UIElement owner) : base(owner)
        {
        }

        protected override void InitializeStoryboard()
        {
            base.InitializeStoryboard();

            // The scale goes first in the base's group, so the element is scaled about its own
            // centre before it is moved and placed. The base's translation moves from index 0 to
            // 1, and its animations are pointed there.
            var scaleTransform = new ScaleTransform
            {
                CenterX = Owner.RenderSize.Width / 2,
                CenterY = Owner.RenderSize.Height / 2,
            };
            ((TransformGroup)Owner.RenderTransform).Children.Insert(0, scaleTransform);
            foreach (var child in CustomStoryboard.Children)
            {
                var path = Storyboard.GetTargetProperty(child).Path.Replace("Children)[0]", "Children)[1]");
                Storyboard.SetTargetProperty(child, new PropertyPath(path));
            }

            CustomStoryboard.Children.Add(CreateScaleAnimation(StartScale.Width, EndScale.Width, "ScaleX"));
            CustomStoryboard.Children.Add(CreateScaleAnimation(StartScale.Height, EndScale.Height, "ScaleY"));
        }

        private DoubleAnimation CreateScaleAnimation(double from, double to, string property)
        {
            var animation = new DoubleAnimation
            {
                From = from,
                To = to,
                Duration = Duration,
                AccelerationRatio = AccelerationRatio,
                DecelerationRatio = DecelerationRatio,
            };
            Storyboard.SetTarget(animation, Owner);
            Storyboard.SetTargetProperty(animation,
                new PropertyPath($"(UIElement.RenderTransform).(TransformGroup.Children)[0].(ScaleTransform.{property})"));
            return animation;
        }
    }
}
