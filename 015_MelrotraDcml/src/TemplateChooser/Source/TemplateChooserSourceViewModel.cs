/*
 * Holds the source pane's state: Children is observable, so bound lists follow Show's clear and
 * adds, while Favorites is a plain list and SelectedItem a plain property, neither raising change
 * notifications.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Melrotra.Dcml.TemplateChooser.Source
{
	public class TemplateChooserSourceViewModel : ITemplateChooserSourceViewModel, ITemplateChooserSourceItemContainer
	{
		public TemplateChooserSourceViewModel()
		{
			this.Children = new ObservableCollection<ITemplateChooserItemViewModel>();
			this.Favorites = new List<ITemplateChooserItemViewModel>();
		}

		public IList<ITemplateChooserItemViewModel> Children { get; private set; }

		public ITemplateChooserItemViewModel SelectedItem { get; set; }

		public IList<ITemplateChooserItemViewModel> Favorites { get; private set; }
	}
}
