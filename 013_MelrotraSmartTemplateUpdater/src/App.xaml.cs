/*
 * Defines the WPF application object. It loads its markup when constructed, and it turns an
 * exception left unhandled on the UI dispatcher into an error message box instead of ending the
 * process.
 */
namespace Melrotra.SmartTemplateUpdater
{
    using System;
    using System.Windows;
    using System.Windows.Threading;
    using Caliburn.Micro;

    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
        public App()
        {
            // Loads the resources and settings declared in App.xaml; Startup.Main reaches this
            // constructor through App.Main.
            this.InitializeComponent();
        }

        private void App_OnDispatcherUnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e)
        {
            string exceptionMessage = e.Exception != null ? e.Exception.Message : "unkown";

            MessageBox.Show("The operation was canceled, because of the error: "
                            + exceptionMessage,
                            "Error", MessageBoxButton.OK, MessageBoxImage.Hand, MessageBoxResult.OK, MessageBoxOptions.DefaultDesktopOnly);
            // Marking the exception handled keeps WPF from shutting the application down, so the
            // user can go back to the window after closing the box.
            e.Handled = true;
        }
    }
}
