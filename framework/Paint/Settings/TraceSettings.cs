using System;

namespace Sytazo.Paint.Framework.Settings
{
    /// <summary>
    /// How an element reports failures.
    /// </summary>
    public class TraceSettings
    {
        public Tracer Tracer { get; } = new Tracer();
    }

    /// <summary>
    /// Writes failures to the trace listeners.
    /// </summary>
    public class Tracer
    {
        public void Trace(Exception exception)
        {
            System.Diagnostics.Trace.TraceError(exception.ToString());
        }
    }
}
