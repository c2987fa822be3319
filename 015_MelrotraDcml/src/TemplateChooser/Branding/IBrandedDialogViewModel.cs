using System.Drawing;

namespace Melrotra.Dcml.TemplateChooser.Branding
{
    /// <summary>
    /// Data bound by the branded dialog: result, captions, accept state and three branding images.
    /// </summary>
    public interface IBrandedDialogViewModel
    {
        /// <summary>
        /// Gets or sets the dialog result.
        /// </summary>
        /// <value>
        /// The dialog result.
        /// </value>
        string DialogResult { get; set; }

        /// <summary>
        /// Gets or sets the title.
        /// </summary>
        /// <value>
        /// The title.
        /// </value>
        string Title { get; set; }

        /// <summary>
        /// Gets or sets the accept button caption.
        /// </summary>
        /// <value>
        /// The accept button caption.
        /// </value>
        string AcceptButtonCaption { get; set; }

        /// <summary>
        /// Gets or sets the abort button caption.
        /// </summary>
        /// <value>
        /// The abort button caption.
        /// </value>
        string AbortButtonCaption { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance can accept.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance can accept; otherwise, <c>false</c>.
        /// </value>
        bool AcceptButtonEnabled { get; set; }

        /// <summary>
        /// Gets or sets the branding image top.
        /// </summary>
        /// <value>
        /// The branding image top.
        /// </value>
        Image BrandingImageTop { get; set; }

        /// <summary>
        /// Gets or sets the branding image background.
        /// </summary>
        /// <value>
        /// The branding image background.
        /// </value>
        Image BrandingImageBackground { get; set; }

        /// <summary>
        /// Gets or sets the branding image bottom.
        /// </summary>
        /// <value>
        /// The branding image bottom.
        /// </value>
        Image BrandingImageBottom { get; set; }
    }
}
