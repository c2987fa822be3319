/*
 * Wraps a failure to load a content source in an exception whose message and ContentSource
 * property both name that source.
 */
using System;

namespace Melrotra.Documents.SmartContents.Loading
{
    public class ContentLoadException : Exception
    {
        public ContentLoadException(string contentSource, Exception innerException)
            : base($"Could not load content `{contentSource}`.", innerException)
        {
            this.ContentSource = contentSource;
        }

        public string ContentSource { get; private set; }
    }
}
