using System.CodeDom.Compiler;
using System.Collections;
using System.Diagnostics;
using System.Runtime.InteropServices;

namespace Equals
{
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [GeneratedCode("Equals.Fody", "1.6.2.0")]
    [DebuggerNonUserCode]
    static class Helpers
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
                var moved1 = enumerator1.MoveNext();
                var moved2 = enumerator2.MoveNext();
                if (moved1 == false && moved2 == false)
                {
                    return true;
                }
                if (moved1 != moved2)
                {
                    return false;
                }

                if (!object.Equals(enumerator1.Current, enumerator2.Current))
                {
                    return false;
                }
            }
        }
    }
}
