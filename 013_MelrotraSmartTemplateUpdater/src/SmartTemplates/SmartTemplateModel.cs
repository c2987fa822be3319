/*
 * Defines two bindable models: SmartTemplateListModel groups the templates of one master template,
 * and SmartTemplateModel describes a single template file with its update state. Both raise
 * Changed only when IsSelected becomes true, so listeners react to a new selection but not to
 * deselection. Filter results live in each template's IsFilterMatched flag, and the group's
 * ItemCount counts only matched templates.
 */
using System;
using System.Linq;
using Caliburn.Micro;

namespace Melrotra.SmartTemplateUpdater.SmartTemplates
{
    public class SmartTemplateListModel : PropertyChangedBase
    {
        private bool? isSelected = false;
        private bool isUpdateable = true;

        public virtual bool IsExpanded { get; set; }

        public virtual string MasterTemplateName { get; set; }

        public virtual string MasterTemplatePath { get; set; }

        /// <summary>
        /// Counts only templates whose IsFilterMatched is true, so false and null are left out, and
        /// a null list gives 0. Example: flags true, null, true give 2.
        /// </summary>
        public virtual int ItemCount => SmartTemplateList == null ? 0 : SmartTemplateList.Count(x => x.IsFilterMatched == true);

        public virtual System.Collections.Generic.List<SmartTemplateModel> SmartTemplateList { get; set; }

        public virtual bool? IsSelected
        {
            get => isSelected;
            set => SetIsSelected(value);
        }


        private void SetIsSelected(bool? value)
        {
            isSelected = value;
            NotifyOfPropertyChange(() => IsSelected);
            // Setting false or null only notifies the binding; only true raises Changed.
            if (isSelected.HasValue && isSelected == true)
            {
                Changed.Invoke(this, System.EventArgs.Empty);
            }
        }

        /// <summary>
        /// A plain field with no change notification, unlike IsSelected.
        /// </summary>
        public virtual bool IsUpdateable { get => isUpdateable; set => isUpdateable = value; }

        public virtual event EventHandler Changed = delegate { };

        #region Constructors

        public SmartTemplateListModel()
        {
        }

        #endregion
    }

    public class SmartTemplateModel : PropertyChangedBase
    {
        private bool? isSelected = false;
        private bool isUpdateable = true;

        private const string TemplateDetailPattern =
        "File name : {0}\r\nFile path : {1}\r\nFile size : {2}";

        public virtual string Name { get; set; }

        public virtual string MasterTemplateName { get; set; }

        public virtual string FilePath { get; set; }

        public virtual string FileSize { get; set; }

        public virtual string ChooserRootLabel { get; set; }

        public virtual DateTime ModifiedDate { get; set; }

        public virtual UpdateState State { get; set; }

        public virtual bool? IsSelected
        {
            get => isSelected;
            set => SetIsSelected(value);
        }

        public virtual bool IsUpdateable { get => isUpdateable; set => isUpdateable = value; }

        public virtual bool? IsFilterMatched { get; set; }

        /// <summary>
        /// Produces three lines separated by CRLF: the file name, the file path and the file size,
        /// in that order.
        /// </summary>
        public virtual string DetailInformation => string.Format(TemplateDetailPattern, Name, FilePath, FileSize);

        private void SetIsSelected(bool? value)
        {
            isSelected = value;
            NotifyOfPropertyChange(() => IsSelected);
            if (isSelected.HasValue && isSelected == true)
            {
                Changed.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// The empty starting handler means Invoke never meets a null delegate.
        /// </summary>
        public virtual event EventHandler Changed = delegate { };
    }
}
