/*
 * Owns the grouped template list behind the main template view, plus the commands the view binds
 * to. Each mutating method changes SmartTemplateList, usually by building a new collection, and
 * then raises Changed. SmartTemplatesViewModel handles Changed by re-reading the list and
 * IsUpdateable. ChangeSmartTemplateState updates one template's UpdateState, and Filter sets the
 * IsFilterMatched flags that decide which templates are counted. StateChanged fires only for state
 * changes requested with checkFilter.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;

namespace Melrotra.SmartTemplateUpdater.SmartTemplates
{
    using Appccelerate.Events;

    using Castle.Core.Internal;

    using SmartTemplateFilter;

    public class SmartTemplatesHostModel
    {
        #region Constructors

        public SmartTemplatesHostModel()
        {
            SmartTemplateList = new ObservableCollection<SmartTemplateListModel>();
        }

        #endregion

        #region Properties

        /// <summary>
        /// These commands are assigned from outside this class, and the view model copies them once
        /// when it is constructed, so they must be set before then.
        /// </summary>
        public virtual ICommand UpdateTemplateByMasterTemplateCommand { get; set; }
        public virtual ICommand UpdateTemplateCommand { get; set; }
        public virtual ICommand OpenTemplateCommand { get; set; }
        public virtual ICommand OpenFolderCommand { get; set; }

        public virtual bool IsUpdateable { get; private set; }

        public virtual ObservableCollection<SmartTemplateListModel> SmartTemplateList { get; private set; }

        #endregion

        #region Events

        public virtual event EventHandler Changed = delegate { };

        public virtual event EventHandler<EventArgs<SmartTemplateModel>> StateChanged = delegate { };

        #endregion

        public virtual void InitializeSmartTemplateList(ObservableCollection<SmartTemplateListModel> smartTemplateList)
        {
            // Sorts the groups by master template name only.
            SmartTemplateList = new ObservableCollection<SmartTemplateListModel>(smartTemplateList.OrderBy(x => x.MasterTemplateName));
            Changed.Invoke(this, EventArgs.Empty);
        }

        public virtual void Add(SmartTemplateListModel smartTemplateList)
        {
            if (smartTemplateList == null || string.IsNullOrWhiteSpace(smartTemplateList.MasterTemplateName))
            {
                return;
            }
            
            var templates = SmartTemplateList;
            templates.Add(smartTemplateList);
            // The new group is first added to the current collection, then a new collection
            // ordered by IsUpdateable (false first) and then by name replaces it.
            SmartTemplateList = new ObservableCollection<SmartTemplateListModel>(templates.OrderBy(x => x.IsUpdateable).ThenBy(x => x.MasterTemplateName));

            Changed.Invoke(this, EventArgs.Empty);
        }

        public virtual void Remove(string masterTemplateName)
        {
            if (string.IsNullOrWhiteSpace(masterTemplateName))
            {
                return;
            }

            var templateToRemove = SmartTemplateList.FirstOrDefault(x => x.MasterTemplateName == masterTemplateName);
            // Removes in place. When no name matches, Remove gets null, nothing is removed, and
            // Changed is still raised.
            SmartTemplateList.Remove(templateToRemove);

            Changed.Invoke(this, EventArgs.Empty);
        }

        public virtual void RemoveAll()
        {
            SmartTemplateList = new ObservableCollection<SmartTemplateListModel>();

            Changed.Invoke(this, EventArgs.Empty);
        }

        public virtual void ChangeSmartTemplateState(SmartTemplateModel smartTemplate, UpdateState updateState, bool checkFilter = false)
        {
            // Groups match by master template name ignoring case, and templates match by exact
            // Name and FilePath; a miss at either level returns with no event.
            var masterTemplateGroup = SmartTemplateList.FirstOrDefault(x => x.MasterTemplateName.ToLowerInvariant() == smartTemplate.MasterTemplateName.ToLowerInvariant());
            if (masterTemplateGroup == null) return;
            var template = masterTemplateGroup.SmartTemplateList.FirstOrDefault(x => x.Name == smartTemplate.Name && x.FilePath == smartTemplate.FilePath);
            if (template != null)
            {
                template.State = updateState;
                if (checkFilter)
                {
                     // Raised before Changed, and carries the stored template rather than the
                     // argument.
                     StateChanged.Invoke(this, new EventArgs<SmartTemplateModel>(template));
                }
                // Copying into a new collection gives bindings a new reference, so they refresh
                // even though State changed on an item in place.
                SmartTemplateList = new ObservableCollection<SmartTemplateListModel>(SmartTemplateList);

                Changed.Invoke(this, EventArgs.Empty);
            }
        }

        public virtual void Filter(SmartTemplateFilterModel smartTemplateFilterModel)
        {
            // The "Select All" entry sets every template's flag to the checkbox value, including
            // null.
            if (smartTemplateFilterModel.Data.Equals("Select All"))
            {
                ReferenceHolder.SmartTemplateList.ForEach(x => x.IsFilterMatched = smartTemplateFilterModel.IsChecked);
            }
            else
            {
                // Other entries are compared with the enum name, so Data "Finished" selects
                // templates in UpdateState.Finished.
                ReferenceHolder.SmartTemplateList.Where(x => x.State.ToString().Equals(smartTemplateFilterModel.Data))
                .ForEach(x => x.IsFilterMatched = smartTemplateFilterModel.IsChecked);
            }

            SmartTemplateList = new ObservableCollection<SmartTemplateListModel>(SmartTemplateList);

            Changed.Invoke(this, EventArgs.Empty);
        }

        public virtual void ChangeIsUpdateableProperty(bool isUpdateable)
        {
            IsUpdateable = isUpdateable;
            Changed.Invoke(this, EventArgs.Empty);
        }
    }
}
