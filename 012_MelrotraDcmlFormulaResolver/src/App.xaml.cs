namespace Melrotra.DcmlFormulaResolver
{
    using System.Windows;

    /// <summary>
    /// The application that Startup.Main runs; its resources create the AppBootstrapper.
    /// </summary>
    public partial class App : Application
    {
        public App()
        {
            this.InitializeComponent();
        }
    }
}
