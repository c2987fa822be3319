using System;

namespace Melrotra.Logging
{
    /// <summary>
    /// Marks a class that holds logging extension methods.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class LoggerExtensionsAttribute : Attribute
    {
    }
}
