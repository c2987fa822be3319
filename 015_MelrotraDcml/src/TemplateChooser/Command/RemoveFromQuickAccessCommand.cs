/*
 * Command that removes the dialog's selected item from the source children and picks a
 * neighbouring source item to select instead. Execute finds the entry by path, removes it and
 * clears the item's source flags. It then computes a new index, updates both the source and dialog
 * selection when that index is above zero, and raises ReselectItemEvent and HandleExecuted with
 * the source selection. HandleSelectedItemChanged re-raises CanExecuteChanged so bound controls
 * query CanExecute again.
 */
using Appccelerate.Events;
using Melrotra.Dcml.TemplateChooser.Source;
using Melrotra.Dcml.TemplateChooser.Target;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Input;

namespace Melrotra.Dcml.TemplateChooser.Command
{
    public class RemoveFromQuickAccessCommand : IRemoveFromQuickAccessCommand
    {
        #region Event Implementation
        /// <summary>
        /// Event for Reselecting a ComboBox item
        /// </summary>
        public event EventHandler<Appccelerate.Events.EventArgs<ITemplateChooserItemViewModel>> ReselectItemEvent;
        /// <summary>
        /// Raised on every run that passes the null check, even when no entry matched, carrying the
        /// current source selection.
        /// </summary>
        public event EventHandler<Appccelerate.Events.EventArgs<ITemplateChooserItemViewModel>> HandleExecuted;
        #endregion


        #region Members

        private readonly ITemplateChooserDialogViewModel templateChooserDialogViewModel;
        private readonly ITemplateChooserSourceViewModel templateChooserSourceViewModel;

        private bool canExecute = true;

        #endregion // Members

        #region Constructor

        public RemoveFromQuickAccessCommand(ITemplateChooserDialogViewModel templateChooserDialogViewModel, ITemplateChooserSourceViewModel templateChooserSourceViewModel)
        {
            this.templateChooserDialogViewModel = templateChooserDialogViewModel;
            this.templateChooserSourceViewModel = templateChooserSourceViewModel;
        }

        #endregion // Constructor

        #region ICommand members

        public void Execute(object parameter)
        {
            // get the selected item from the combo box
            var selectedItem = this.templateChooserDialogViewModel.SelectedItem;
            if (selectedItem == null)
            {
                return;
            }
            // find the selected item in the source view model
            var selectedSourceItem = this.templateChooserSourceViewModel.Children.FirstOrDefault(x => x.Path == selectedItem.Path);
            if (selectedSourceItem != null)
            {
                // find the index of the selected item
                var indexOfRemovingElement = this.templateChooserSourceViewModel.Children.IndexOf(selectedSourceItem);
                // remove the found item
                this.templateChooserSourceViewModel.Children.Remove(selectedSourceItem);
                // reset changed properties in selected item
                selectedItem.IsSourceItem = false;
                // Clearing the source flags lets AddToQuickAccessCommand accept this item again,
                // because it skips items already marked as source items.
                selectedItem.IsSubItem = false;
                // mark new index for selection after the item were removed
                var newIndex = indexOfRemovingElement >= this.templateChooserSourceViewModel.Children.Count - 1 ? this.templateChooserSourceViewModel.Children.Count - 1 : indexOfRemovingElement;
                // A new index of 0 or -1 leaves both selections unchanged, so removing the first
                // entry does not move the selection.
                if (newIndex > 0)
                {
                    // set selected item before raising the ReselectItem event.
                    this.templateChooserSourceViewModel.SelectedItem = this.templateChooserSourceViewModel.Children[newIndex];
                    this.templateChooserDialogViewModel.SelectedItem = this.templateChooserSourceViewModel.Children[newIndex];
                }
                // Raised even when no new item was selected; it then carries the source selection
                // as it was before.
                this.RaiseReselectItemEvent(this.templateChooserSourceViewModel.SelectedItem);
            }
            this.HandleExecuted?.Invoke(this, new Appccelerate.Events.EventArgs<ITemplateChooserItemViewModel>(this.templateChooserSourceViewModel.SelectedItem));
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

        #region Helper
        private void RaiseReselectItemEvent(ITemplateChooserItemViewModel selectedItem)
        {
            // Raised only when a handler is attached.
            if (this.ReselectItemEvent != null)
            {
                this.ReselectItemEvent(this, new Appccelerate.Events.EventArgs<ITemplateChooserItemViewModel>(selectedItem));
            }
        }
        #endregion
    }
}
