/*
 * Code-behind for the search result list. It turns WPF selection, focus, double-click and tree
 * expansion into events carrying the item view model, and it sorts the list when a column header
 * is clicked. A header click sorts by that column plus fixed tie-breaker columns, and an arrow
 * template on the header shows the current direction. HandleSearchFinished switches between the
 * result list and the "no items" element.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using Appccelerate.Events;

namespace Melrotra.Dcml.TemplateChooser.SearchResult
{
    public partial class TemplateChooserSearchView : ITemplateChooserSearchView
    {
        private const string DisplayNameSortProperty = "DisplayName";
        private const string FileNameSortProperty = "FileName";
        private const string InFolderSortProperty = "InFolder";
        /// <summary>
        /// Last item actually selected. Deselection does not clear it, so focus and double-click
        /// can raise it again.
        /// </summary>
        private ITemplateChooserItemViewModel selectedItem;
        /// <summary>
        /// Header and direction of the previous sort. Clicking the same header again reverses the
        /// direction, and a new header starts ascending.
        /// </summary>
        private GridViewColumnHeader lastHeaderClicked;
        private ListSortDirection lastDirection;

        public TemplateChooserSearchView(ITemplateChooserSearchViewModel viewModel)
        {
            InitializeComponent();
            DataContext = viewModel;
        }

        public event EventHandler TemplateItemDoubleClicked;

        public UserControl AsUserControl
        {
            get { return this; }
        }

        public event EventHandler<EventArgs<ITemplateChooserItemViewModel>> SelectedItemChanged;

        public event EventHandler<EventArgs<ITemplateChooserItemViewModel>> TemplateChooserSearchItemExpanded;


        /// <summary>
        /// Shows the list when it has any items, and otherwise shows the "no items" element in its
        /// place.
        /// </summary>
        public void HandleSearchFinished()
        {
            if(SearchListView.Items.Count != 0)
            {
                ListViewNoItems.Visibility = Visibility.Collapsed;
                SearchListView.Visibility = Visibility.Visible;
                return;
            }
            ListViewNoItems.Visibility = Visibility.Visible;
            SearchListView.Visibility = Visibility.Collapsed;
        }

        private void HandleSelectedItemChanged(object sender, SelectionChangedEventArgs e)
        {
            // Selection changes that add nothing, such as a pure deselection, are ignored.
            if(e.AddedItems.Count != 0 && e.AddedItems[0] is ITemplateChooserItemViewModel)
            {
                selectedItem = (ITemplateChooserItemViewModel)e.AddedItems[0];
                RaiseSelectedItemChanged(selectedItem);
            }
        }

        private void HandleGotFocus(object sender, RoutedEventArgs e)
        {
            // Raises the stored item again on focus, so listeners refresh their state for it even
            // though the selection did not change.
            RaiseSelectedItemChanged(selectedItem);
        }

        private void RaiseSelectedItemChanged(ITemplateChooserItemViewModel templateChooserItemViewModel)
        {
            if(SelectedItemChanged != null)
            {
                SelectedItemChanged.Invoke(this, new EventArgs<ITemplateChooserItemViewModel>(templateChooserItemViewModel));
            }
        }

        private void HandleItemDoubleClick(object sender, MouseButtonEventArgs e)
        {
            RaiseItemDoubleClicked(selectedItem);
        }

        private void HandleTreeViewItemExpanded(object sender, RoutedEventArgs eventArgs)
        {
            var item = (TreeViewItem)eventArgs.OriginalSource;
            RaiseItemExpanded(item);
        }

        private void HandleGridViewColumnHeaderClick(object sender, RoutedEventArgs e)
        {
            var headerClicked = e.OriginalSource as GridViewColumnHeader;
            // Clicks on the padding header, the filler area to the right of the last column, do
            // nothing.
            if(headerClicked == null || headerClicked.Role == GridViewColumnHeaderRole.Padding)
            {
                return;
            }
            ListSortDirection direction;
            if(!Equals(headerClicked, lastHeaderClicked))
            {
                direction = ListSortDirection.Ascending;
            }
            else
            {
                direction = lastDirection == ListSortDirection.Ascending ? ListSortDirection.Descending : ListSortDirection.Ascending;
            }
            var columnBinding = headerClicked.Column.DisplayMemberBinding as Binding;
            // The sort key is the column's binding path, or, when there is none, its header text.
            // Spaces are removed, so a header "In Folder" becomes "InFolder".
            var sortBy = columnBinding != null && columnBinding.Path.Path != null ? columnBinding.Path.Path : headerClicked.Column.Header as string;
            sortBy = !string.IsNullOrEmpty(sortBy) ? sortBy.Replace(" ", string.Empty) : sortBy;
            Sort(sortBy, direction);
            if (direction == ListSortDirection.Ascending)
            {
                headerClicked.Column.HeaderTemplate = Resources["HeaderTemplateArrowUp"] as DataTemplate;
            }
            else
            {
                headerClicked.Column.HeaderTemplate = Resources["HeaderTemplateArrowDown"] as DataTemplate;
            }
            // Only the newly clicked header keeps an arrow; the previous header's template is
            // reset.
            if(lastHeaderClicked != null && !Equals(lastHeaderClicked, headerClicked))
            {
                lastHeaderClicked.Column.HeaderTemplate = null;
            }
            lastHeaderClicked = headerClicked;
            lastDirection = direction;
        }

        private void RaiseItemDoubleClicked(ITemplateChooserItemViewModel item)
        {
            if(item == null)
            {
                return;
            }

            // Double-clicking a folder raises the expansion event, so the presenter loads its
            // children. Double-clicking a file raises TemplateItemDoubleClicked.
            if(item.IsFolder)
            {
                if (TemplateChooserSearchItemExpanded != null)
                    TemplateChooserSearchItemExpanded.Invoke(this, new EventArgs<ITemplateChooserItemViewModel>(item));
            }
            else if(TemplateItemDoubleClicked != null)
            {
                TemplateItemDoubleClicked.Invoke(this, new EventArgs<ITemplateChooserItemViewModel>(item));
            }
        }

        private void RaiseItemExpanded(TreeViewItem item)
        {
            if(TemplateChooserSearchItemExpanded != null && item.Header is ITemplateChooserItemViewModel )
            {
                TemplateChooserSearchItemExpanded.Invoke(this, new EventArgs<ITemplateChooserItemViewModel>((ITemplateChooserItemViewModel)item.Header));
            }
        }

        private void HandlePreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            var scv = (ScrollViewer)sender;
            // Moves the offset against the wheel delta, so the wheel scrolls up when Delta is
            // positive. Marking the event handled stops it from also scrolling an outer container.
            scv.ScrollToVerticalOffset(scv.VerticalOffset - e.Delta);
            e.Handled = true;
        }

        /// <summary>
        /// Replaces all sort descriptions with the chosen key, then adds tie-breakers, then
        /// refreshes the default view over SearchListView's items.
        /// </summary>
        private void Sort(string sortBy, ListSortDirection direction)
        {
            var dataView = CollectionViewSource.GetDefaultView(SearchListView.ItemsSource);
            var sortDescription = new SortDescription(sortBy, direction);
            dataView.SortDescriptions.Clear();
            dataView.SortDescriptions.Add(sortDescription);
            CombineSortDescriptions(sortBy, direction, ref dataView);
            dataView.Refresh();
        }

        /// <summary>
        /// Adds secondary keys in the same direction as the primary one. DisplayName ties are
        /// ordered by InFolder and then FileName, FileName ties by InFolder, and InFolder ties by
        /// FileName. Any other key gets no tie-breaker.
        /// </summary>
        private void CombineSortDescriptions(string sortBy, ListSortDirection direction, ref ICollectionView dataView)
        {
            var fileNameSortDescription = new SortDescription(FileNameSortProperty, direction);
            var inFolderSortDescription = new SortDescription(InFolderSortProperty, direction);
            switch(sortBy)
            {
                case DisplayNameSortProperty:
                    dataView.SortDescriptions.Add(inFolderSortDescription);
                    dataView.SortDescriptions.Add(fileNameSortDescription);
                    break;
                case FileNameSortProperty:
                    dataView.SortDescriptions.Add(inFolderSortDescription);
                    break;
                case InFolderSortProperty:
                    dataView.SortDescriptions.Add(fileNameSortDescription);
                    break;
            }

        }
    }
}
