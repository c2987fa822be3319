using System.Collections.Generic;

namespace Melrotra.Dcml.TemplateChooser.Source
{
    /// <summary>
    /// View Model for the template chooser
    /// </summary>
    public interface ITemplateChooserSourceViewModel : ITemplateChooserSourceItemContainer
    {
        /// <summary>
        /// Gets or sets the selected item.
        /// </summary>
        /// <value>
        /// The selected item.
        /// </value>
        ITemplateChooserItemViewModel SelectedItem { get; set; }

        /// <summary>
        /// Gets the favorites.
        /// </summary>
        /// <value>
        /// The favorites.
        /// </value>
        IList<ITemplateChooserItemViewModel> Favorites { get; }
    }
}
