namespace Melrotra.Dcml.TemplateChooser.SearchResult
{
    using System.Collections.Generic;

    /// <summary>
    /// Interface ISortableObservableCollection
    /// </summary>
    /// <typeparam name="T">T</typeparam>
    public interface ISortableObservableCollection<T>:IList<T>, ICollection<T>, IEnumerable<T>
    {
        /// <summary>
        /// The Sort method to allow sorting in place.
        /// </summary>
        /// <param name="comparer">The comparer used to sort the elements.</param>
        void Sort(IComparer<T> comparer);
    }
}
