namespace Sytazo.Paint.Framework
{
    /// <summary>
    /// A part added to an owner, told when it is attached to the owner and when it is detached.
    /// </summary>
    public interface IExtension<in T>
    {
        void Attached(T owner);

        void Detached(T owner);
    }

    /// <summary>
    /// An object that carries extensions.
    /// </summary>
    public interface IExtensible<T>
    {
        ExtensionCollection<T> Extensions { get; }
    }

    /// <summary>
    /// An extension that takes part when its owner is copied.
    /// </summary>
    public interface IExtensionCloneable
    {
        void OnCloned(int seed);

        void CloneFinalState();
    }
}
