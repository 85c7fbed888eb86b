/*
 * Keeps one slide-wide, ordered list of the animations held by the slide's elements, plus a
 * parallel list of animation ids that is saved and restored with the slide. Attached hooks the
 * slide's element events and each element's animation collection. Those handlers pass every add,
 * remove, replace and reset to the private helpers, which edit both lists together and then let
 * ReorderAnimations pull the animations back into the saved id order. Any change to the animation
 * list renumbers the animations from 1. MoveAnimation and MoveAnimations reorder both lists in
 * step, so the next save records the new order.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using Sytazo.Linq;
using Sytazo.Paint.Framework;
using Sytazo.Paint.Framework.Animations;
using Sytazo.Storage;

namespace Sytazo.Paint.Animation.Effects.Animations
{
    public class SlideAnimationExtension : IExtension<Slide>, INotifyPropertyChanged, IExtensionSavable<SlideSaveInfo>
    {
        /// <summary>
        /// Set by Attached and null before it, so LoadAllElementsAnimations does nothing until
        /// then.
        /// </summary>
        private Slide _slide;
        /// <summary>
        /// Animation ids in play order, parallel to _animations and the only part that is saved;
        /// after SetSaveInfo it can hold ids with no animation, and a later animation with such an
        /// id is moved into that slot.
        /// </summary>
        private List<string> _orders;
        private readonly ObservableCollection<IAnimation> _animations;
        public ReadOnlyObservableCollection<IAnimation> Animations { get; }

        public SlideAnimationExtension()
        {
            _orders = new List<string>();
            _animations = new ObservableCollection<IAnimation>();
            // After each change, every non-null animation gets its 1-based position, e.g. the
            // animation now at index 2 gets number 3; a Remove followed by an Insert therefore
            // renumbers twice.
            _animations.CollectionChanged += (sender, args) =>
            {
                foreach (IAnimation animation in _animations.Where(x => x != null))
                {
                    int index = _animations.IndexOf(animation);
                    AnimationExtension.SetNumber(animation, index + 1);
                }
            };
            // Callers get a live read-only view, so every edit goes through this class and keeps
            // _orders aligned.
            Animations = new ReadOnlyObservableCollection<IAnimation>(_animations);
        }

        public void Attached(Slide owner)
        {
            _slide = owner;
            // Each current element's animation collection is hooked before loading, so later edits
            // to those collections reach OnAnimationsChanged.
            RegisterAnimationEvents(owner.Elements);
            LoadAllElementsAnimations();
            // Animations the elements already hold are merged too, as when the slide loads, so a
            // slide that loaded before the extension was made still lists them.
            owner.Elements.ForEach(LoadElementAnimations);
            // Each handler is removed before it is added, so calling Attached twice on the same
            // slide leaves one subscription, not two.
            owner.SlideLoaded -= OnSlideLoaded;
            owner.SlideLoaded += OnSlideLoaded;
            owner.ElementsAdded -= Slide_ElementsAdded;
            owner.ElementsAdded += Slide_ElementsAdded;
            owner.ElementsRemoved -= Slide_ElementsRemoved;
            owner.ElementsRemoved += Slide_ElementsRemoved;
        }

        public void Detached(Slide owner)
        {
            // Only unhooks; _slide, _orders and the animation list keep their contents.
            UnregisterAnimationEvents(owner.Elements);
            owner.SlideLoaded -= OnSlideLoaded;
            owner.ElementsAdded -= Slide_ElementsAdded;
            owner.ElementsRemoved -= Slide_ElementsRemoved;
        }

        public void GetSaveInfo(ref SlideSaveInfo saveInfo)
        {
            // A copy, so later reordering does not alter save info already handed out.
            saveInfo.AnimationOrders = _orders.ToList();
        }

        public void SetSaveInfo(SlideSaveInfo saveInfo)
        {
            // A null list yields an empty order; animations already listed then keep their places,
            // since ReorderAnimations moves only those whose id is in _orders.
            _orders = saveInfo.AnimationOrders?.ToList() ?? new List<string>();
            ReorderAnimations();
        }

        public void MoveAnimation(int oldIndex, int newIndex)
        {
            // The target must be below Count because the item is removed before it is reinserted,
            // so the last valid slot is Count - 1.
            if (oldIndex < 0 || oldIndex >= _orders.Count || oldIndex >= _animations.Count)
            {
                throw new ArgumentOutOfRangeException(nameof(oldIndex));
            }
            if (newIndex < 0 || newIndex >= _orders.Count || newIndex >= _animations.Count)
            {
                throw new ArgumentOutOfRangeException(nameof(newIndex));
            }
            // Example: ids [a, b, c] with MoveAnimation(0, 2) removes a to give [b, c] and inserts
            // it at 2, giving [b, c, a]; the animation list gets the same two steps so both stay
            // aligned.
            string id = _orders[oldIndex];
            _orders.Remove(id);
            _orders.Insert(newIndex, id);
            IAnimation animation = _animations[oldIndex];
            _animations.Remove(animation);
            _animations.Insert(newIndex, animation);
        }

        public void MoveAnimations(IList<int> oldIndexes, int newIndex)
        {
            if (oldIndexes == null)
            {
                throw new ArgumentNullException(nameof(oldIndexes));
            }
            if (oldIndexes.Any(x => x < 0 || x >= _orders.Count || x >= _animations.Count))
            {
                throw new ArgumentOutOfRangeException(nameof(oldIndexes));
            }
            //新的位置应该在整个动画级别内
            if (newIndex < 0 || newIndex > _orders.Count || newIndex > _animations.Count)
            {
                // Count itself is allowed and means after the last animation, measured before the
                // moved items are taken out.
                throw new ArgumentOutOfRangeException(nameof(newIndex));
            }

            //此实现保持了已移动动画的自身顺序
            List<IAnimation> animations = oldIndexes.Select(x => _animations[x]).ToList();
            // Items are read before anything is removed, while each index in oldIndexes still
            // points at its original entry.
            List<string> ids = oldIndexes.Select(x => _orders[x]).ToList();
            int affected = oldIndexes.Count(x => x < newIndex); //受到影响的动画数量
            // Each moved item that sat before newIndex shifts the target left by one once removed.
            // Example: ids [a, b, c, d, e], oldIndexes (0, 4), newIndex 3: one index is below 3,
            // so index is 2; removal leaves [b, c, d] and the block goes in before d.
            int index = newIndex - affected; //已移动的动画的实际序号
            foreach (string id in ids)
            {
                _orders.Remove(id);
            }
            foreach (IAnimation animation in animations)
            {
                _animations.Remove(animation);
            }
            // Inserting backwards at one index leaves the block in the sequence of oldIndexes: e
            // at 2 gives [b, c, e, d], then a at 2 gives [b, c, a, e, d]; with oldIndexes (4, 0)
            // the result is [b, c, e, a, d].
            for (int i = ids.Count - 1; i >= 0; i--)
            {
                _orders.Insert(index, ids[i]);
            }
            for (int i = animations.Count - 1; i >= 0; i--)
            {
                _animations.Insert(index, animations[i]);
            }
        }

        private void OnSlideLoaded(object sender, SlideRoutedEventArgs e)
        {
            // Uses the slide carried by the event; the per-element unhook-then-hook keeps repeated
            // loads from stacking handlers.
            foreach (Element element in e.Slide.Elements)
            {
                RegisterAnimationEvents(element);
                LoadElementAnimations(element);
            }
        }

        private void Slide_ElementsAdded(object sender, RoutedCollectionChangedEventArgs<Element> e)
        {
            foreach (Element item in e.Items)
            {
                // New elements are hooked and their animations appended or moved into saved slots,
                // as at load.
                RegisterAnimationEvents(item);
                LoadElementAnimations(item);
            }
        }

        private void Slide_ElementsRemoved(object sender, RoutedCollectionChangedEventArgs<Element> e)
        {
            foreach (Element item in e.Items)
            {
                // Unhooked first, so the removals below raise no further events from this element.
                UnregisterAnimationEvents(item);
                UnloadElementAnimations(item);
            }
        }

        private void RegisterAnimationEvents(IEnumerable<Element> elements)
        {
            foreach (var element in elements)
            {
                UnregisterAnimationEvents(element);
                RegisterAnimationEvents(element);
            }
        }

        private void UnregisterAnimationEvents(IEnumerable<Element> elements)
        {
            foreach (var element in elements)
            {
                UnregisterAnimationEvents(element);
            }
        }

        private void RegisterAnimationEvents(Element element)
        {
            // Removing before adding keeps one handler per collection however often an element is
            // registered.
            element.GetAnimations().CollectionChanged -= OnAnimationsChanged;
            element.GetAnimations().CollectionChanged += OnAnimationsChanged;
        }

        private void UnregisterAnimationEvents(Element element)
        {
            element.GetAnimations().CollectionChanged -= OnAnimationsChanged;
        }

        private void OnAnimationsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // New animations are appended if absent, then ReorderAnimations moves any whose id is
            // already in _orders back to its saved slot.
            if (e.Action == NotifyCollectionChangedAction.Add && e.NewItems != null)
            {
                foreach (var animation in e.NewItems.OfType<IAnimation>())
                {
                    InsertAnimation(animation);
                }
                ReorderAnimations();
            }
            else if (e.Action == NotifyCollectionChangedAction.Remove && e.OldItems != null)
            {
                // Drops the animation from both lists; one that is not listed is ignored.
                foreach (var animation in e.OldItems.OfType<IAnimation>())
                {
                    RemoveAnimationByOrder(animation);
                }
            }
            else if (e.Action == NotifyCollectionChangedAction.Replace && e.OldItems != null && e.NewItems != null)
            {
                // Only the first old and first new item are used; the new animation takes the old
                // one's slot.
                var oldAnim = e.OldItems.OfType<IAnimation>().FirstOrDefault();
                var newAnim = e.NewItems.OfType<IAnimation>().FirstOrDefault();
                UpdateAnimation(oldAnim, newAnim);
                ReorderAnimations();
            }
            else if (e.Action == NotifyCollectionChangedAction.Reset)
            {
                // A reset carries no item lists, so the whole slide is scanned and any listed
                // animation no longer held by an element is dropped; nothing is added. Other
                // actions, such as Move, leave both lists unchanged.
                var animations = new List<IAnimation>();
                _slide.Elements.ForEach(x => animations.AddRange(x.GetAnimations()));
                foreach (var animation in _animations.ToArray().Where(animation => !animations.Contains(animation)))
                {
                    RemoveAnimationByOrder(animation);
                }
            }
        }

        private void LoadAllElementsAnimations()
        {
            if (_slide == null)
            {
                return;
            }
            // Rebuilds from scratch in saved order, each saved id taking the first element
            // animation with that id.
            _animations.Clear();
            List<IAnimation> animations = _slide.Elements.SelectMany(e => e.GetAnimations()).Where(x => x != null).ToList();
            // Example: ids [x, y] with elements holding y and z give animations [y] and ids [y]; z
            // is not added here, Attached adds it right after.
            foreach (string order in _orders)
            {
                var animation = animations.FirstOrDefault(x => x.GetId() == order);
                if (animation != null)
                {
                    _animations.Add(animation);
                }
            }
            //从列表里面移除已经不存在的
            foreach (var order in _orders.ToArray().Where(order => _animations.All(x => x.GetId() != order)))
            {
                _orders.Remove(order);
            }
        }

        private void LoadElementAnimations(Element element)
        {
            element.GetAnimations().Where(x => x != null).ForEach(InsertAnimation);
            // Needed because InsertAnimation only appends, which would put a restored id at the
            // end instead of its saved slot.
            ReorderAnimations();
        }

        private void UnloadElementAnimations(Element element)
        {
            // No reorder follows, since removing items keeps the rest in order.
            element.GetAnimations().Where(x => x != null).ForEach(RemoveAnimationByOrder);
        }

        private void ReorderAnimations()
        {
            // Each saved id at position i has its animation moved to index i, or to the end when i
            // is past the animation count because earlier ids have no animation. Example: ids [x,
            // a, b], no animation for x, animations [b, a]: a is already at 1, b is due at 2,
            // which equals Count, so it goes to the end, giving [a, b].
            foreach (var order in _orders)
            {
                int i = _orders.IndexOf(order);
                var animation = _animations.FirstOrDefault(x => x.GetId() == order);
                if (null != animation && _animations.IndexOf(animation) != i)
                {
                    if (i < _animations.Count)
                    {
                        _animations.Remove(animation);
                        _animations.Insert(i, animation);
                    }
                    else
                    {
                        _animations.Remove(animation);
                        _animations.Add(animation);
                    }
                }
            }
        }

        private void InsertAnimation(IAnimation animation)
        {
            // Repeated calls change nothing; a new animation and its new id both go to the end of
            // their lists.
            if (!_animations.Contains(animation))
            {
                _animations.Add(animation);
            }
            if (!_orders.Contains(animation.GetId()))
            {
                _orders.Add(animation.GetId());
            }
        }

        private void RemoveAnimationByOrder(IAnimation animation)
        {
            if (_animations.Contains(animation))
            {
                _animations.Remove(animation);
            }
            // An unlisted id gives -1 and nothing is removed.
            int i = _orders.IndexOf(animation.GetId());
            if (i >= 0 && i < _orders.Count)
            {
                _orders.RemoveAt(i);
            }
        }

        private void UpdateAnimation(IAnimation oldAnimation, IAnimation newAnimation)
        {
            // Starting at Count means that, with no old animation, the new one is appended.
            int index = _orders.Count;
            if (null != oldAnimation)
            {
                string id = oldAnimation.GetId();
                // An unlisted old id gives -1, which sends the new animation to the branch below.
                index = _orders.IndexOf(id);
                if (index >= 0 && index < _orders.Count)
                {
                    _orders.RemoveAt(index);
                }
                // Every animation carrying the old id is dropped, not only the first.
                foreach (IAnimation animation in _animations.ToArray().Where(x => x.GetId() == id))
                {
                    _animations.Remove(animation);
                }
            }
            if (null != newAnimation)
            {
                string id = newAnimation.GetId();
                if (index >= 0)
                {
                    // Example: ids [a, b, c] with b replaced by d: b's index 1 is freed and d goes
                    // in at 1, giving [a, d, c]; the animation goes to 1 too, or to the end if
                    // that list is shorter.
                    _orders.Insert(index, id);
                    if (index < _animations.Count)
                    {
                        _animations.Insert(index, newAnimation);
                    }
                    else
                    {
                        _animations.Add(newAnimation);
                    }
                }
                else
                {
                    //类库外通过hook改变了元素的动画列表
                    if (_animations.All(x => x.GetId() != id))
                    {
                        // Reached only when no listed animation has this id, so the id is not
                        // listed twice.
                        _orders.Add(id);
                        _animations.Add(newAnimation);
                    }
                }
            }
        }

        #region INotifyPropertyChanged

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName)
        {
            // Raised with this instance as sender; with no subscribers nothing happens.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion
    }
}
