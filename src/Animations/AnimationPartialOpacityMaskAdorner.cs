/*
 * Shows chosen rectangular parts of a slide element as separate overlay rectangles on the slide's
 * adorner layer. The constructor builds one rectangle for each entry of the partial data's Rect
 * list. Each rectangle is filled with a VisualBrush cropped to that part of the element's child
 * visual, and is stored both in the mask list and in the visual collection that WPF reads through
 * GetVisualChild. UpdatePreviewPosition places every rectangle through its RenderTransform. It
 * runs again whenever the element reports a Bounds or Rotation change, and OnVisualParentChanged
 * keeps that subscription only while the adorner has a visual parent.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Shapes;
using Sytazo.Diagnostics.Annotations;
using Sytazo.Linq;
using Sytazo.Paint.Framework;
using Sytazo.Paint.Framework.Partial;
using Sytazo.Windows.Mathematics.Geometries;

namespace Sytazo.Paint.Animation.Effects.Animations
{
    public class AnimationPartialOpacityMaskAdorner : Adorner
    {
        readonly VisualCollection _visuals;

        private readonly Element _element;

        private readonly ElementPartialData _elementPartial;

        /// <summary>
        /// This list and _elementPartial.Rect run in parallel: index i here is the rectangle built
        /// from Rect[i], and UpdatePreviewPosition pairs them by that index.
        /// </summary>
        private IList<Rectangle> _partOpacityMask = new List<Rectangle>();

        /// <summary>
        /// The delegate is kept in a field so that the same instance can be removed and added again
        /// in OnVisualParentChanged.
        /// </summary>
        private readonly System.ComponentModel.PropertyChangedEventHandler _elementPropertyChanged;

        /// <summary>
        /// The adorner sits on the slide, not on the element, so the masks live in slide
        /// coordinates and must each be offset by the element's Bounds.
        /// </summary>
        public AnimationPartialOpacityMaskAdorner([NotNull] Element adornedElement, [NotNull] Slide slide,ElementPartialData elementPartial) : base(slide)
        {
            if (slide == null)
            {
                throw new ArgumentNullException(nameof(slide));
            }

            this._element = adornedElement ?? throw new ArgumentNullException(nameof(adornedElement));
            this._elementPartial = elementPartial;

            // Only Bounds and Rotation trigger a reposition; other property changes, including
            // Transform, do not, even though UpdatePreviewPosition also reads Element.Transform.
            this._element.PropertyChanged += _elementPropertyChanged = (sender, args) =>
            {
                if (args.PropertyName == nameof(Element.Bounds) || args.PropertyName == nameof(Element.Rotation))
                {
                    this.UpdatePreviewPosition();//更新预览位置（对象的bounds或者旋转属性改变）
                }
            };
            this._visuals = new VisualCollection(this);

            // Rectangles are added in the order of Rect, so indexes in _partOpacityMask match
            // indexes in _elementPartial.Rect.
            _elementPartial.Rect.ForEach(rect =>
            {
                 
                Rectangle r = CreateRectangle(rect);
                    _partOpacityMask.Add(r);
                    this._visuals.Add(r);
            } );//部分遮罩   
            // Places the masks once at construction, before any property change event arrives.
            this.UpdatePreviewPosition();//更新预览位置
        }

                     

        protected override void OnVisualParentChanged(DependencyObject oldParent)
        {
            base.OnVisualParentChanged(oldParent);
            // The masks follow the element only while they are on a layer, so once removed they
            // are neither updated nor kept alive by the element.
            this._element.PropertyChanged -= _elementPropertyChanged;
            if (VisualParent != null)
            {
                this._element.PropertyChanged += _elementPropertyChanged;
            }
        }

        /// <summary>
        /// 创建实现效果的遮罩
        /// </summary>
        /// <returns></returns>
        private  Rectangle CreateRectangle(Rect rect)
        {
            // The viewbox is the part's own rectangle in the child visual's coordinates, and with
            // absolute units and Stretch.None the brush shows exactly that region at natural size;
            // a part at (10, 20) sized 40 by 30 paints the child visual's area from (10, 20) to
            // (50, 50).
            Rect viewBox = new Rect(rect.Location, new Size(rect.Width,rect.Height));
            VisualBrush brush = new VisualBrush(this._element.GetChildrenVisual())
            {
                Stretch = Stretch.None,
                ViewboxUnits = BrushMappingMode.Absolute,
                Viewbox = viewBox
            };
            Rectangle rectangle;
            
          

          
                // Width and Height equal the part size so the rectangle covers the viewbox one to
                // one.
                rectangle = new Rectangle
                {
                    Opacity = 1,
                    Fill = brush,//元素的渲染矩形的
                    Width = rect.Width,
                    Height = rect.Height
                };
             

            
            // Hit testing is off so mouse input falls through the masks to whatever lies beneath
            // them.
            rectangle.IsHitTestVisible = false;//输入是否得到了鼠标的支持

            return rectangle;
        }

        /// <summary>
        /// Returns the live list, not a copy, so callers see and can change the same rectangles
        /// that are drawn.
        /// </summary>
        public IList<Rectangle> GetAllPartOpacityMask
        {
            get { return _partOpacityMask; }
        }

        /// <summary>衡量 测量 </summary>
        /// <param name="constraint">约束.</param>
        /// <returns></returns>
        protected override Size MeasureOverride(Size constraint)
        {
            // The desired size is the largest width and the largest height over all masks, each
            // measured with a very large limit; masks of 40 by 30 and 60 by 10 give 60 by 30, and
            // no masks give 0 by 0.
            Size size = new Size(0, 0);
            
            foreach (var element in this._visuals.OfType<UIElement>())
            {
              
                element.Measure(new Size(short.MaxValue, short.MaxValue));
                if (element.DesiredSize.Width > size.Width)
                {
                    size.Width = element.DesiredSize.Width;
                }
                if (element.DesiredSize.Height > size.Height)
                {
                    size.Height = element.DesiredSize.Height;
                }
            }
            return size;
        }

        /// <summary>安排好的时候覆盖</summary>
        /// <param name="finalSize">最终的大小.</param>
        /// <returns></returns>
        protected override Size ArrangeOverride(Size finalSize)
        {
            foreach (var element in this._visuals.OfType<UIElement>())
            {
                // Every mask is arranged at the origin at its desired size; its position on the
                // slide comes only from the RenderTransform set in UpdatePreviewPosition.
                element.Arrange(new Rect(new Point(), element.DesiredSize));
            }
            return finalSize;
        }

        /// <summary>
        /// 得到视觉子视图
        /// </summary>
        /// <param name="index">指数.</param>
        /// <returns></returns>
        protected override System.Windows.Media.Visual GetVisualChild(int index)
        {
            // GetVisualChild and VisualChildrenCount expose _visuals as the adorner's visual
            // children, which is how WPF lays out and renders the masks.
            return this._visuals[index];
        }

        /// <summary>
        /// 获取视觉子计数
        /// </summary>
        protected override int VisualChildrenCount => this._visuals.Count;

        /// <summary>更新预览地位</summary>
        public  void UpdatePreviewPosition()
        {

            Rect elementBounds = this._element.Bounds;
            //2.7.2 SP2 自定义controls时会中监听事件，引发了Bounds改变，不应该返回
            if (GetDescendantBounds(this._element) == Rect.Empty)
            {
                // When the element's visual children report empty bounds there is nothing laid out
                // to follow, so the masks keep their current transforms.
                return;
            }
            // All masks rotate about the centre of the element's whole Bounds, not their own
            // centres, so the parts turn together as one piece.
            Point rotateCenter = Geometry2D.Center(this._element.Bounds);
            for (int i = 0; i < _partOpacityMask.Count; i++)
            {
                Rectangle partOpacityMask = _partOpacityMask[i];//集合内每个对象，每个对象代表一个部分

                Rect rectPart = _elementPartial.Rect[i];//部分的矩形
                #region  组装变化
                // The offset is the element's position plus the part's position inside it; a part
                // at (10, 20) on an element at (100, 50) is moved to (110, 70).
                TranslateTransform movementTransform = new TranslateTransform
                {
                    //元素该拖动就拖动
                    X = elementBounds.X + rectPart.Location.X,
                    Y = elementBounds.Y + rectPart.Location.Y,
                };
                TransformGroup transform = new TransformGroup();
                RotateTransform rotateTransform = new RotateTransform(this._element.Rotation, rotateCenter.X, rotateCenter.Y);
                // TransformGroup applies its children first to last, so the part is moved into
                // slide coordinates first, then rotated about the element centre, which is also in
                // slide coordinates, then passed through the element's own Transform matrix.
                transform.Children.Add(movementTransform);
                transform.Children.Add(rotateTransform);
                transform.Children.Add(new MatrixTransform(this._element.Transform));
                #endregion
            
                partOpacityMask.RenderTransform = transform;//改变每部分的遮罩transform
                
            }
        }




        //为了兼容movie特效的控件队element外扩Bounds 改变后获取不到改变后的Bounds。 
        /// <summary>
        /// 获取遍历生成树所有子控件的Bounds（Union）
        /// </summary>
        /// <param name="element"></param>
        /// <returns></returns>
        public static Rect GetDescendantBounds(Element element)
        {
            // With no visual children the element's own Bounds are used; otherwise the result is
            // the union of each child's descendant bounds, starting from Rect.Empty, so it stays
            // empty if every child's bounds are empty.
            int childrenCount = VisualTreeHelper.GetChildrenCount(element);
            if (childrenCount == 0)
            {
                return element.Bounds;
            }

            Rect rect = Rect.Empty;
            for (int i = 0; i < childrenCount; i++)
            {
                if (VisualTreeHelper.GetChild(element, i) is Visual child)
                {
                    rect.Union(VisualTreeHelper.GetDescendantBounds(child));
                }
            }
            return rect;
        }

    }
}
