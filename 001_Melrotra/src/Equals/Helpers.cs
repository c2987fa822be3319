namespace Equals
{
    using System;
    using System.Collections;
    using System.CodeDom.Compiler;
    using System.Diagnostics;
    using System.Runtime.InteropServices;

    [GeneratedCode( "Equals.Fody", "1.6.2.0" )]
    [DebuggerNonUserCode]
    [StructLayout( LayoutKind.Auto, CharSet = CharSet.Auto )]
    internal static class Helpers
    {
        [DebuggerNonUserCode]
        [GeneratedCode( "Equals.Fody", "1.6.2.0" )]
        public static Boolean CollectionEquals( IEnumerable left, IEnumerable right )
        {
            if( ReferenceEquals( left, right ) )
            {
                return true;
            }

            if( ReferenceEquals( left, null ) )
            {
                return false;
            }

            if( ReferenceEquals( right, null ) )
            {
                return false;
            }

            IEnumerator leftEnumerator = left.GetEnumerator();
            IEnumerator rightEnumerator = right.GetEnumerator();

            while( true )
            {
                Boolean leftEmpty = !leftEnumerator.MoveNext();
                Boolean rightEmpty = !rightEnumerator.MoveNext();

                if( leftEmpty && rightEmpty )
                {
                    return true;
                }

                if( !leftEmpty && !rightEmpty )
                {
                    if( !Object.Equals( leftEnumerator.Current, rightEnumerator.Current ) )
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
