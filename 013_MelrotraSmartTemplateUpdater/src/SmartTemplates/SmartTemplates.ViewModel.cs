/*
 * Presents the template host model to the view. It copies the host's commands once at
 * construction. On every host Changed event it re-reads SmartTemplateList and IsUpdateable, then
 * notifies the view of those plus the derived Total and NotUpdated counts. The filter view model
 * is injected and exposed unchanged so the view can host the filter panel.
 */
using System.Linq;

using Caliburn.Micro;

using ICommand = System.Windows.Input.ICommand;
using IEnumerable = System.Collections.IEnumerable;

namespace Melrotra.SmartTemplateUpdater.SmartTemplates
{
    using System.Collections.ObjectModel;

    using SmartTemplateFilter;

    public class SmartTemplatesViewModel : PropertyChangedBase
    {
        private readonly SmartTemplatesHostModel smartTemplatesHostModel;

        #region Constructors

        public SmartTemplatesViewModel(SmartTemplatesHostModel smartTemplatesHostModel, SmartTemplateFilterViewModel smartTemplateFilterViewModel)
        {
            this.smartTemplatesHostModel = smartTemplatesHostModel;
            
            SmartTemplateFilterViewModel = smartTemplateFilterViewModel;

            UpdateTemplateByMasterTemplateCommand = this.smartTemplatesHostModel.UpdateTemplateByMasterTemplateCommand;
            UpdateTemplateCommand = this.smartTemplatesHostModel.UpdateTemplateCommand;
            OpenTemplateCommand = this.smartTemplatesHostModel.OpenTemplateCommand;
            OpenFolderCommand = this.smartTemplatesHostModel.OpenFolderCommand;

            // Total and NotUpdated have no backing fields, so they are notified here to make the
            // view re-read them after the list changes.
            this.smartTemplatesHostModel.Changed += (sender, args) =>
            {
                SmartTemplateList = this.smartTemplatesHostModel.SmartTemplateList;
                IsUpdateable = this.smartTemplatesHostModel.IsUpdateable;
                
                this.NotifyOfPropertyChange(() => SmartTemplateList);
                this.NotifyOfPropertyChange(() => Total);
                this.NotifyOfPropertyChange(() => NotUpdated);
                this.NotifyOfPropertyChange(() => IsUpdateable);
            };
        }

        #endregion

        #region Properties

        public virtual ICommand UpdateTemplateByMasterTemplateCommand { get; set; }
        public virtual ICommand UpdateTemplateCommand { get; set; }
        public virtual ICommand OpenTemplateCommand { get; set; }
        public virtual ICommand OpenFolderCommand { get; set; }

        /// <summary>
        /// Refreshed from the host only inside the Changed handler.
        /// </summary>
        public virtual bool IsUpdateable { get; private set; }

        public virtual ObservableCollection<SmartTemplateListModel> SmartTemplateList { get; private set; }

        public virtual SmartTemplateFilterViewModel SmartTemplateFilterViewModel { get; private set; }

        /// <summary>
        /// Sums matched templates across all groups, where a template counts only when
        /// IsFilterMatched is true. Example: groups with 3 and 2 matched templates give 5; a null
        /// list gives 0.
        /// </summary>
        public virtual int Total
        {
            get
            {
                var result = 0;

                if (SmartTemplateList != null)
                {
                    foreach (var item in SmartTemplateList)
                    {
                        result += item.SmartTemplateList.Count(x => x.IsFilterMatched == true);
                    }
                }

                return result;
            }
        }

        /// <summary>
        /// Counts matched templates whose State is anything other than Finished. Example: of 5
        /// matched templates with 2 Finished, this returns 3.
        /// </summary>
        public virtual int NotUpdated
        {
            get
            {
                var result = 0;

                if (SmartTemplateList != null)
                {
                    foreach (var item in SmartTemplateList)
                    {
                        result += item.SmartTemplateList.Count(x => x.State != UpdateState.Finished && x.IsFilterMatched == true);
                    }
                }

                return result;
            }
        }

        #endregion
    }
}
