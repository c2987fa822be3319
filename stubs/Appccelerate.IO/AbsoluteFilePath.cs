// Stand-in for the Appccelerate.IO library, which no package registry serves: only the members this project calls.
namespace Appccelerate.IO
{
    /// <summary>An absolute path that names a file.</summary>
    public class AbsoluteFilePath : AbsolutePath
    {
        public AbsoluteFilePath(string path)
            : base(path)
        {
        }

        public static implicit operator AbsoluteFilePath(string path) => path == null ? null : new AbsoluteFilePath(path);
    }
}
