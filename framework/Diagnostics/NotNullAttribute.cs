using System;

namespace Sytazo.Diagnostics.Annotations
{
    /// <summary>
    /// Marks a parameter that must not be null.
    /// </summary>
    [AttributeUsage(AttributeTargets.Parameter)]
    public sealed class NotNullAttribute : Attribute
    {
    }
}
