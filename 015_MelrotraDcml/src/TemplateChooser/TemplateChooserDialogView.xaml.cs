/*
 * Code-behind for the dialog's user control: it takes the dialog view model as data context,
 * creates the shared ReferenceHolder item cache on first use, turns Enter and Escape into search
 * events, forwards double-clicks as an OK event and saves and restores the first grid column's
 * width.
 */
using Melrotra.Dcml.TemplateChooser.SearchResult;
using Melrotra.Dcml.TemplateChooser.Source;
using Melrotra.Dcml.TemplateChooser.Target;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows.Input;
using Application = System.Windows.Application;

namespace Melrotra.Dcml.TemplateChooser
{
    /// <summary>
    /// Interaction logic for TemplateChooserDialogView.xaml
    /// </summary>
    public partial class TemplateChooserDialogView : UserControl, ITemplateChooserDialogView
    {
        /// <summary>
        /// Element name under which the first column's width is written to and read from the
        /// settings XML.
        /// </summary>
        const string Column1WidthElementName = "Col1Width";

        #region Events

        /// <summary>
        /// Raised with this view as sender for any double-click forwarded to RaiseOkButtonPressed;
        /// the original sender and args are dropped.
        /// </summary>
        public event EventHandler HandleTemplateChooserTargetTreeViewItemDoubleClicked;        

        /// <summary>
        /// Empty default delegates let the raise methods invoke these without a null check.
        /// </summary>
        public event EventHandler SearchBoxEnterPressed = delegate { };

        public event EventHandler SearchBoxCancelPressed = delegate { };

        #endregion

        #region Construction

        public TemplateChooserDialogView()
        {
            InitializeComponent();
        }

        #endregion

        #region Properties

        public UserControl AsUserControl
        {
            get
            {
                return this;
            }
        }

        public bool IsKeyPressHandling { get; set; }

        public string GetUiElementId
        {
            get { return this.Name; }
        }

        #endregion

        #region Methods

        #region Settings (IUiElementSavableSettings)

        public void GetSettings(System.Xml.Linq.XElement settings)
        {
            // The width is rounded to a whole number by Convert.ToInt32, so 250.6 is stored as
            // 251.
            settings.SetElementValue(Column1WidthElementName, Convert.ToInt32(this.mainGrid.ColumnDefinitions[0].ActualWidth).ToString());
        }

        public void SetSettings(System.Xml.Linq.XElement settings)
        {
            // Zero or negative values leave the layout's own width in place; only positive widths
            // are applied.
            var column1Width = settings.GetChildElementValueAsIntDefaultZero(Column1WidthElementName);
            if (column1Width > 0)
            {
                this.mainGrid.ColumnDefinitions[0].Width = new System.Windows.GridLength(column1Width);
            }
        }

        #endregion

        public void Initialize(ITemplateChooserDialogViewModel templateChooserDialogViewModel)
        {
            this.DataContext = templateChooserDialogViewModel;

            // The dictionary is created only if none exists, so a later Initialize reuses the
            // existing one with its entries.
            if (ReferenceHolder.TemplateChooserItemList == null)
            {
                ReferenceHolder.TemplateChooserItemList = new ConcurrentDictionary<string, IList<ITemplateChooserItemViewModel>>();
            }
        }

        public void RaiseOkButtonPressed(object sender, EventArgs e)
        {
            if (HandleTemplateChooserTargetTreeViewItemDoubleClicked != null)
            {
                this.HandleTemplateChooserTargetTreeViewItemDoubleClicked(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Enter is passed on only while IsKeyPressHandling is false; setting it true blocks
        /// further Enter presses until the presenter clears it when a search finishes. Escape is
        /// always marked handled and raised.
        /// </summary>
        private void HandleKeyPress(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return || e.Key == Key.Return)
            {
                if (!IsKeyPressHandling)
                {
                    e.Handled = true;
                    IsKeyPressHandling = true;
                    RaiseSearchBoxEnterPressed();
                }                
            }

            if (e.Key == Key.Escape)
            {
                e.Handled = true;
                RaiseSearchBoxCancelPressed();
            }
        }

        private void RaiseSearchBoxEnterPressed()
        {
            SearchBoxEnterPressed(this, EventArgs.Empty);
        }

        private void RaiseSearchBoxCancelPressed()
        {
            SearchBoxCancelPressed(this, EventArgs.Empty);
        }

        #endregion
    }
}
