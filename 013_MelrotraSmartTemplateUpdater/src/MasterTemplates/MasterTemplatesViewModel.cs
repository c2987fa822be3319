namespace Melrotra.SmartTemplateUpdater.MasterTemplates
{
    using System.Collections.Generic;

    using Caliburn.Micro;

    /// <summary>
    /// The view models of the tree view.
    /// </summary>
    public class MasterTemplatesViewModel : PropertyChangedBase
    {
        /// <summary>
        /// The master templates host model.
        /// </summary>
        private readonly MasterTemplatesHostModel masterTemplatesHostModel;

        /// <summary>
        /// Initializes a new instance of the <see cref="MasterTemplatesViewModel"/> class.
        /// </summary>
        /// <param name="masterTemplatesHostModel">The master templates host model.</param>
        public MasterTemplatesViewModel(MasterTemplatesHostModel masterTemplatesHostModel)
        {
            // The tree starts enabled. Toggle events then flip this value, so it depends on how
            // many toggles have been received.
            this.IsEnabled = true;
            this.masterTemplatesHostModel = masterTemplatesHostModel;
            this.masterTemplatesHostModel.Changed += (sender, args) =>
            {
                // The list is taken by reference. Changes inside the list itself raise nothing
                // here, so only Load or RemoveAll refresh the binding.
                this.MasterTemplateList = this.masterTemplatesHostModel.MasterTemplateList;
                this.NotifyOfPropertyChange(() => this.MasterTemplateList);
            };
            this.masterTemplatesHostModel.Toggle += (sender, args) =>
            {
                // The value flips rather than being set, so host calls must stay paired with the
                // function buttons' toggle to keep both panels in step.
                this.IsEnabled = !this.IsEnabled;
                this.NotifyOfPropertyChange(() => this.IsEnabled);
            };
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is enabled.
        /// </summary>
        public virtual bool IsEnabled { get; private set; }

        /// <summary>
        /// Gets the master template list.
        /// </summary>
        public virtual List<MasterTemplateModel> MasterTemplateList { get; private set; }
    }
}
