using System.Collections;
using System.CodeDom.Compiler;
using System.Diagnostics;

namespace Equals
{
    [GeneratedCode("Equals.Fody", "1.6.2.0")]
    [DebuggerNonUserCode]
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

            var enumerator1 = left.GetEnumerator();
            var enumerator2 = right.GetEnumerator();

            while (true)
            {
                var eof1 = !enumerator1.MoveNext();
                var eof2 = !enumerator2.MoveNext();

                if (eof1 && eof2)
                {
                    return true;
                }

                if (eof1 || eof2)
                {
                    return false;
                }

                if (!Equals(enumerator1.Current, enumerator2.Current))
                {
                    return false;
                }
            }
        }
    }
}
