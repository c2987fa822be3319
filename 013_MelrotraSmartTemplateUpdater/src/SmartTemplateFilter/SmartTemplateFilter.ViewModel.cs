/*
 * Exposes the filter host model's list to the view, copying it and raising a property change
 * whenever the host raises Changed.
 */
using System.Collections.ObjectModel;
using Caliburn.Micro;

namespace Melrotra.SmartTemplateUpdater.SmartTemplateFilter
{
    public class SmartTemplateFilterViewModel : PropertyChangedBase
    {
        private readonly SmartTemplateFilterHostModel smartTemplateFilterHostModel;

        public SmartTemplateFilterViewModel(SmartTemplateFilterHostModel smartTemplateFilterHostModel)
        {
            this.smartTemplateFilterHostModel = smartTemplateFilterHostModel;

            this.smartTemplateFilterHostModel.Changed += (sender, args) =>
            {
                SmartTemplateFilterList = this.smartTemplateFilterHostModel.SmartTemplateFilterList;
                this.NotifyOfPropertyChange(() => SmartTemplateFilterList);
            };
        }

        /// <summary>
        /// Stays null until the host first raises Changed; the private setter leaves the host as
        /// its only source.
        /// </summary>
        public virtual ObservableCollection<SmartTemplateFilterModel> SmartTemplateFilterList { get;  private set; }
    }
}
