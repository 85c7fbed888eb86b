namespace Sytazo.Storage
{
    /// <summary>
    /// Marks an object whose state can be saved.
    /// </summary>
    public interface ISavable
    {
    }

    /// <summary>
    /// An object that gives its state as save info of type T and takes it back.
    /// </summary>
    public interface ISavable<T>
    {
        T GetSaveInfo();

        void SetSaveInfo(T saveInfo);
    }

    /// <summary>
    /// An extension that writes its part of its owner's save info and restores it.
    /// </summary>
    public interface IExtensionSavable<T>
    {
        void GetSaveInfo(ref T saveInfo);

        void SetSaveInfo(T saveInfo);
    }
}
