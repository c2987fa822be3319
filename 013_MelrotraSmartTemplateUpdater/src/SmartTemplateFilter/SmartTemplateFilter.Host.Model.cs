/*
 * Holds the filter entries, a parent entry marked IsParent plus child entries, and keeps their
 * tri-state checkboxes consistent. Load and VerifyCheckState each replace SmartTemplateFilterList
 * with a new collection and then raise Changed, which the filter view model listens to so it can
 * republish the list.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Melrotra.SmartTemplateUpdater.SmartTemplateFilter
{
    public class SmartTemplateFilterHostModel 
    {
        public SmartTemplateFilterHostModel()
        {
            SmartTemplateFilterList = new ObservableCollection<SmartTemplateFilterModel>();
        }

        public virtual ObservableCollection<SmartTemplateFilterModel> SmartTemplateFilterList { get; private set; }

        public virtual event EventHandler Changed = delegate { };

        public virtual void Load(List<SmartTemplateFilterModel> smartTemplateFilterList)
        {
            SmartTemplateFilterList = new ObservableCollection<SmartTemplateFilterModel>(smartTemplateFilterList);

            Changed.Invoke(this, EventArgs.Empty);
        }

        public virtual void VerifyCheckState(SmartTemplateFilterModel smartTemplateFilterModel)
        {
            var parent = SmartTemplateFilterList.FirstOrDefault(x => x.IsParent);

            var childItems = SmartTemplateFilterList.Where(x => !x.IsParent).ToList();

            // Clicking the parent pushes its state to every child when any child differs from it.
            if (smartTemplateFilterModel.IsParent && childItems.Any(x => x.IsChecked != parent.IsChecked))
            {
                foreach (var item in childItems)
                {
                    item.IsChecked = parent.IsChecked;
                }
            }
            else
            {
                // The children are mixed when neither all nor none of them are checked, and a
                // child click that leaves them mixed sets the parent to indeterminate. Example:
                // the parent is true with three children and one child is unchecked, giving 2 of 3
                // checked and 1 of 3 unchecked, so the parent becomes null.
                if (childItems.Count(x => x.IsChecked == true) < childItems.Count
                    && childItems.Count(x => x.IsChecked != true) < childItems.Count
                    && parent.IsChecked != null
                    && parent.IsChecked != smartTemplateFilterModel.IsChecked)
                {
                    parent.IsChecked = null;
                }
                else if (parent.IsChecked == null
                         && childItems.Count(x => x.IsChecked == smartTemplateFilterModel.IsChecked) == childItems.Count)
                {
                    // An indeterminate parent takes the clicked value once every child holds it,
                    // so checking the last unchecked child turns the parent true.
                    parent.IsChecked = smartTemplateFilterModel.IsChecked;
                }
            }

            // The same items go into a new collection, giving the view model a new reference to
            // bind to even though only entry states changed.
            SmartTemplateFilterList = new ObservableCollection<SmartTemplateFilterModel>(SmartTemplateFilterList);

            Changed.Invoke(this, EventArgs.Empty);
        }
    }
}
