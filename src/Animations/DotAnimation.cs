/*
 * Builds a dot-grid reveal. The owner's OpacityMask becomes a tiled brush with one soft white dot
 * per tile, and a single RectAnimation changes the brush's Viewbox so each dot zooms in or out.
 * OnCompleted removes the animation and restores the earlier mask. Only Effect is added to the
 * save info.
 */
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Animation;
using Sytazo.Paint.Framework.Animations;
using Rect = System.Windows.Rect;

namespace Sytazo.Paint.Animation.Effects.Animations
{
    /// <summary>
    /// 光点动画
    /// </summary>
    public class DotAnimation : DirectAnimation
    {
        internal DotAnimation()
        {
        }
        public DotAnimation(UIElement owner) : base(owner)
        {
        }

        /// <summary>
        /// Gives the tile size in device-independent pixels, 30×30 by default. Every assignment
        /// raises change notification.
        /// </summary>
        private Size _dotSize = new Size(30, 30);
        public Size DotSize
        {
            get => _dotSize;
            set
            {
                _dotSize = value;
                OnPropertyChanged(nameof(DotSize));
            }
        }

        private AnimationEffect _effect;
        public AnimationEffect Effect
        {
            get => _effect;
            set
            {
                if (_effect == value)
                {
                    return;
                }
                _effect = value;
                OnPropertyChanged(nameof(Effect));
            }
        }
        
        private Brush _oldOpacityMask;
        
        protected override void InitializeStoryboard()
        {

            // Each tile shows the Viewbox region of the drawing. The drawing is a unit square
            // filled with a radial gradient using WPF's default centre (0.5,0.5) and radius 0.5.
            // It is white out to offset 0.5, which is 0.25 units from the centre, and fades to
            // transparent at 0.5 units. The Viewbox set here is replaced by the animation's From
            // value while the animation runs.
            var brush = new DrawingBrush
            {
                ViewportUnits = BrushMappingMode.Absolute,
                Viewport = new Rect(.0,.0,DotSize.Width,DotSize.Height),
                ViewboxUnits = BrushMappingMode.Absolute,
                Viewbox = new Rect(-1,-1,2,2),
                TileMode = TileMode.Tile,
                Drawing = new GeometryDrawing
                {
                    Geometry = new RectangleGeometry(new Rect(0,0,1,1)),
                    Brush = new RadialGradientBrush
                    {
                        GradientStops = new GradientStopCollection(new []
                        {
                            new GradientStop
                            {
                                Color = Colors.White,
                                Offset = 0.5,
                            },
                            new GradientStop
                            {
                                Color = Colors.Transparent,
                                Offset = 1,
                            },
                        }),
                    },
            }};
            
            // The mask is saved only when no run is active, so a mid-run rebuild keeps the real
            // original.
            if (!IsAnimating)
                _oldOpacityMask = Owner.OpacityMask;
            Owner.OpacityMask = brush;

            // Worked values: Viewbox (-1,-1,3,3) spans three drawing units, so the dot fills the
            // middle third of each tile and the rest is transparent. (0.49,0.49,0.02,0.02) zooms
            // to within 0.01 units of the centre, all inside the white core, so the whole tile is
            // white. LightToDark goes from the first to the second; any other effect goes the
            // reverse way.
            var from = Effect == AnimationEffect.LightToDark ? new Rect(-1,-1,3,3) : new Rect(0.4900,0.4900,0.0200,0.0200);
            var to = Effect == AnimationEffect.LightToDark ? new Rect(0.4900,0.4900,0.0200,0.0200) : new Rect(-1,-1,3,3);

            var viewboxAnimation = new RectAnimation
            {
                Duration = Duration,
                AccelerationRatio = AccelerationRatio,
                DecelerationRatio = DecelerationRatio,
                From = from,
                To = to,
            };

            Storyboard.SetTarget(viewboxAnimation, Owner);
            // The path targets the Viewbox of the DrawingBrush assigned above, so the mask must
            // stay a DrawingBrush.
            Storyboard.SetTargetProperty(viewboxAnimation,
                new PropertyPath("OpacityMask.(DrawingBrush.Viewbox)"));

            CustomStoryboard.Children.Clear();
            CustomStoryboard.Children.Add(viewboxAnimation);
        }

        protected override void OnCompleted()
        {
            // Clears the mask animation so the saved brush can take effect again.
            Owner.BeginAnimation(UIElement.OpacityMaskProperty, null);
            Owner.OpacityMask = _oldOpacityMask;
            base.OnCompleted();
        }

        protected override AnimationSaveInfo GetSaveInfoData()
        {
            var saveInfo = base.GetSaveInfoData();
            saveInfo.Effect = Effect;
            return saveInfo;
        }

        /// <summary>
        /// Only a saved Effect is applied, then base data.
        /// </summary>
        protected override void SetSaveInfoData(AnimationSaveInfo saveInfo)
        {
            if (saveInfo.Effect.HasValue)
            {
                Effect = saveInfo.Effect.Value;
            }
            base.SetSaveInfoData(saveInfo);
        }
    }
}
