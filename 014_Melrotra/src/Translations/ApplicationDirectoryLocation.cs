/*
 * Gives the current AppDomain's base directory as an absolute folder path.
 */
using Appccelerate.IO;
using System;

namespace Melrotra.Translations
{
    public class ApplicationDirectoryLocation
    {
        public virtual AbsoluteFolderPath AbsolutePath => AppDomain.CurrentDomain.BaseDirectory;
    }
}
