namespace Melrotra.SmartTemplateUpdater.MasterTemplates
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// The class is the model of <see cref="IMasterTemplatesHost"/>.
    /// </summary>
    public class MasterTemplatesHostModel
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="MasterTemplatesHostModel"/> class.
        /// </summary>
        public MasterTemplatesHostModel()
        {
            this.MasterTemplateList = new List<MasterTemplateModel>();
        }

        /// <summary>
        /// Gets the changed event.
        /// </summary>
        public virtual event EventHandler Changed = delegate { };

        /// <summary>
        /// Gets the toggle event.
        /// </summary>
        public virtual event EventHandler Toggle = delegate { };

        /// <summary>
        /// Gets the template tree.
        /// </summary>
        public virtual List<MasterTemplateModel> MasterTemplateList { get; private set; }

        /// <summary>
        /// Remove all Master Templates from the view.
        /// </summary>
        public virtual void RemoveAll()
        {
            // A new list replaces the old one instead of clearing it, so a list the caller passed
            // to Load is left untouched.
            this.MasterTemplateList = new List<MasterTemplateModel>();

            this.Changed(this, EventArgs.Empty);
        }

        /// <summary>
        /// Load the Master Templates in the view.
        /// </summary>
        /// <param name="masterTemplateList">The masters templates.</param>
        public virtual void Load(List<MasterTemplateModel> masterTemplateList)
        {
            // Keeps the caller's list by reference; later edits to that list are not announced
            // until Load or RemoveAll runs again.
            this.MasterTemplateList = masterTemplateList;

            this.Changed(this, EventArgs.Empty);
        }

        /// <summary>
        /// Toggles the enabled state.
        /// </summary>
        public virtual void ToggleEnabledState()
        {
            // Only raises Toggle. Each subscriber holds and flips its own enabled flag, so two
            // calls are needed to return to the starting state.
            this.Toggle(this, EventArgs.Empty);
        }
    }
}
