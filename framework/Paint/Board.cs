using System.Windows.Controls;

namespace Sytazo.Paint.Framework
{
    /// <summary>
    /// The panel that holds the slides; each slide fills it.
    /// </summary>
    public class Board : Grid
    {
    }
}
