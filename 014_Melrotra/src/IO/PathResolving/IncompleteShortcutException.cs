/*
 * Exception carrying only a message, thrown for paths with an unpaired % marker.
 */
using System;

namespace Melrotra.IO.PathResolving
{
    public class IncompleteShortcutException : Exception
    {
        public IncompleteShortcutException(string message) : base(message)
        {
        }
    }
}
