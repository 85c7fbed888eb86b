/*
 * A two-point polyline animation. StartPoint and EndPoint are mirrored into slots 0 and 1 of the
 * inherited Points, so the path that PolylineAnimation builds is the straight line between them.
 */
using System.Windows;

namespace Sytazo.Paint.Animation.Effects.Animations
{
    public class LineAnimation : PolylineAnimation, IAnimationAnnotation
    {
        private Point _startPoint;
        private Point _endPoint;

        bool IAnimationAnnotation.IsSupportPreview { get; }

        internal LineAnimation()
        {
            Initialize();
        }

        public LineAnimation(UIElement owner) : base(owner)
        {
            Initialize();
        }

        public Point StartPoint
        {
            get { return _startPoint; }
            set
            {
                if (_startPoint != value)
                {
                    _startPoint = value;
                    Points[0] = value;
                    OnPropertyChanged("StartPoint");
                }
            }
        }

        public Point EndPoint
        {
            get { return _endPoint; }
            set
            {
                if (_endPoint != value)
                {
                    _endPoint = value;
                    Points[1] = value;
                    OnPropertyChanged("EndPoint");
                }
            }
        }

        protected override void SetSaveInfoData(Framework.Animations.AnimationSaveInfo saveInfo)
        {
            base.SetSaveInfoData(saveInfo);

            // Loading has already rebuilt Points from the saved path. The fields are copied
            // straight from it, bypassing the setters, so no change notifications are raised.
            _startPoint = Points[0];
            _endPoint = Points[1];
        }

        /// <summary>
        /// Fills both slots with default (0,0) points so the setters can write Points[0] and
        /// Points[1] by index. Both constructors call this after the base constructor has created
        /// Points.
        /// </summary>
        private void Initialize()
        {
            Points.Add(StartPoint);
            Points.Add(EndPoint);
        }
    }
}
