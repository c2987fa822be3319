namespace Melrotra.SmartTemplateUpdater.MasterTemplates
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using global::Melrotra.SmartTemplateUpdater.SmartTemplates;

    using Caliburn.Micro;

    /// <summary>
    /// Model class for a Master Template inside the graphical view.
    /// </summary>
    public class MasterTemplateModel : PropertyChangedBase
    {
        /// <summary>
        /// The pattern of the tool tip.
        /// </summary>
        private const string TemplateDetailPattern = "File path : {0}\r\nFile size : {1}";

        /// <summary>
        /// The is checked.
        /// </summary>
        private bool? isChecked = false;

        /// <summary>
        /// The is enabled.
        /// </summary>
        private bool isEnabled = true;

        /// <summary>
        /// The warning content.
        /// </summary>
        private string warningContent;
        
        /// <summary>
        /// The is temporary warned.
        /// </summary>
        private bool isTemporaryWarned;

        /// <summary>
        /// The parent.
        /// </summary>
        private MasterTemplateModel parent;

        /// <summary>
        /// Initializes a new instance of the <see cref="MasterTemplateModel" /> class.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="filePath">The file path.</param>
        /// <param name="fileSize">The file size.</param>
        public MasterTemplateModel(string name, string filePath, string fileSize)
        {
            this.Name = name;
            this.FilePath = filePath;
            this.FileSize = fileSize;

            // Leaves start with an empty list so IsEnabled, Initialize and VerifyCheckState can
            // walk them without null checks.
            this.Children = new List<MasterTemplateModel>();
        }

        /// <summary>
        /// Gets the changed event.
        /// </summary>
        public virtual event EventHandler Changed = delegate { };

        /// <summary>
        /// Gets the checked event.
        /// </summary>
        public virtual event EventHandler Checked = delegate { };

        /// <summary>
        /// Gets the children.
        /// </summary>
        public virtual List<MasterTemplateModel> Children { get; private set; }

        /// <summary>
        /// Gets a value indicating whether this instance is initially selected.
        /// </summary>
        public virtual bool IsInitiallySelected { get; private set; }

        /// <summary>
        /// Gets the name.
        /// </summary>
        public virtual string Name { get; private set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is checked.
        /// </summary>
        public virtual bool? IsChecked
        {
            get
            {
                return this.isChecked;
            }

            set
            {
                // A change made through the property spreads both down to the children and up to
                // the parent.
                this.SetIsChecked(value, true, true);
            }
        }
        
        /// <summary>
        /// Gets or sets a value indicating whether this instance is temporary warned.
        /// </summary>
        public virtual bool IsTemporaryWarned
        {
            get
            {
                return this.isTemporaryWarned;
            }

            set
            {
                this.isTemporaryWarned = value;
                this.NotifyOfPropertyChange(() => this.IsTemporaryWarned);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is warned.
        /// </summary>
        public virtual bool IsWarned { get; set; }

        /// <summary>
        /// Gets or sets the warning content.
        /// </summary>
        public virtual string WarningContent
        {
            get
            {
                return this.warningContent;
            }

            set
            {
                this.warningContent = value;
                this.NotifyOfPropertyChange(() => this.WarningContent);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is enabled.
        /// </summary>
        public virtual bool IsEnabled
        {
            get
            {
                // A node without a file path or size, such as the root, has no enabled state of
                // its own. It counts as enabled while any child is, so with no children it is
                // disabled.
                return this.IsMasterTemplate ? this.isEnabled : this.Children.Any(x => x.IsEnabled);
            }

            set
            {
                this.isEnabled = value;
                this.NotifyOfPropertyChange(() => this.IsEnabled);
            }
        }

        /// <summary>
        /// Gets the file path.
        /// </summary>
        public virtual string FilePath { get; private set; }

        /// <summary>
        /// Gets the file size.
        /// </summary>
        public virtual string FileSize { get; private set; }

        /// <summary>
        /// Gets the detail information in a tooltip.
        /// </summary>
        public virtual string DetailInformation
        {
            get
            {
                // Gives two lines, for example "File path : a.dotx" and then "File size : 12 KB".
                return string.Format(TemplateDetailPattern, this.FilePath, this.FileSize);
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is master template.
        /// </summary>
        public virtual bool IsMasterTemplate
        {
            get
            {
                // Both values must be non-blank. The root is built with empty strings for both, so
                // it is never a master template.
                return !string.IsNullOrWhiteSpace(this.FilePath) && !string.IsNullOrWhiteSpace(this.FileSize);
            }
        }

        /// <summary>
        /// Gets the smart templates.
        /// </summary>
        public virtual SmartTemplateListModel SmartTemplates { get; private set; }

        /// <summary>
        /// Creates the master template list.
        /// </summary>
        /// <param name="rootName">Name of the root.</param>
        /// <param name="masterTemplates">The master templates.</param>
        /// <returns>The created master templates.</returns>
        public static List<MasterTemplateModel> CreateMasterTemplateList(string rootName, List<MasterTemplateModel> masterTemplates)
        {
            // Children is assigned in the initializer after the constructor runs, replacing the
            // empty list with the caller's list by reference.
            MasterTemplateModel rootModel = new MasterTemplateModel(rootName, string.Empty, string.Empty)
                                         {
                                             IsInitiallySelected = true,
                                             Children = masterTemplates
                                         };

            // Sets the parent links for the whole tree. Without this call, parent stays null and
            // checking a child never updates its ancestors.
            rootModel.Initialize();

            return new List<MasterTemplateModel> { rootModel };
        }

        /// <summary>
        /// Initializes this instance.
        /// </summary>
        private void Initialize()
        {
            foreach (MasterTemplateModel child in this.Children)
            {
                // The parent is set before recursing, so every node knows its parent before its
                // own children are visited.
                child.parent = this;
                child.Initialize();
            }
        }

        /// <summary>
        /// Sets if is checked.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="updateChildren">if set to <c>true</c> children must be updated.</param>
        /// <param name="updateParent">if set to <c>true</c> parent must be updated.</param>
        private void SetIsChecked(bool? value, bool updateChildren, bool updateParent)
        {
            // Stops the recursion once a node already holds the value. A disabled node ignores
            // every change, including a change coming from its parent.
            if (value == this.isChecked || !this.IsEnabled)
            {
                return;
            }

            this.isChecked = value;

            // An indeterminate value (null) is never pushed down; only true or false cascade.
            // Children are told not to update their parent, so the parent is checked once here
            // instead of once per child.
            if (updateChildren && this.isChecked.HasValue)
            {
                this.Children.ForEach(c => c.SetIsChecked(this.isChecked, true, false));
            }

            // Runs after the children are set, so the parent sees their final states.
            if (updateParent && this.parent != null)
            {
                this.parent.VerifyCheckState();
            }

            // Notified after the cascade, so bindings see a tree that is already consistent.
            this.NotifyOfPropertyChange(() => this.IsChecked);

            // Only a master template with a definite value raises Checked and loads its smart
            // templates; the root and indeterminate states do neither.
            if (this.IsMasterTemplate && this.isChecked.HasValue)
            {
                this.Checked(this, EventArgs.Empty);
                this.LoadSmartTemplates();
            }
        }

        /// <summary>
        /// Verifies the check state.
        /// </summary>
        private void VerifyCheckState()
        {
            bool? state = null;
            int firstEnabledIndex = this.Children.FindIndex(c => c.IsEnabled);

            // Disabled children are skipped so they cannot make the parent indeterminate. For
            // example, three enabled children with true, false, true give null at the second
            // child.
            for (int i = 0; i < this.Children.Count; ++i)
            {
                if (!this.Children[i].IsEnabled)
                {
                    continue;
                }

                bool? current = this.Children[i].IsChecked;
                if (i == firstEnabledIndex)
                {
                    state = current;
                }
                else if (state != current)
                {
                    state = null;
                    break;
                }
            }

            // Children are not updated again, so the parent's derived value never overwrites their
            // mixed states. The parent is still updated, so the change climbs to the root.
            this.SetIsChecked(state, false, true);
        }

        /// <summary>
        /// Loads the smart templates.
        /// </summary>
        private void LoadSmartTemplates()
        {
            if (this.isChecked == true)
            {
                // Names are compared case-insensitively by lowering both sides.
                List<SmartTemplateModel> smartTemplateList = ReferenceHolder.SmartTemplateList
                                                                            .Where(x => x.MasterTemplateName.ToLower().Equals(this.Name.ToLower()))
                                                                            .ToList();

                // When nothing matches, SmartTemplates keeps its previous value and Changed is not
                // raised.
                if (smartTemplateList.Any())
                {
                    this.SmartTemplates = new SmartTemplateListModel
                                  {
                                      MasterTemplateName = this.Name,
                                      MasterTemplatePath = this.FilePath,
                                      IsExpanded = true,
                                      SmartTemplateList = smartTemplateList
                                  };

                    this.Changed(this, EventArgs.Empty);
                }
            }
            else
            {
                // Reached only for false, because the caller never passes an indeterminate value
                // here.
                this.SmartTemplates = null;
                this.Changed(this, EventArgs.Empty);
            }
        }
    }
}
