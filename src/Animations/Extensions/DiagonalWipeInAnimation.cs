/*
 * A wipe-in effect that runs diagonally to the right by default. When Sequence is ByParagraph and
 * the owner element has a line adapter with at least one part rect, it hides the element and
 * reveals an adorner of per-part masks one after another. InitializeStoryboard chooses between
 * that path and the base wipe, and InitializePartOpacityMaskStoryboard fills CustomStoryboard with
 * two offset animations per mask. OnCompleted removes the mask adorners and restores the
 * visibility saved in _oldVisibility. Sequence is saved as its enum name and parsed back on load,
 * falling back to All.
 */
namespace Sytazo.Paint.Animation.Effects.Animations.Extensions
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using System.Windows.Documents;
    using System.Windows.Media;
    using System.Windows.Media.Animation;
    using System.Windows.Shapes;

    using Sytazo.Diagnostics.Annotations;
    using Sytazo.Linq;
    using Sytazo.Paint.Framework;
    using Sytazo.Paint.Framework.Animations;
    using Sytazo.Paint.Framework.Partial;

    public class DiagonalWipeInAnimation : WipeAnimation
    {
        /// <summary>
        /// True only when Sequence equals ByParagraph; a null Sequence compares false, so null
        /// behaves like a whole-element wipe.
        /// </summary>
        private bool IsByParagraphAnimation => Sequence == AnimationSequence.ByParagraph;

        /// <summary>
        /// Stays null unless Initialize finds a line adapter, the property is set, or
        /// SetSaveInfoData assigns it.
        /// </summary>
        private AnimationSequence? _sequence;

        /// <summary>
        ///     动画序列，按段落时启用分段遮罩动画效果
        /// </summary>
        [AnimationProperty(AnimationProperty.Sequence)]
        public AnimationSequence? Sequence
        {
            get => _sequence;
            set
            {
                _sequence = value;
                // Change notification is raised on every set, even when the value is unchanged.
                OnPropertyChanged(nameof(Sequence));
            }
        }

        internal DiagonalWipeInAnimation()
        {
            Initialize();
        }

        public DiagonalWipeInAnimation(UIElement owner) : base(owner)
        {
            Initialize();
        }

        private void Initialize()
        {
            Effect            = AnimationEffect.In;
            Orientation       = AnimationOrientation.DiagonalRight;
            // If Owner is not an Element here, Sequence stays null. GetElementLineAdapter throws
            // when the element has no Slide or the Slide has no Parent, and the cast fails if that
            // parent is not a Board, so construction fails in those cases.
            if (Owner is Element element && GetElementLineAdapter(element) != null)
            {
                Sequence = AnimationSequence.All;
            }
        }

        /// <summary>
        /// Resolves the adapter through the partial adapter manager of the Board that holds the
        /// element's Slide. A null result is treated by both callers as meaning the element cannot
        /// be split into parts.
        /// </summary>
        private ElementLineAdapter? GetElementLineAdapter([NotNull] Element element)
        {
            if (element == null)
            {
                throw new ArgumentNullException(nameof(element));
            }

            return ElementPartAdapterManager
                   .GetElementPartAdapterManager((Board)((Slide.GetSlide(element) ?? throw new InvalidOperationException("Can't find Slide")).Parent
                                              ?? throw new InvalidOperationException("Can't find Board")))
                   .GetAdapterByElementType<ElementLineAdapter>(element);
        }

        /// <summary>
        /// Element visibility captured before the paragraph path collapses the element; OnCompleted
        /// writes it back.
        /// </summary>
        private Visibility _oldVisibility;

        protected override void InitializeStoryboard()
        {
            if (!(Owner is Element element))
            {
                throw new ArgumentException("Owner isn't element! Owner: " + Owner?.GetType().FullName);
            }

            // Unlike Initialize, this path checks for a missing Slide first and falls back to the
            // base wipe instead of throwing.
            Slide? slide = Slide.GetSlide(element);
            if (slide != null)
            {
                var elementLineAdapter = GetElementLineAdapter(element);
                // 如果可以获取到Slide，并且这个element可以获取到adapter，并且要素是段落动画才走段落那边Storyboard的获取逻辑
                if (IsByParagraphAnimation
                 && elementLineAdapter != null)
                {
                    ElementPartialData elementPartialData = elementLineAdapter.GetPartCollection(element);
                    // An empty part collection also falls back to the base wipe, and the element
                    // is not hidden.
                    if (elementPartialData.Rect.Count > 0)
                    {
                        // 除去当前要素，因为要把遮罩组合放进来，当前要素无需存在了
                        if (!IsAnimating)
                            _oldVisibility = element.Visibility;
                        element.Visibility = Visibility.Collapsed;
                        AnimationPartialOpacityMaskAdorner opacityMaskAdorner = new(element, slide, elementPartialData);
                        // 添加附加项
                        slide.GetOuterLayer()?.Add(opacityMaskAdorner);
                        // 初始化Storyboard
                        InitializePartOpacityMaskStoryboard(opacityMaskAdorner, elementPartialData);
                        // Returning here skips base.InitializeStoryboard, so only the per-part
                        // storyboard is built.
                        return;
                    }
                }
            }

            // 不走段落动画情况下，以基类自己处理
            base.InitializeStoryboard();
        }

        private void InitializePartOpacityMaskStoryboard(AnimationPartialOpacityMaskAdorner opacityMaskAdorner, ElementPartialData partialData)
        {
            IList<Rectangle> opacityMasks = opacityMaskAdorner.GetAllPartOpacityMask;
            // Part order is reversed only when the layout direction equals the orientation for
            // RTL, LTR, LBT or RBT. With the default DiagonalRight orientation no pair matches and
            // masks play in adorner order.
            if (partialData.Direction == LayoutDirection.RTL && Orientation == AnimationOrientation.RTL
             || (partialData.Direction == LayoutDirection.LTR && Orientation == AnimationOrientation.LTR || partialData.Direction == LayoutDirection.LBT && Orientation == AnimationOrientation.LBT || partialData.Direction == LayoutDirection.RBT && Orientation == AnimationOrientation.RBT))
            {
                opacityMasks = opacityMaskAdorner.GetAllPartOpacityMask.Reverse().ToList();
            }
            // 获取每个分段动画的duration，通过总时长除以分段数
            double singleDuration = Duration.TotalMilliseconds / opacityMaskAdorner.GetAllPartOpacityMask.Count;
            // Clearing first keeps repeated initialisation from stacking animations from an
            // earlier run.
            CustomStoryboard.Children.Clear();
            for (var index = 0; index < opacityMasks.Count; index++)
            {
                Rectangle opacityMask = opacityMasks[index];
                // 为一个OpacityMask创建偏移量动画
                GradientStop gradientStop1 = new(Colors.White, 0);
                GradientStop gradientStop2 = new(Colors.Transparent, 0);
                LinearGradientBrush linearGradientBrush = new()
                                                           {
                                                               GradientStops =
                                                               {
                                                                   gradientStop1,
                                                                   gradientStop2
                                                               }
                                                           };
                // OpacityMask那里创建线性渐变刷子在调用分段动画方法，避免在一个方法里不停地中通过赋值生成新刷子
                ApplyOrientation(linearGradientBrush);
                // The storyboard paths below address GradientStops[0] and [1], so they rely on
                // this brush being the mask and on white being added before transparent.
                opacityMask.OpacityMask = linearGradientBrush;
                // Example with 250 ms parts and index 2: the transparent stop runs 500–750 ms and
                // the white stop 550–800 ms. The last part's white stop therefore ends 50 ms after
                // the nominal Duration.
                DoubleAnimation animation1 = new DoubleAnimation
                                             {
                                                 From         = 0,
                                                 To           = 1,
                                                 BeginTime    = TimeSpan.FromMilliseconds(50 + singleDuration * index),
                                                 Duration     = TimeSpan.FromMilliseconds(singleDuration),
                                                 AccelerationRatio = AccelerationRatio,
                                                 DecelerationRatio = DecelerationRatio
                                             }
                                           , animation2 = new DoubleAnimation
                                                          {
                                                              From         = 0,
                                                              To           = 1,
                                                              BeginTime    = TimeSpan.FromMilliseconds(singleDuration * index),
                                                              Duration     = TimeSpan.FromMilliseconds(singleDuration),
                                                              AccelerationRatio = AccelerationRatio,
                                                              DecelerationRatio = DecelerationRatio,
                                                          };
                Storyboard.SetTarget(animation1, opacityMask);
                Storyboard.SetTargetProperty(animation1, new PropertyPath("OpacityMask.GradientStops[0].Offset"));
                Storyboard.SetTarget(animation2, opacityMask);
                Storyboard.SetTargetProperty(animation2, new PropertyPath("OpacityMask.GradientStops[1].Offset"));
                // Each mask adds exactly two animations, so the storyboard holds twice the mask
                // count.
                CustomStoryboard.Children.Add(animation1);
                CustomStoryboard.Children.Add(animation2);
            }
        }

        protected override void OnCompleted()
        {
            // Cleanup runs whenever Sequence is ByParagraph, whichever storyboard path was taken.
            if (IsByParagraphAnimation)
            {
                if (!(Owner is Element element))
                {
                    throw new ArgumentException("Owner isn't element! Owner: " + Owner?.GetType().FullName);
                }

                Slide?         slide         = Slide.GetSlide(element);
                AdornerLayer?  adornerLayer  = slide?.GetOuterLayer();
                // A missing slide or layer leaves this null, so nothing is removed. A non-null
                // layer implies a non-null slide, which the null-forgiving operator relies on.
                IEnumerable<AnimationPartialOpacityMaskAdorner>? maskAdorners = adornerLayer?.GetAdorners(slide!)?.OfType<AnimationPartialOpacityMaskAdorner>();
                
                // 动画完成时移除遮罩
                maskAdorners?.ForEach(adorner => { adornerLayer!.Remove(adorner); });
                // 恢复自身可见性
                element.Visibility = _oldVisibility;
            }

            // Base completion runs after the cleanup in both the paragraph and whole-element
            // cases.
            base.OnCompleted();
        }

        #region SaveData

        protected override AnimationSaveInfo GetSaveInfoData()
        {
            AnimationSaveInfo saveInfo = base.GetSaveInfoData();
            // A null Sequence is written as an empty string, because Nullable<T>.ToString returns
            // "" when it has no value.
            saveInfo.AnimationSequence = Sequence.ToString();
            return saveInfo;
        }

        protected override void SetSaveInfoData(AnimationSaveInfo saveInfo)
        {
            // An empty or unrecognised string loads as All. Sequence is assigned before the base
            // state is restored.
            Sequence = Enum.TryParse(saveInfo.AnimationSequence, out AnimationSequence animationSequence) ? animationSequence : AnimationSequence.All;
            base.SetSaveInfoData(saveInfo);
        }

        #endregion
    }
}
