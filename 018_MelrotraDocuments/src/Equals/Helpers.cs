using System.CodeDom.Compiler;
using System.Collections;
using System.Diagnostics;
using System.Runtime.InteropServices;

namespace Equals
{
    [GeneratedCode("Equals.Fody", "1.6.2.0")]
    [DebuggerNonUserCode]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    internal static class Helpers
    {
        [GeneratedCode("Equals.Fody", "1.6.2.0")]
        [DebuggerNonUserCode]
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
                var leftEnded = !leftEnumerator.MoveNext();
                var rightEnded = !rightEnumerator.MoveNext();
                if (leftEnded && rightEnded)
                {
                    return true;
                }
                if (leftEnded || rightEnded)
                {
                    return false;
                }
                if (!Equals(leftEnumerator.Current, rightEnumerator.Current))
                {
                    return false;
                }
            }
        }
    }
}
