/*
 * Adds the dialog's selected template to the source view model's Favorites. Execute does nothing
 * when there is no selection or the selection is a source item, and it warns when a favorite with
 * the same path already exists. Otherwise it checks that the file exists, sets the item's flags,
 * inserts the item into Favorites and raises HandleExecuted with it. HandleSelectedItemChanged
 * only asks bound controls to query CanExecute again.
 */
using Appccelerate.Events;
using Melrotra.Dcml.TemplateChooser.Source;
using Melrotra.IO;
using System;
using System.Linq;
using System.Windows;
namespace Melrotra.Dcml.TemplateChooser.Command
{
    public class AddToFavoritesCommand : IAddToFavoritesCommand
    {
        private readonly IFileSystem fileSystem;
        private readonly ITemplateChooserDialogViewModel templateChooserDialogViewModel;
        private readonly ITemplateChooserSourceViewModel templateChooserSourceViewModel;

        /// <summary>
        /// Nothing here changes this flag, so CanExecute returns true and all checks happen inside
        /// Execute.
        /// </summary>
        private bool canExecute = true;

        public AddToFavoritesCommand(IFileSystem fileSystem,
            ITemplateChooserDialogViewModel templateChooserDialogViewModel,
            ITemplateChooserSourceViewModel templateChooserSourceViewModel
            )
        {
            this.fileSystem = fileSystem;
            this.templateChooserDialogViewModel = templateChooserDialogViewModel;
            this.templateChooserSourceViewModel = templateChooserSourceViewModel;
        }

        public event EventHandler CanExecuteChanged;
        public event EventHandler<EventArgs<ITemplateChooserItemViewModel>> HandleExecuted;

        public void Execute(object parameter)
        {
            ITemplateChooserItemViewModel currentSelection = this.templateChooserDialogViewModel.SelectedItem;
            if (currentSelection == null || currentSelection.IsSourceItem) { return; }

            // Duplicates are found by plain string equality, which is case-sensitive, so paths
            // that differ only in letter case count as different.
            if (this.templateChooserSourceViewModel.Favorites.Any(x => x.Path == currentSelection.Path))
            {
                MessageBox.Show("This template is already added to Favorites");
                return;
            }

            if (fileSystem.FileExists(currentSelection.Path))
            {
                // The flags are set on the selected item object itself before it is added, so
                // anything holding that item sees the change.
                currentSelection.IsQuickAccess = true;
                currentSelection.IsFavorites = true;
                currentSelection.IsFile = true;

                this.templateChooserSourceViewModel.Favorites.AddAndSort(currentSelection, x => x.IsFavorites);

                // Raised only after a successful add; the two warning paths raise nothing.
                this.HandleExecuted?.Invoke(this, new EventArgs<ITemplateChooserItemViewModel>(currentSelection));
            }
            else
            {
                MessageBox.Show("The template path doesn't exist!");
            }
        }

        public bool CanExecute(object parameter)
        {
            return this.canExecute;
        }

        public void HandleSelectedItemChanged(object sender, EventArgs e)
        {
            if (this.CanExecuteChanged != null)
            {
                this.CanExecuteChanged(this, EventArgs.Empty);
            }
        }
    }
}
