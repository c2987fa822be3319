/*
 * Starts a process on the given absolute file path, passed as a plain string.
 */
using Appccelerate.IO;
using System.Diagnostics;

namespace Melrotra.Dcml.Delivering
{
    public class DocumentOpener : IDocumentOpener
    {
        public void Open(AbsoluteFilePath filePath)
        {
            Process.Start((string)(AbsolutePath)filePath);
        }
    }
}
