/*
 * Locates %name% shortcuts in a path string. One method tests for any % at all; the other extracts
 * the text between the first two % signs and refuses paths with an unpaired marker.
 */
using System;
using System.Linq;

namespace Melrotra.IO.PathResolving
{
    public class PathShortcutFinder
    {
        public const string InputPathContainsIncompleteShortcutsExceptionMessage = "Input path contains incomplete shortcuts";

        private const string ShortcutCharacter = "%";

        public virtual bool ContainsShortcutStart(string path)
        {
            return path.Contains(ShortcutCharacter);
        }

        public virtual string GetFirstShortcut(string pathWithShortcut)
        {
            // Any odd count of % anywhere in the path throws, even when the first pair is
            // complete, for example "%a%\%b".
            if (ContainsIncompleteShortcut(pathWithShortcut))
            {
                throw new IncompleteShortcutException($"{InputPathContainsIncompleteShortcutsExceptionMessage}: \"{pathWithShortcut}\"");
            }

            var startIndexOfFirstShortcut = pathWithShortcut.IndexOf(ShortcutCharacter, StringComparison.InvariantCultureIgnoreCase);
            var endIndexOfFirstShortcut = pathWithShortcut.IndexOf(ShortcutCharacter, startIndexOfFirstShortcut + 1, StringComparison.InvariantCultureIgnoreCase);

            // For "%appdata%\x" the markers sit at 0 and 8, giving Substring(1, 7) = "appdata";
            // the input "%%" yields an empty name.
            return pathWithShortcut.Substring(startIndexOfFirstShortcut + 1, endIndexOfFirstShortcut - startIndexOfFirstShortcut - 1);
        }

        private static bool ContainsIncompleteShortcut(string pathWithShortcutStart)
        {
            return pathWithShortcutStart.Count(c => c == ShortcutCharacter.Single()) % 2 == 1;
        }
    }
}
