// Stand-in for the Appccelerate.IO library, which no package registry serves: only the members this project calls.
using System;

namespace Appccelerate.IO
{
    /// <summary>
    /// A path that may still hold shortcuts such as <c>%appdata%</c>, or be relative or empty; compared by its exact text.
    /// </summary>
    public class ShortcutPath : IEquatable<ShortcutPath>
    {
        public ShortcutPath(string path)
        {
            this.Value = path ?? throw new ArgumentNullException(nameof(path));
        }

        public string Value { get; }

        public static implicit operator string(ShortcutPath path) => path?.Value;

        public static implicit operator ShortcutPath(string path) => path == null ? null : new ShortcutPath(path);

        public static bool operator ==(ShortcutPath left, ShortcutPath right) => left is null ? right is null : left.Equals(right);

        public static bool operator !=(ShortcutPath left, ShortcutPath right) => !(left == right);

        public bool Equals(ShortcutPath other) => other is not null && string.Equals(this.Value, other.Value, StringComparison.Ordinal);

        public override bool Equals(object obj) => this.Equals(obj as ShortcutPath);

        public override int GetHashCode() => StringComparer.Ordinal.GetHashCode(this.Value);

        public override string ToString() => this.Value;
    }
}
