/*
 * Code-behind of the target tree that turns WPF tree events into item-level events. Selection
 * changes and regaining focus raise SelectedItemChanged, and expanding a node raises
 * TemplateChooserTargetItemExpanded. A double click raises either that event or
 * TemplateChooserTargetItemDoubleClicked, depending on whether the last selected item is a folder.
 * The last selected item is held in one field that the selection, focus and double-click handlers
 * share. HandleSelectItem works the other way round: it selects a given item in the tree by
 * searching its generated containers.
 */
namespace Melrotra.Dcml.TemplateChooser.Target
{
	using System;
	using Appccelerate.Events;
	using System.Windows;
	using System.Windows.Controls;
	using System.Windows.Input;

	public partial class TemplateChooserTargetView : ITemplateChooserTargetView
	{
		/// <summary>
		/// This is null until the tree first selects an item view model, and it keeps its value
		/// when the tree selects anything else.
		/// </summary>
		private ITemplateChooserItemViewModel selectedItem;

		public TemplateChooserTargetView(ITemplateChooserTargetViewModel viewModel)
		{
			InitializeComponent();
			DataContext = viewModel;
		}

		public event EventHandler<EventArgs<ITemplateChooserItemViewModel>> SelectedItemChanged;

		public event EventHandler<EventArgs<ITemplateChooserItemViewModel>> TemplateChooserTargetItemExpanded;

		public event EventHandler TemplateChooserTargetItemDoubleClicked;

		public UserControl AsUserControl
		{
			get { return this; }
		}

		public void HandleSelectItem(object sender, EventArgs<ITemplateChooserItemViewModel> e)
		{
			// The search starts at the tree control declared in the XAML. A null item selects
			// nothing.
			SetSelected(targetListView, e.Value);
		}

		private void HandleViewSelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
		{
			// Any value that is not an item view model, such as null when the selection clears, is
			// ignored, so the previous item stays stored and nothing is raised.
			if (e.NewValue is ITemplateChooserItemViewModel)
			{
				selectedItem = (ITemplateChooserItemViewModel)e.NewValue;
				RaiseSelectedItemChanged(selectedItem);
			}
		}

		private void HandleTreeViewItemExpanded(object sender, RoutedEventArgs eventArgs)
		{
			// OriginalSource is the container that actually expanded, whatever element the handler
			// is attached to.
			TreeViewItem treeViewItem = (TreeViewItem)eventArgs.OriginalSource;
			RaiseTemplateChooserTargetItemExpanded(treeViewItem);
		}

		private void HandleTreeViewItemDoubleClick(object sender, MouseButtonEventArgs eventArgs)
		{
			// Acts on the stored selection, not on the element under the mouse.
			RaiseTemplateChooserTargetItemDoubleClicked(selectedItem);
		}

		private void RaiseTemplateChooserTargetItemExpanded(TreeViewItem item)
		{
			// Only nodes whose header is an item view model are reported.
			if (TemplateChooserTargetItemExpanded != null && item.Header is ITemplateChooserItemViewModel)
			{
				TemplateChooserTargetItemExpanded(this, new EventArgs<ITemplateChooserItemViewModel>((ITemplateChooserItemViewModel)item.Header));
			}
		}

		private void RaiseTemplateChooserTargetItemDoubleClicked(ITemplateChooserItemViewModel item)
		{
			if (item == null)
			{
				return;
			}

			// A folder's double click is reported as an expansion and a file's as a double click.
			// When nothing has been selected yet, nothing is raised.
			if (item.IsFolder)
			{
				if (TemplateChooserTargetItemExpanded != null)
				{
					TemplateChooserTargetItemExpanded(this, new EventArgs<ITemplateChooserItemViewModel>(item));
				}
			}
			else
			{
				if (TemplateChooserTargetItemDoubleClicked != null)
				{
					TemplateChooserTargetItemDoubleClicked(this, new EventArgs<ITemplateChooserItemViewModel>(item));
				}
			}
		}

		private void HandleGotFocus(object sender, RoutedEventArgs e)
		{
			// Re-announces the stored selection, which may be null, when the tree gets focus, so
			// the view model follows this tree again even though its selection did not change.
			RaiseSelectedItemChanged(selectedItem);
		}

		private void RaiseSelectedItemChanged(ITemplateChooserItemViewModel templateChooserItemViewModel)
		{
			if (SelectedItemChanged != null)
			{
				SelectedItemChanged(this, new EventArgs<ITemplateChooserItemViewModel>(templateChooserItemViewModel));
			}
		}

		/// <summary>
		/// Depth-first search for the container of child. It first tries parent's own generated
		/// containers, then recurses into each of them, and it returns true once a container has
		/// been focused and selected. ContainerFromItem gives null for items whose containers were
		/// never generated, such as those under unexpanded nodes, so such items are not found. For
		/// example, with child A under root R, the top-level lookup for A gives null, the loop
		/// takes R's container, and the recursive call finds and selects A.
		/// </summary>
		private bool SetSelected(ItemsControl parent, object child)
		{
			if (parent == null || child == null)
			{
				return false;
			}

			var treeItem = parent.ItemContainerGenerator.ContainerFromItem(child) as TreeViewItem;

			if (treeItem != null)
			{
				treeItem.Focus();
				treeItem.IsSelected = true;
				return true;
			}

			if (parent.Items.Count > 0)
			{
				foreach (object childItem in parent.Items)
				{
					var childControl = parent.ItemContainerGenerator.ContainerFromItem(childItem) as ItemsControl;

					if (SetSelected(childControl, child))
					{
						return true;
					}
				}
			}

			return false;
		}

		private void HandlePreviewMouseWheel(object sender, MouseWheelEventArgs e)
		{
			var scrollViewer = (ScrollViewer)sender;

			// The handler must be attached to a ScrollViewer for this cast. A positive Delta
			// (wheel away from the user, commonly 120 per notch) lowers the offset and so scrolls
			// up. Marking the event handled stops the default wheel scrolling from also running.
			scrollViewer.ScrollToVerticalOffset(scrollViewer.VerticalOffset - e.Delta);
			e.Handled = true;
		}
	}
}
