// Stand-in for the Appccelerate.IO library, which no package registry serves: only the members this project calls.
using System;
using System.IO;
using System.Text.RegularExpressions;

namespace Appccelerate.IO
{
    /// <summary>
    /// An absolute path to a file or folder, compared by its exact text. Rooted paths of this platform
    /// and Windows paths (<c>C:\..</c>, <c>C:/..</c>, <c>\\server\..</c>) count as absolute; separators are kept as given.
    /// </summary>
    public class AbsolutePath : IEquatable<AbsolutePath>
    {
        private static readonly Regex WindowsRoot = new Regex(@"^([A-Za-z]:[\\/]|\\\\[^\\/])");

        public AbsolutePath(string path)
        {
            if (path == null)
            {
                throw new ArgumentNullException(nameof(path));
            }

            if (!IsAbsolutePath(path))
            {
                throw new ArgumentException("`" + path + "` is not an absolute path.", nameof(path));
            }

            this.Value = path;
        }

        public string Value { get; }

        public AbsoluteFilePath AsAbsoluteFilePath => new AbsoluteFilePath(this.Value);

        public AbsoluteFolderPath AsAbsoluteFolderPath => new AbsoluteFolderPath(this.Value);

        public static bool IsAbsolutePath(string path)
        {
            if (string.IsNullOrEmpty(path))
            {
                return false;
            }

            if (WindowsRoot.IsMatch(path))
            {
                return true;
            }

            try
            {
                return Path.IsPathRooted(path);
            }
            catch (ArgumentException)
            {
                // illegal characters: not a path at all
                return false;
            }
        }

        public static implicit operator string(AbsolutePath path) => path?.Value;

        public static implicit operator AbsolutePath(string path) => path == null ? null : new AbsolutePath(path);

        public static bool operator ==(AbsolutePath left, AbsolutePath right) => left is null ? right is null : left.Equals(right);

        public static bool operator !=(AbsolutePath left, AbsolutePath right) => !(left == right);

        public bool Equals(AbsolutePath other) => other is not null && string.Equals(this.Value, other.Value, StringComparison.Ordinal);

        public override bool Equals(object obj) => this.Equals(obj as AbsolutePath);

        public override int GetHashCode() => StringComparer.Ordinal.GetHashCode(this.Value);

        public override string ToString() => this.Value;
    }
}
