/*
 * Moves its owner along straight segments through Points. The inherited Path is rebuilt from
 * Points before the storyboard is built and before saving, and Points is refilled from Path after
 * loading.
 */
using System.Linq;
using System.Windows;
using System.Windows.Media;

using Sytazo.Linq;
using Sytazo.Paint.Framework;

namespace Sytazo.Paint.Animation.Effects.Animations
{
    public class PolylineAnimation : PathAnimation
    {
        public PointCollection Points { get; }

        internal PolylineAnimation()
        {
            Points = new PointCollection();
        }

        public PolylineAnimation(UIElement owner) : base(owner)
        {
            Points = new PointCollection();
        }

        protected override void InitializeStoryboard()
        {
            UpdatePath();
            base.InitializeStoryboard();
        }

        protected override Framework.Animations.AnimationSaveInfo GetSaveInfoData()
        {
            UpdatePath();
            return base.GetSaveInfoData();
        }

        protected override void SetSaveInfoData(Framework.Animations.AnimationSaveInfo saveInfo)
        {
            base.SetSaveInfoData(saveInfo);

            var points = Path.GetPoints();

            Points.Clear();
            points.ForEach(p => { Points.Add(p); });
        }

        /// <summary>
        /// Builds one figure that starts at the first point, with a segment through every point,
        /// the first included. With no points, Path stays empty, which makes
        /// PathAnimation.GoToPlayedState do nothing.
        /// </summary>
        private void UpdatePath()
        {
            Path.Figures.Clear();
            if (!Points.Any())
                return;

            var figure = new PathFigure {StartPoint = Points.First()};
            figure.Segments.Add(new PolyLineSegment {Points = Points});

            Path.Figures.Add(figure);
        }
    }
}
