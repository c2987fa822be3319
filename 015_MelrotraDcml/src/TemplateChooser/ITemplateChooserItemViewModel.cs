using System.Collections.Generic;
using System.Drawing;

namespace Melrotra.Dcml.TemplateChooser
{
    /// <summary>
    /// Provides data for a name-caption-image combination. Can act as a container, depending on the presenter that
    /// implements this interface.
    /// </summary>
    public interface ITemplateChooserItemViewModel
    {
        /// <summary>
        /// Gets or sets the name of the display. It overrules the FileName when filled.
        /// </summary>
        /// <value>
        /// The name of the display.
        /// </value>
        string DisplayName { get; set; }

        /// <summary>
        /// Gets or sets the caption.
        /// </summary>
        /// <value>
        /// The caption.
        /// </value>
        string Caption { get; set; }

        /// <summary>
        /// Gets the name of the file.
        /// </summary>
        /// <value>
        /// The name of the file.
        /// </value>
        string FileName { get; }

        /// <summary>
        /// Gets or sets the image path.
        /// </summary>
        /// <value>
        /// The image path.
        /// </value>
        string ImagePath { get; set; }

        /// <summary>
        /// Gets the image path icon.
        /// </summary>
        /// <value>
        /// The image path icon.
        /// </value>
        Icon Icon { get; }

        /// <summary>
        /// Gets or sets the path.
        /// </summary>
        /// <value>
        /// The path.
        /// </value>
        string Path { get; set; }

        /// <summary>
        /// Gets the path of editable container for the item
        /// </summary>
        /// <value>
        /// The path of editable container for the item
        /// </value>
        string ContainerPath { get; }

        /// <summary>
        /// Gets or sets the path in folder.
        /// </summary>
        /// <value>
        /// The path in folder.
        /// </value>
        string InFolder { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is folder.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is folder; otherwise, <c>false</c>.
        /// </value>
        bool IsFolder { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is file.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is file; otherwise, <c>false</c>.
        /// </value>
        bool IsFile { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is source item.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is source item; otherwise, <c>false</c>.
        /// </value>
        bool IsSourceItem { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is sub item.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is sub item; otherwise, <c>false</c>.
        /// </value>
        bool IsSubItem { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance represents a root in the chooser tree
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance represents a root in the chooser tree, <c>false</c> otherwise
        /// </value>
        bool IsChooserRoot { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is from quick access.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is from quick access; otherwise, <c>false</c>.
        /// </value>
        bool IsQuickAccess { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is from favorites.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is from favorites; otherwise, <c>false</c>.
        /// </value>
        bool IsFavorites { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is search result.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is search result; otherwise, <c>false</c>.
        /// </value>
        bool IsSearchResult { get; set; }

        /// <summary>
        /// Gets or sets the children.
        /// </summary>
        /// <value>
        /// The children.
        /// </value>
        IList<ITemplateChooserItemViewModel> Children { get; set; }
    }
}
