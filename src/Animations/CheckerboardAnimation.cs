/*
 * Reveals or hides the owner element through a tiled checkerboard opacity mask.
 * InitializeStoryboard builds three rectangles inside one 2×2 tile and picks their start and end
 * rects from Effect and Direction. It then puts the mask on Owner and queues three RectAnimations
 * in CustomStoryboard, which grow or shrink those rectangles through indexed property paths. The
 * owner's earlier mask is kept in _oldMaskBrush and put back by OnCompleted. Effect and Direction
 * also travel through the save info, so a restored animation rebuilds the same pattern.
 */
using Sytazo.Paint.Framework.Animations;
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace Sytazo.Paint.Animation.Effects.Animations
{
    public class CheckerboardAnimation : DirectAnimation
    {
        /// <summary>
        /// Effect of animation
        /// </summary>
        public AnimationEffect Effect
        {
            get => _effect;
            set 
            {
                // Raises the change notice only when the value differs, so assigning the same
                // Effect again is silent.
                if(_effect != value)
                {
                    _effect = value;
                    OnPropertyChanged(nameof(Effect));
                }
            }
        }
        AnimationEffect _effect;

        /// <summary>
        /// Direction of animation
        /// </summary>
        public AnimationDirection Direction
        {
            get => _direction;
            set
            {
                if(_direction != value)
                {
                    _direction = value;
                    OnPropertyChanged(nameof(Direction));
                }
            }
        }
        AnimationDirection _direction;

        /// <summary>
        /// The backup of mask in owner
        /// </summary>
        private Brush _oldMaskBrush;

        internal CheckerboardAnimation(){}

        public CheckerboardAnimation(UIElement owner) : base(owner) {}

        protected override void InitializeStoryboard()
        {
            // Rects are in tile cells, where the 2×2 viewbox holds four 1×1 cells. For In, rect 0
            // is the top row, starting at zero width and ending 2 wide. Rects 1 and 2 are the
            // bottom-left and bottom-right cells, starting empty and ending full. rectRate3 to
            // rectRate5 are the end values for rects 0 to 2.
            Rect rectRate0 = new Rect(0, 0, 0, 1);
            Rect rectRate1 = new Rect(0, 1, 0, 1);
            Rect rectRate2 = new Rect(1, 1, 0, 1);
            Rect rectRate3 = new Rect(0, 0, 2, 1);
            Rect rectRate4 = new Rect(0, 1, 1, 1);
            Rect rectRate5 = new Rect(1, 1, 1, 1);

            // Out swaps start and end values, so the same three shapes begin full and shrink to
            // zero width.
            if (Effect == AnimationEffect.Out)
            {
                rectRate0 = new Rect(0, 0, 2, 1);
                rectRate1 = new Rect(0, 1, 1, 1);
                rectRate2 = new Rect(1, 1, 1, 1);
                rectRate3 = new Rect(0, 0, 0, 1);
                rectRate4 = new Rect(0, 1, 0, 1);
                rectRate5 = new Rect(1, 1, 0, 1);
            }

            // Vertical reassigns all six rects and so overrides the horizontal Out values above.
            // The axes are swapped: rect 0 is the left column growing to height 2, and rects 1 and
            // 2 are the top-right and bottom-right cells.
            if (Direction == AnimationDirection.Vertical) 
            {

                rectRate0 = new Rect(0, 0, 1, 0);
                rectRate1 = new Rect(1, 0, 1, 0);
                rectRate2 = new Rect(1, 1, 1, 0);
                rectRate3 = new Rect(0, 0, 1, 2);
                rectRate4 = new Rect(1, 0, 1, 1);
                rectRate5 = new Rect(1, 1, 1, 1);

                if (Effect == AnimationEffect.Out)
                {
                    rectRate0 = new Rect(0, 0, 1, 2);
                    rectRate1 = new Rect(1, 0, 1, 1);
                    rectRate2 = new Rect(1, 1, 1, 1);
                    rectRate3 = new Rect(0, 0, 1, 0);
                    rectRate4 = new Rect(1, 0, 1, 0);
                    rectRate5 = new Rect(1, 1, 1, 0);
                }
            }

            // The child order must match the Children[0], [1] and [2] indices used in the property
            // paths below.
            var checkerRect = new GeometryGroup
            {
                Children = new GeometryCollection()
                {
                    new RectangleGeometry(rectRate0),
                    new RectangleGeometry(rectRate1),
                    new RectangleGeometry(rectRate2)
                }
            };

            // White geometry gives full alpha, and uncovered tile area is transparent. The
            // viewport is 0.2 of the element's bounds, so the 2×2 tile repeats 5 times along each
            // side, making a 10×10 checkerboard.
            var transparentMask = new DrawingBrush
            {
                TileMode = TileMode.Tile,
                Viewbox = new Rect(0, 0, 2, 2),
                ViewboxUnits = BrushMappingMode.Absolute,
                Viewport = new Rect(0, 0, 0.2, 0.2),
                ViewportUnits = BrushMappingMode.RelativeToBoundingBox,
                Drawing = new GeometryDrawing(Brushes.White, null, checkerRect)
            };

            // Saves the owner's mask only on a fresh start, so a rebuild during a run does not
            // record the temporary checker mask as the one to restore.
            if (!IsAnimating)
                _oldMaskBrush = Owner.OpacityMask;
            Owner.OpacityMask = transparentMask;

            double totalSec = Duration.TotalSeconds;

            // No From is set, so each animation starts from the rect just assigned. With In and a
            // 1 s duration, the top row is 1 cell wide at 0.5 s while anim3 has filled the
            // bottom-right cell, which gives a checkerboard. The second half then fills the
            // remaining two cells.
            var anim1 = new RectAnimation
            {
                To = rectRate3,
                Duration = TimeSpan.FromSeconds(totalSec),
                BeginTime = TimeSpan.FromSeconds(0),
                AccelerationRatio = AccelerationRatio,
                DecelerationRatio = DecelerationRatio,
            };

            var anim2 = new RectAnimation
            {
                To = rectRate4,
                Duration = TimeSpan.FromSeconds(totalSec / 2),
                BeginTime = TimeSpan.FromSeconds(totalSec / 2),
                AccelerationRatio = AccelerationRatio,
                DecelerationRatio = DecelerationRatio,
            };

            var anim3 = new RectAnimation
            {
                To = rectRate5,
                Duration = TimeSpan.FromSeconds(totalSec / 2),
                BeginTime = TimeSpan.FromSeconds(0),
                AccelerationRatio = AccelerationRatio,
                DecelerationRatio = DecelerationRatio,
            };

            // For Out, the bottom-left cell empties in the first half and the bottom-right cell in
            // the second, so the half-way frame again leaves diagonal cells.
            if(Effect == AnimationEffect.Out)
            {
                anim2.BeginTime = TimeSpan.FromSeconds(0);
                anim3.BeginTime = TimeSpan.FromSeconds(totalSec / 2);
            }

            Storyboard.SetTarget(anim1, Owner);
            Storyboard.SetTarget(anim2, Owner);
            Storyboard.SetTarget(anim3, Owner);

            // The paths resolve through Owner.OpacityMask, so they depend on the brush, drawing
            // and geometry group structure built above.
            Storyboard.SetTargetProperty(anim1, new PropertyPath("OpacityMask.Drawing.Geometry.Children[0].Rect"));
            Storyboard.SetTargetProperty(anim2, new PropertyPath("OpacityMask.Drawing.Geometry.Children[1].Rect"));
            Storyboard.SetTargetProperty(anim3, new PropertyPath("OpacityMask.Drawing.Geometry.Children[2].Rect"));

            // Clearing first keeps repeated builds from stacking old animations.
            CustomStoryboard.Children.Clear();
            CustomStoryboard.Children.Add(anim1);
            CustomStoryboard.Children.Add(anim2);
            CustomStoryboard.Children.Add(anim3);
        }


        protected override void OnCompleted()
        {
            // Drops any animation on the owner's OpacityMask property, then puts back the mask
            // saved at start.
            Owner.BeginAnimation(UIElement.OpacityMaskProperty, null);
            Owner.OpacityMask = _oldMaskBrush;
            base.OnCompleted();
        }

        protected override AnimationSaveInfo GetSaveInfoData()
        {
            var saveInfo = base.GetSaveInfoData();

            saveInfo.Effect = Effect;
            saveInfo.Direction = Direction;

            return saveInfo;
        }

        protected override void SetSaveInfoData(AnimationSaveInfo saveInfo)
        {
            // Only values present in the save info are applied, through the setters, before the
            // base restores its own data.
            if (saveInfo.Direction.HasValue) Direction = saveInfo.Direction.Value;
            if (saveInfo.Effect.HasValue) Effect = saveInfo.Effect.Value;

            base.SetSaveInfoData(saveInfo);
        }
    }
}
