using System.Collections.ObjectModel;

namespace Sytazo.Paint.Framework
{
    /// <summary>
    /// The extensions of one owner. An extension is attached to the owner when it is added and
    /// detached when it is removed, replaced or cleared.
    /// </summary>
    public class ExtensionCollection<T> : Collection<IExtension<T>>
    {
        private readonly T _owner;

        public ExtensionCollection(T owner)
        {
            _owner = owner;
        }

        protected override void InsertItem(int index, IExtension<T> item)
        {
            base.InsertItem(index, item);
            item.Attached(_owner);
        }

        protected override void SetItem(int index, IExtension<T> item)
        {
            IExtension<T> old = this[index];
            base.SetItem(index, item);
            old.Detached(_owner);
            item.Attached(_owner);
        }

        protected override void RemoveItem(int index)
        {
            IExtension<T> old = this[index];
            base.RemoveItem(index);
            old.Detached(_owner);
        }

        protected override void ClearItems()
        {
            IExtension<T>[] old = new IExtension<T>[Count];
            CopyTo(old, 0);
            base.ClearItems();
            foreach (IExtension<T> item in old)
            {
                item.Detached(_owner);
            }
        }
    }
}
