/*
 * WPF command that adds the folder selected in the dialog to the source list as a quick access
 * item. Execute skips an item that is missing or already a source item. It shows a message box and
 * stops when the path is already among the source children or the folder does not exist. Otherwise
 * it flags the item, inserts it through ResultHelper.AddAndSort and raises HandleExecuted with it.
 * HandleSelectedItemChanged only re-raises CanExecuteChanged, so bound controls ask CanExecute
 * again.
 */
using Appccelerate.Events;
using Appccelerate.IO;
using Melrotra.Dcml.TemplateChooser.Source;
using Melrotra.Dcml.TemplateChooser.Target;
using Melrotra.IO;
using Ninject;
using Ninject.Extensions.Factory;
using Ninject.Extensions.NamedScope;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Input;

namespace Melrotra.Dcml.TemplateChooser.Command
{
    public class AddToQuickAccessCommand : IAddToQuickAccessCommand
    {
        /// <summary>
        /// Raised only after a successful add, carrying the added item.
        /// </summary>
        public event EventHandler<Appccelerate.Events.EventArgs<ITemplateChooserItemViewModel>> HandleExecuted;

        #region Members

        private readonly IFileSystem fileSystem;
        private readonly ITemplateChooserDialogViewModel templateChooserDialogViewModel;
        private readonly ITemplateChooserSourceViewModel templateChooserSourceViewModel;

        /// <summary>
        /// The value CanExecute returns; it starts as true.
        /// </summary>
        private bool canExecute = true;

        #endregion // Members

        #region Constructor

        public AddToQuickAccessCommand(IFileSystem fileSystem, ITemplateChooserDialogViewModel templateChooserDialogViewModel, ITemplateChooserSourceViewModel templateChooserSourceViewModel)
        {
            this.fileSystem = fileSystem;
            this.templateChooserDialogViewModel = templateChooserDialogViewModel;
            this.templateChooserSourceViewModel = templateChooserSourceViewModel;
        }

        #endregion // Constructor

        #region ICommand members

        public void Execute(object parameter)
        {
            // get the selected item from the combo box
            var selectedItem = this.templateChooserDialogViewModel.SelectedItem;

            // Once added, an item is marked as a source item, so running the command again on it
            // stops here before the duplicate check.
            if (selectedItem == null || selectedItem.IsSourceItem)
            {
                return;
            }

            // check if the selected item is already saved into the source
            var existingItem = templateChooserSourceViewModel.Children.Any(x => x.Path == selectedItem.Path);
            if (existingItem)
            {
                MessageBox.Show("This folder is already added to Quick Access");
                return;
            }

            // check if the folder exists (sanity check)
            bool folderExist = this.fileSystem.DirectoryExists((AbsoluteFolderPath)selectedItem.Path);
            if (folderExist)
            {
                // change item flags
                selectedItem.IsQuickAccess = true;
                selectedItem.IsSourceItem = true;
                selectedItem.IsSubItem = true;

                // add the new item to the source items and sort it in
                ResultHelper.AddAndSort(
                    this.templateChooserSourceViewModel.Children,
                    selectedItem,
                    x => x.IsQuickAccess && x.IsFolder,
                    2);

                this.HandleExecuted?.Invoke(this, new Appccelerate.Events.EventArgs<ITemplateChooserItemViewModel>(selectedItem));
            }
            else
            {
                MessageBox.Show("The folder path doesn't exist!");
            }
        }

        public bool CanExecute(object parameter)
        {
            return this.canExecute;
        }

        public event EventHandler CanExecuteChanged;

        public void HandleSelectedItemChanged(object sender, EventArgs e)
        {
            if (this.CanExecuteChanged != null)
            {
                this.CanExecuteChanged(this, EventArgs.Empty);
            }
        }
        #endregion // ICommand members
    }
}
