/*
 * Writes an exception, or a message with an optional exception, as a trace error.
 */
using System;
using System.Diagnostics;

namespace Sytazo.IO
{
    /// <summary>
    /// Writes errors to the trace listeners.
    /// </summary>
    public static class Log
    {
        public static void Error(Exception exception)
        {
            Trace.TraceError(exception.ToString());
        }

        public static void Error(string message, Exception exception)
        {
            // With a null exception, only the message is written; otherwise the exception follows
            // on the next line.
            Trace.TraceError(exception == null ? message : message + Environment.NewLine + exception);
        }
    }
}
