using System;
using Caliburn.Micro;

namespace Melrotra.SmartTemplateUpdater.SmartTemplateFilter
{
    /// <summary>
    /// One entry of the state filter: the parent ("Select All") or an UpdateState name in Data.
    /// </summary>
    public class SmartTemplateFilterModel : PropertyChangedBase
    {
        private bool? isChecked;

        public virtual bool IsParent { get; set; }

        public virtual string Data { get; set; }

        /// <summary>
        /// Every set, also the host model's, raises Changed.
        /// </summary>
        public virtual bool? IsChecked
        {
            get => isChecked;
            set
            {
                isChecked = value;
                NotifyOfPropertyChange(() => IsChecked);
                Changed.Invoke(this, EventArgs.Empty);
            }
        }

        public virtual event EventHandler Changed = delegate { };
    }
}
