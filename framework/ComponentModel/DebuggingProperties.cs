using System.Diagnostics;

namespace Sytazo.ComponentModel
{
    public static class DebuggingProperties
    {
        /// <summary>
        /// True while a debugger is attached.
        /// </summary>
        public static bool IsDebug => Debugger.IsAttached;
    }
}
