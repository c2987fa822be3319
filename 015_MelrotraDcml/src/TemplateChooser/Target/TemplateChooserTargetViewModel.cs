/*
 * Holds the target pane's state: an observable list of template containers, the selected item, and
 * command slots with public setters. HandleSelectedItemChanged, which the presenter subscribes to
 * the view, stores the reported item and then raises SelectedItemChanged with empty args, so
 * listeners must read SelectedItem themselves.
 */
namespace Melrotra.Dcml.TemplateChooser.Target
{
	using System;
	using System.Collections.Generic;
	using System.Collections.ObjectModel;
	using System.Windows.Input;
	using Appccelerate.Events;

	public class TemplateChooserTargetViewModel : ITemplateChooserTargetViewModel
	{
		public TemplateChooserTargetViewModel()
		{
			// An ObservableCollection, so a bound view updates on each add, remove and insert.
			TemplateContainers = new ObservableCollection<ITemplateChooserItemViewModel>();
		}

		public event EventHandler SelectedItemChanged;

		public IList<ITemplateChooserItemViewModel> TemplateContainers { get; private set; }

		public ITemplateChooserItemViewModel SelectedItem { get; set; }

		public ICommand MoveUpCommand { get; set; }
		
		public ICommand MoveDownCommand { get; set; }

		public ICommand RemoveTemplateCommand { get; set; }

		public void HandleSelectedItemChanged(object sender, EventArgs<ITemplateChooserItemViewModel> e)
		{
			SelectedItem = e.Value;
			RaiseSelectedItemChanged();
		}

		private void RaiseSelectedItemChanged()
		{
			if (SelectedItemChanged != null)
			{
				SelectedItemChanged(this, EventArgs.Empty);
			}
		}
	}
}
