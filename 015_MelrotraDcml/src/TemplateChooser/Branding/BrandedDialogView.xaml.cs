/*
 * Code-behind for the branded dialog window. A child view is placed in the content host. OK and
 * Cancel each raise their event and then close the window. Window placement is restored on load
 * and stored on closing, keyed by the dialog id. The view model and settings handler arrive
 * through Ninject method injection after construction, and SetDialogId must be called before the
 * window loads.
 */
namespace Melrotra.Dcml.TemplateChooser.Branding
{
    using System;
    using System.ComponentModel;
    using System.Windows;
    using Ninject;

    public partial class BrandedDialogView : IBrandedDialogView
    {
        private IWindowSettingsHandler windowSettingsHandler;
        
        private IBrandedDialogViewModel brandedDialogViewModel;

        private string dialogId;

        /// <summary>
        /// Starts with an empty handler, so raising the event works even when no subscriber exists.
        /// </summary>
        public event EventHandler OkButtonClicked = (e, r) => { };

        public event EventHandler CancelButtonClicked = (e, r) => { };

        public BrandedDialogView()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Ninject calls this after the constructor, so DataContext and the settings handler stay
        /// unset until injection.
        /// </summary>
        [Inject]
        public void Initialize(IBrandedDialogViewModel brandedDialogViewModel, IWindowSettingsHandler windowSettingsHandler)
        {
            this.DataContext = brandedDialogViewModel;
            this.brandedDialogViewModel = brandedDialogViewModel;

            this.windowSettingsHandler = windowSettingsHandler;
        }

        public void InitializeChildView(IDialogChildView dialogChildView)
        {
            this.childControlHost.Content = dialogChildView;
        }

        public void SetDialogId(string dialogId)
        {
            this.dialogId = dialogId;
        }

        public void ShowAsDialog()
        {
            this.ShowDialog();
        }

        public void RaiseOkButtonClick(object sender, EventArgs e)
        {
            // Lets outside code trigger the same OK path; the routed arguments are not read, so
            // null is passed.
            this.HandleOkClick(this, null);
        }

        private void HandleOkClick(object sender, RoutedEventArgs e)
        {
            if (this.OkButtonClicked != null)
            {
                this.OkButtonClicked(this, EventArgs.Empty);
            }

            this.Close();
        }

        private void HandleCancelClick(object sender, RoutedEventArgs e)
        {
            if (this.CancelButtonClicked != null)
            {
                this.CancelButtonClicked(this, EventArgs.Empty);
            }

            this.Close();
        }

        private void HandleWindowLoaded(object sender, RoutedEventArgs e)
        {
            this.windowSettingsHandler.LoadWindowSettings(this, this.dialogId);
        }

        private void HandleWindowClosing(object sender, CancelEventArgs e)
        {
            // Runs on every close, whether by OK, Cancel or the title bar, so size and position
            // are stored each time.
            this.windowSettingsHandler.SaveWindowSettings(this, this.dialogId);
        }
    }
}
