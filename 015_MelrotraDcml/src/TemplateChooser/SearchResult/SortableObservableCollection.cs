/*
 * Adds in-place sorting to an observable collection by computing the sorted order and then moving
 * items one by one, so bound views get Move notifications instead of a rebuilt list.
 */
namespace Melrotra.Dcml.TemplateChooser.SearchResult
{
	using System.Collections.Generic;
	using System.Collections.ObjectModel;
	using System.Linq;

	public class SortableObservableCollection<T> : ObservableCollection<T>, ISortableObservableCollection<T>
	{
		public SortableObservableCollection()
		{
		}

		public SortableObservableCollection(List<T> list) : base(list)
		{
		}

		public SortableObservableCollection(IEnumerable<T> collection) : base(collection)
		{
		}

		public void Sort(IComparer<T> comparer)
		{
			this.ApplySort(this.Items.OrderBy(item => item, comparer));
		}

		private void ApplySort(IEnumerable<T> sortedItems)
		{
			var sortedItemsList = sortedItems.ToList();
			for (var i = 0; i < sortedItemsList.Count; i++)
			{
				var oldIndex = i;
				// Items before i are already placed, so the search starts at i; equal duplicates
				// are interchangeable.
				while (!EqualityComparer<T>.Default.Equals(this.Items[oldIndex], sortedItemsList[i]))
				{
					oldIndex++;
				}

				base.Move(oldIndex, i);
			}
		}
	}
}
