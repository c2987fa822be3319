using System;

namespace Melrotra.Core
{
    /// <summary>
    /// Marks a class compared by value (Equals.Fody marker); nothing is woven here, so the class writes its own Equals.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class EqualsAttribute : Attribute
    {
    }
}
