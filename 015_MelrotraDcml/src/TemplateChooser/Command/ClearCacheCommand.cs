/*
 * Empties the shared ReferenceHolder.TemplateChooserItemList and raises CacheCleared; when that
 * list is null, nothing is cleared and no event is raised.
 */
using System;

namespace Melrotra.Dcml.TemplateChooser.Command
{
    public class ClearCacheCommand: IClearCacheCommand
    {
        private bool canExecute = true;

        public event EventHandler CanExecuteChanged;

        public event EventHandler CacheCleared;

        public void Execute(object parameter)
        {
            if(ReferenceHolder.TemplateChooserItemList != null){
                ReferenceHolder.TemplateChooserItemList.Clear();
                this.RaiseCacheCleared();
            }
        }

        public bool CanExecute(object parameter)
        {
            return this.canExecute;
        }

        /// <summary>
        /// Only tells bound controls to query CanExecute again, which returns true.
        /// </summary>
        public void HandleSelectedItemChanged(object sender, EventArgs e)
        {
            if (this.CanExecuteChanged != null)
            {
                this.CanExecuteChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// This event is the only way listeners learn that the list was cleared.
        /// </summary>
        private void RaiseCacheCleared()
        {
            if (this.CacheCleared != null)
            {
                this.CacheCleared(this, EventArgs.Empty);
            }
        }
    }


}
