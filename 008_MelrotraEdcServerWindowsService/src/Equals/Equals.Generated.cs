/*
 * Compares two sequences element by element. The same reference, including both null, counts as
 * equal, and exactly one null counts as unequal. Otherwise both sequences are walked in step and
 * each pair is compared with object.Equals.
 */
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.CodeDom.Compiler;

namespace Equals
{
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto), GeneratedCode("Equals.Fody", "1.6.2.0"), DebuggerNonUserCode]
    internal static class Helpers
    {
        [DebuggerNonUserCode, GeneratedCode("Equals.Fody", "1.6.2.0")]
        public static bool CollectionEquals(System.Collections.IEnumerable left, System.Collections.IEnumerable right)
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

            // Both enumerators advance on every pass, so length matters too: [1,2] against [1,2,3]
            // fails when only the left one ends. Order matters as well: [1,2] against [2,1] fails
            // on the first pair.
            while (true)
            {
                var leftEnded = !leftEnumerator.MoveNext();
                var rightEnded = !rightEnumerator.MoveNext();

                if (leftEnded && rightEnded)
                {
                    return true;
                }

                if (!leftEnded && !rightEnded)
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
