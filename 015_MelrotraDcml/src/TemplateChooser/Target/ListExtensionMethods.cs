/*
 * Moves an item one place up or down in any IList by removing it at its index and inserting it at
 * the neighbouring index. An item already first (MoveUp) or last (MoveDown) stays where it is.
 */
namespace Melrotra.Dcml.TemplateChooser.Target
{
	using System.Collections.Generic;

	public static class ListExtensionMethods
	{
		public static void MoveUp<T>(this IList<T> list, T item)
		{
			if (list.IndexOf(item) == 0)
			{
				return;
			}

			// The item must be in the list, because otherwise IndexOf gives -1 to RemoveAt. With
			// duplicates, the first occurrence moves. For example, MoveUp(c) on [a,b,c] removes
			// index 2 to give [a,b], then inserts at 1 to give [a,c,b].
			int currentIndex = list.IndexOf(item);
			int newIndex = currentIndex - 1;

			list.RemoveAt(currentIndex);
			list.Insert(newIndex, item);
		}

		public static void MoveDown<T>(this IList<T> list, T item)
		{
			if (list.IndexOf(item) == list.Count - 1)
			{
				return;
			}

			int currentIndex = list.IndexOf(item);
			int newIndex = currentIndex + 1;

			list.RemoveAt(currentIndex);
			list.Insert(newIndex, item);
		}
	}
}
