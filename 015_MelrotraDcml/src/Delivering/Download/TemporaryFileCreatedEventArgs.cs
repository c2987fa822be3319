/*
 * Carries the details of a saved temporary download file: the statement it came from, the token it
 * was saved under, the requested file name and the absolute save path. Properties have private
 * setters, so they are fixed once the constructor sets them.
 */
using System;
using Appccelerate.IO;
using Melrotra.Documents;

namespace Melrotra.Dcml.Delivering.Download
{
    public class TemporaryFileCreatedEventArgs : EventArgs
    {
        /// <summary>
        /// Arguments come in a different order from the property declarations; keep call sites in
        /// this order.
        /// </summary>
        public TemporaryFileCreatedEventArgs(StatementMetadata statementMetadata, string fileToken, string filename, AbsoluteFilePath absoluteFilePath)
        {
            FileToken = fileToken;
            Filename = filename;
            AbsoluteFilePath = absoluteFilePath;
            StatementMetadata = statementMetadata;
        }

        public StatementMetadata StatementMetadata { get; private set; }

        public string FileToken { get; private set; }

        public string Filename { get; private set; }

        public AbsoluteFilePath AbsoluteFilePath { get; private set; }
    }
}
