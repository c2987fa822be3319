/*
 * Exception carrying only a message, thrown when an unresolved path result is read.
 */
using System;

namespace Melrotra.IO.PathResolving
{
    public class UnresolvablePathException : Exception
    {
        public UnresolvablePathException(string message) : base(message)
        {
        }
    }
}
