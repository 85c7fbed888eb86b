using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Documents;

namespace Sytazo.Paint.Framework
{
    /// <summary>
    /// A slide of a board. Its elements are shown as its children at (0,0); each element's render
    /// transform places it.
    /// </summary>
    public class Slide : Canvas, IExtensible<Slide>
    {
        private readonly HashSet<Element> _unselectElements = new HashSet<Element>();

        public Slide()
        {
            Extensions = new ExtensionCollection<Slide>(this);
            Elements = new ElementCollection(this);
            Loaded += (sender, e) => SlideLoaded?.Invoke(this, new SlideRoutedEventArgs(this));
        }

        public ExtensionCollection<Slide> Extensions { get; }

        /// <summary>
        /// The elements on the slide. Adding or removing one adds or removes it as a child and
        /// raises ElementsAdded or ElementsRemoved.
        /// </summary>
        public Collection<Element> Elements { get; }

        public event EventHandler<SlideRoutedEventArgs> SlideLoaded;

        public event EventHandler<RoutedCollectionChangedEventArgs<Element>> ElementsAdded;

        public event EventHandler<RoutedCollectionChangedEventArgs<Element>> ElementsRemoved;

        /// <summary>
        /// Keeps the element out of selection on this slide.
        /// </summary>
        public void AppendUnselect(Element element)
        {
            _unselectElements.Add(element);
        }

        /// <summary>
        /// The adorner layer above the slide, or null when the slide has none.
        /// </summary>
        public AdornerLayer GetOuterLayer()
        {
            return AdornerLayer.GetAdornerLayer(this);
        }

        /// <summary>
        /// The slide that holds the element, or null.
        /// </summary>
        public static Slide GetSlide(Element element)
        {
            return element.Parent as Slide;
        }

        private class ElementCollection : Collection<Element>
        {
            private readonly Slide _slide;

            public ElementCollection(Slide slide)
            {
                _slide = slide;
            }

            protected override void InsertItem(int index, Element item)
            {
                base.InsertItem(index, item);
                _slide.Children.Add(item);
                _slide.ElementsAdded?.Invoke(_slide, new RoutedCollectionChangedEventArgs<Element>(new[] { item }));
            }

            protected override void SetItem(int index, Element item)
            {
                RemoveItem(index);
                InsertItem(index, item);
            }

            protected override void RemoveItem(int index)
            {
                Element old = this[index];
                base.RemoveItem(index);
                _slide.Children.Remove(old);
                _slide._unselectElements.Remove(old);
                _slide.ElementsRemoved?.Invoke(_slide, new RoutedCollectionChangedEventArgs<Element>(new[] { old }));
            }

            protected override void ClearItems()
            {
                Element[] old = this.ToArray();
                base.ClearItems();
                foreach (Element element in old)
                {
                    _slide.Children.Remove(element);
                }
                _slide._unselectElements.Clear();
                _slide.ElementsRemoved?.Invoke(_slide, new RoutedCollectionChangedEventArgs<Element>(old));
            }
        }
    }
}
