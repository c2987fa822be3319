namespace Equals
{
	using System;
	using System.Diagnostics;
	using System.Runtime.InteropServices;
	using System.Collections;
	using System.Collections.Generic;

	[StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
	[DebuggerNonUserCode]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("Equals.Fody", "1.6.2.0")]
	internal static class Helpers
	{
		[DebuggerNonUserCode]
		[System.CodeDom.Compiler.GeneratedCodeAttribute("Equals.Fody", "1.6.2.0")]
		public static bool CollectionEquals(IEnumerable left, IEnumerable right)
		{
			if (object.ReferenceEquals(left, right)) return true;
			if (object.ReferenceEquals(left, null)) return false;
			if (object.ReferenceEquals(right, null)) return false;

			var enumeratorLeft = left.GetEnumerator();
			var enumeratorRight = right.GetEnumerator();

			while (true)
			{
				var leftEnd = !enumeratorLeft.MoveNext();
				var rightEnd = !enumeratorRight.MoveNext();

				if (leftEnd && rightEnd) return true;
				if (leftEnd == false && rightEnd == false)
				{
					if (!object.Equals(enumeratorLeft.Current, enumeratorRight.Current)) return false;
				}
				else return false;
			}
		}
	}
}
