// Stand-in for the Appccelerate.IO library, which no package registry serves: only the members this project calls.
namespace Appccelerate.IO
{
    /// <summary>An absolute path that names a folder.</summary>
    public class AbsoluteFolderPath : AbsolutePath
    {
        public AbsoluteFolderPath(string path)
            : base(path)
        {
        }

        public static implicit operator AbsoluteFolderPath(string path) => path == null ? null : new AbsoluteFolderPath(path);
    }
}
