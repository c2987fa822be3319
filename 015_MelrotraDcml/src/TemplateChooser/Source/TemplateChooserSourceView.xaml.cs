/*
 * Code-behind for the source list: it shows the bound source view model, reports the chosen item
 * through TemplateChooserSourceSelectionChanged, and can select an item on request by finding its
 * container in the list or in nested item controls.
 */
namespace Melrotra.Dcml.TemplateChooser.Source
{
	using System;
	using System.Windows;
	using System.Windows.Controls;
	using System.Windows.Input;

	using Appccelerate.Events;
	using System.Linq;

	public partial class TemplateChooserSourceView : UserControl, ITemplateChooserSourceView
	{
		/// <summary>
		/// The last item picked in the list, which is reported again whenever the control gets
		/// focus; it is null until the first pick.
		/// </summary>
		private ITemplateChooserItemViewModel selectedItem;

		public TemplateChooserSourceView(ITemplateChooserSourceViewModel viewModel)
		{
			this.InitializeComponent();
			this.DataContext = viewModel;
		}

		public event EventHandler<EventArgs<ITemplateChooserItemViewModel>> TemplateChooserSourceSelectionChanged;

		public UserControl AsUserControl
		{
			get { return this; }
		}

		public void HandleSelectItem(object sender, EventArgs<ITemplateChooserItemViewModel> e)
		{
			SetSelected(this.chooserRootListView, e.Value);
		}

		private void HandleGotFocus(object sender, RoutedEventArgs e)
		{
			this.RaiseSelectionChanged(this.selectedItem);
		}

		private void HandleChooserRootListViewSelectionChanged(object sender, SelectionChangedEventArgs eventArgs)
		{
			// A pure deselection adds no items, so the remembered item stays the same and no event
			// is raised.
			if (eventArgs.AddedItems.Count > 0)
			{
				this.selectedItem = (ITemplateChooserItemViewModel)eventArgs.AddedItems[0];
				this.RaiseSelectionChanged(this.selectedItem);
			}
		}

		private void RaiseSelectionChanged(ITemplateChooserItemViewModel selection)
		{
			if (this.TemplateChooserSourceSelectionChanged != null)
			{
				this.TemplateChooserSourceSelectionChanged(this, new EventArgs<ITemplateChooserItemViewModel>(selection));
			}
		}

		/// <summary>
		/// Searches the direct containers first, then recurses into each item's container that is
		/// itself an ItemsControl; items with no generated container, such as virtualized ones, are
		/// not found.
		/// </summary>
		private bool SetSelected(ItemsControl parent, object child)
		{
			if (parent == null)
			{
				return false;
			}

			if (child == null)
			{
				return false;
			}

			var childContainer = parent.ItemContainerGenerator.ContainerFromItem(child) as ListViewItem;

			if (childContainer != null)
			{
				childContainer.Focus();
				// The value of the assignment, true, is returned after the container takes focus.
				return childContainer.IsSelected = true;
			}

			if (parent.Items.Count <= 0)
			{
				return false;
			}

			foreach (var childObjectItem in parent.Items)
			{
				var parentContainer = parent.ItemContainerGenerator.ContainerFromItem(childObjectItem) as ItemsControl;
				if (this.SetSelected(parentContainer, child))
				{
					return true;
				}
			}

			return false;
		}

		private void HandlePreviewMouseWheel(object sender, MouseWheelEventArgs e)
		{
			var scrollviewer = (System.Windows.Controls.ScrollViewer)sender;
			// Wheel up gives a positive Delta, so subtracting it scrolls up: Delta 120 at offset
			// 300 moves to 180. Handled stops the default scrolling.
			scrollviewer.ScrollToVerticalOffset(scrollviewer.VerticalOffset - e.Delta);
			e.Handled = true;
		}
	}
}
