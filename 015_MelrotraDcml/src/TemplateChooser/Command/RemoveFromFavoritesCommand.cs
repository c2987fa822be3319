/*
 * Command that removes the dialog's selected item from the source favorites. When the source
 * selection is the quick access favorites entry, it also removes the item from the target template
 * containers. Execute removes the first favorite with the same path, then raises HandleExecuted
 * with the selected item, or with null when the item was removed from the targets.
 * HandleSelectedItemChanged re-raises CanExecuteChanged so bound controls query CanExecute again.
 */
using Appccelerate.Events;
using Melrotra.Dcml.TemplateChooser.Source;
using Melrotra.Dcml.TemplateChooser.Target;
using System;
using System.Linq;
using System.Windows.Input;

namespace Melrotra.Dcml.TemplateChooser.Command
{
    public class RemoveFromFavoritesCommand : IRemoveFromFavoritesCommand
    {
        #region Event implementation
        public event EventHandler<Appccelerate.Events.EventArgs<ITemplateChooserItemViewModel>> HandleExecuted;
        #endregion

        #region Members

        private readonly ITemplateChooserDialogViewModel templateChooserDialogViewModel;
        private readonly ITemplateChooserSourceViewModel templateChooserSourceViewModel;
        private readonly ITemplateChooserTargetViewModel templateChooserTargetViewModel;

        private bool canExecute = true;

        #endregion // Members

        #region Constructor

        public RemoveFromFavoritesCommand(ITemplateChooserDialogViewModel templateChooserDialogViewModel, ITemplateChooserSourceViewModel templateChooserSourceViewModel, ITemplateChooserTargetViewModel templateChooserTargetViewModel)
        {
            this.templateChooserDialogViewModel = templateChooserDialogViewModel;
            this.templateChooserSourceViewModel = templateChooserSourceViewModel;
            this.templateChooserTargetViewModel = templateChooserTargetViewModel;
        }

        #endregion // Constructor

        #region ICommand members

        public void Execute(object parameter)
        {
            // Taken from the source list rather than the dialog; its flags decide below whether
            // the targets are also changed.
            var selectedSource = this.templateChooserSourceViewModel.SelectedItem;
            // get the selected item from the combo box
            var selectedItem = this.templateChooserDialogViewModel.SelectedItem;
            if (selectedItem == null)
            {
                return;
            }
            // find the selected item in the source view model
            var selectedSourceItem = this.templateChooserSourceViewModel.Favorites.FirstOrDefault(x => x.Path == selectedItem.Path);
            // Only the first favorite with the same path is removed; no match is not an error.
            if (selectedSourceItem != null)
            {
                // remove the found item
                this.templateChooserSourceViewModel.Favorites.Remove(selectedSourceItem);
            }

            // if the favorite folder is on the quick folder then also delete it from the target
            if (selectedSource.IsQuickAccess && selectedSource.IsFavorites)
            {
                // Here the item is looked up as an object, not by path as in Favorites.
                if (this.templateChooserTargetViewModel.TemplateContainers.Contains(selectedItem))
                {
                    this.templateChooserTargetViewModel.TemplateContainers.Remove(selectedItem);
                    // Clearing the local makes HandleExecuted report no item, since the item is no
                    // longer among the targets.
                    selectedItem = null;
                }
            }

            // Raised on every run that passes the null check, whether or not anything was removed.
            this.HandleExecuted?.Invoke(this, new Appccelerate.Events.EventArgs<ITemplateChooserItemViewModel>(selectedItem));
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
