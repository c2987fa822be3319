using System;
using System.Reflection;

using Irony.Parsing;

namespace Melrotra.Functions
{
	public class DisposableGrammar : Grammar, IDisposable
	{
		/// <summary>
		/// Case sensitivity is fixed when the grammar is constructed.
		/// </summary>
		protected DisposableGrammar(bool caseSensitive)
			: base(caseSensitive)
		{
		}

		/// <summary>
		/// Clears Irony's static current grammar through a non-public member found by name. If the
		/// library renames it, GetMethod returns null and Invoke throws.
		/// </summary>
		public void Dispose()
		{
			// This is a cheap hack as Irony does not provide cleanup functionality on the Grammar object.
			typeof(Grammar).GetMethod("ClearCurrentGrammar", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, null);
		}
	}
}
