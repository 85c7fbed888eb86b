using System.Collections.Generic;
using System.Windows;

namespace Sytazo.Paint.Framework
{
    /// <summary>
    /// Data of an event raised for a slide.
    /// </summary>
    public class SlideRoutedEventArgs : RoutedEventArgs
    {
        public SlideRoutedEventArgs(Slide slide)
        {
            Slide = slide;
        }

        public Slide Slide { get; }
    }

    /// <summary>
    /// Data of an event raised when items are added to or removed from a collection.
    /// </summary>
    public class RoutedCollectionChangedEventArgs<T> : RoutedEventArgs
    {
        public RoutedCollectionChangedEventArgs(IEnumerable<T> items)
        {
            Items = items;
        }

        public IEnumerable<T> Items { get; }
    }
}
