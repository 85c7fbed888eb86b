/*
 * Moves its owner along a Bezier curve described by Points and Beziers. Before the storyboard is
 * built or the animation is saved, UpdatePath rewrites the inherited Path from those two, so
 * PathAnimation animates and stores the current curve. Loading goes the other way and derives
 * Points and Beziers from the loaded Path.
 */
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Animation;

using Sytazo.Paint.Framework;

namespace Sytazo.Paint.Animation.Effects.Animations
{
    public class CurveAnimation : PathAnimation, IAnimationAnnotation
    {
        public PointCollection Points { get; private set; }
        public BezierInfos Beziers { get; set; }

        internal CurveAnimation()
        {
            Initialize();
        }

        public CurveAnimation(UIElement owner) : base(owner)
        {
            Initialize();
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
            // Points and Beziers are rebuilt from the loaded path, as PolylineAnimation does, so
            // the next UpdatePath keeps that path.
            base.SetSaveInfoData(saveInfo);
            Beziers = new BezierInfos();
            Points = new PointCollection(Path.GetBezierPoints(Beziers));
        }

        private void Initialize()
        {
            Points = new PointCollection();
            Beziers = new BezierInfos();
        }

        /// <summary>
        /// The figures are cleared before adding, so repeated calls replace the curve instead of
        /// stacking copies. The points are passed as a new list built from Points.
        /// </summary>
        private void UpdatePath()
        {
            Path.Figures.Clear();
            Path.AddGeometry(GeometryHelper.GetBezierGeometry(Points.ToList(), Beziers, false, true));
        }

        bool IAnimationAnnotation.IsSupportPreview { get; }
    }
}
