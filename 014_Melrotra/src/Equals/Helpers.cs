using System.CodeDom.Compiler;
using System.Collections;
using System.Diagnostics;
using System.Runtime.InteropServices;

namespace Equals
{
    [DebuggerNonUserCode]
    [GeneratedCode("Equals.Fody", "1.6.2.0")]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    static class Helpers
    {
        [DebuggerNonUserCode]
        [GeneratedCode("Equals.Fody", "1.6.2.0")]
        public static bool CollectionEquals(IEnumerable left, IEnumerable right)
        {
            if (ReferenceEquals(left, right))
            {
                return true;
            }

            if (ReferenceEquals(left, null))
            {
                return false;
            }

            if (ReferenceEquals(right, null))
            {
                return false;
            }

            var leftEnumerator = left.GetEnumerator();
            var rightEnumerator = right.GetEnumerator();

            while (true)
            {
                var lefFinished = !leftEnumerator.MoveNext();
                var rightFinished = !rightEnumerator.MoveNext();

                if (lefFinished && rightFinished)
                {
                    return true;
                }

                if (!lefFinished && !rightFinished)
                {
                    if (!Equals(leftEnumerator.Current, rightEnumerator.Current))
                    {
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }
        }
    }
}
