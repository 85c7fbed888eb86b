/*
 * Adds slide extension methods that find the slide's SlideAnimationExtension, creating it and
 * adding it to the slide's extensions on first use, then pass reads and moves of the animation
 * list to it.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Sytazo.Paint.Framework;
using Sytazo.Paint.Framework.Animations;

namespace Sytazo.Paint.Animation.Effects.Animations
{
    public static class SlideExtensions
    {
        public static ReadOnlyObservableCollection<IAnimation> GetAnimations(this Slide slide)
        {
            // A live read-only view; reorder it through MoveAnimation or MoveAnimations.
            return GetExtension(slide).Animations;
        }


        /// <summary>
        /// 通过动画列表移动动画。
        /// </summary>
        /// <param name="slide">指定的页。</param>
        /// <param name="oldIndex">移动动画前位于列表中的动画的索引。</param>
        /// <param name="newIndex">移动动画后应位于列表中的动画的索引。</param>
        public static void MoveAnimation(this Slide slide, int oldIndex, int newIndex)
        {
            // Throws ArgumentOutOfRangeException when either index lies outside the list; newIndex
            // must also be below the count.
            GetExtension(slide).MoveAnimation(oldIndex, newIndex);
        }

        /// <summary>
        /// 通过动画列表移动一或多个动画。
        /// </summary>
        /// <param name="slide">指定的页。</param>
        /// <param name="oldIndexes">移动的动画初始的索引列表。</param>
        /// <param name="newIndex">新的位置。</param>
        /// <remarks>
        /// 根据oldIndexes决定移动的动画的个数，newIndex表示新的第一个动画的位置，
        /// 最终的位置由newIndex之前有多少个比newIndex小的元素于原位置来确定。
        /// 例如原位置为(2，3，5)，新的第一个想要移动到的位置为4。
        /// 最终的位置为 newIndex - 2，就是2。原位置和新的第一个位置会影响到最终位置。
        /// </remarks>
        public static void MoveAnimations(this Slide slide, IList<int> oldIndexes, int newIndex)
        {
            // Checked here so a null list fails before any extension is created on the slide.
            if (oldIndexes == null)
            {
                throw new ArgumentNullException(nameof(oldIndexes));
            }
            GetExtension(slide).MoveAnimations(oldIndexes, newIndex);
        }

        public static SlideAnimationExtension GetExtension(Slide slide)
        {
            if (slide == null)
            {
                throw new ArgumentNullException(nameof(slide));
            }
            // If several are present, the first one is used.
            var extension = slide.Extensions.OfType<SlideAnimationExtension>().FirstOrDefault();
            if (null != extension)
            {
                return extension;
            }
            // Created only when the slide has none; its animation list stays empty until its
            // Attached runs.
            extension = new SlideAnimationExtension();
            slide.Extensions.Add(extension);
            return extension;
        }
    }
}
