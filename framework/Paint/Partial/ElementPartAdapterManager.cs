using System.Runtime.CompilerServices;

namespace Sytazo.Paint.Framework.Partial
{
    /// <summary>
    /// The adapters that split a board's elements into parts, one manager per board.
    /// </summary>
    public class ElementPartAdapterManager
    {
        private static readonly ConditionalWeakTable<Board, ElementPartAdapterManager> Managers =
            new ConditionalWeakTable<Board, ElementPartAdapterManager>();

        private readonly ElementLineAdapter _lineAdapter = new ElementLineAdapter();

        public static ElementPartAdapterManager GetElementPartAdapterManager(Board board)
        {
            return Managers.GetValue(board, key => new ElementPartAdapterManager());
        }

        /// <summary>
        /// The manager's adapter of type T when it can split the element, else null.
        /// </summary>
        public T GetAdapterByElementType<T>(Element element) where T : class
        {
            return _lineAdapter is T adapter && _lineAdapter.CanAdapt(element) ? adapter : null;
        }
    }
}
