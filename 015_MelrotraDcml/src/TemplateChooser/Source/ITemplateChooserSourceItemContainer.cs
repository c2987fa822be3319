using System.Collections.Generic;

namespace Melrotra.Dcml.TemplateChooser.Source
{
    /// <summary>
    /// Contract for the class providing data to the view.
    /// </summary>
    public interface ITemplateChooserSourceItemContainer
    {
        /// <summary>
        /// Gets the container for templates. Is filled in the presenter class.
        /// </summary>
        /// <value>
        /// The template container.
        /// </value>
        IList<ITemplateChooserItemViewModel> Children { get; }
    }
}
