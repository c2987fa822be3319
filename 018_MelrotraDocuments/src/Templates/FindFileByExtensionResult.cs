/*
 * Pairs a found file's full path with a path that begins with the searched folder's own name.
 */
namespace Melrotra.Documents.Templates
{
    using Appccelerate.IO;

    public class FindFileByExtensionResult
    {
        public FindFileByExtensionResult(AbsoluteFilePath absoluteFilePath, string relativeFilePath)
        {
            this.AbsoluteFilePath = absoluteFilePath;
            this.RelativeFilePath = relativeFilePath;
        }

        public AbsoluteFilePath AbsoluteFilePath { get; private set; }

        public string RelativeFilePath { get; private set; }
    }
}
