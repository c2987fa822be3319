namespace Melrotra.DcmlFormulaResolver
{
    using System.Windows;

    public partial class ShellView : Window
    {
        public ShellView()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Files dropped anywhere on the window go to ShellViewModel.HandleDrop.
        /// </summary>
        private void OnDrop(object sender, DragEventArgs e)
        {
            ((ShellViewModel)this.DataContext).HandleDrop(e);
        }
    }
}
