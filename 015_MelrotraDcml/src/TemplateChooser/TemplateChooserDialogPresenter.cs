/*
 * Coordinates a template-choosing dialog made of a source tree, a target list and a search results
 * pane, each a presenter, view and view model, plus six commands for quick access, favorites,
 * cache clearing and searching. Initialize must run before Show: it stores the captions and
 * solution name, binds the dialog view to its view model, initializes the source and search
 * presenters, places the three child controls, assigns the commands and wires all events. A
 * selection in any pane becomes the dialog view model's SelectedItem, which drives the
 * quick-access and favorites button states and the chosen-items signal. Choosing or cancelling
 * turns the selection into a small XML result raised through RaiseUpdateDialogResult.
 */
using Appccelerate.Events;
using Melrotra.Dcml.TemplateChooser.Command;
using Melrotra.Dcml.TemplateChooser.Source;
using Melrotra.Dcml.TemplateChooser.Target;
using Melrotra.Solutions.SolutionParts.DataItems.ChooserRoots;
using Melrotra.Solutions.SolutionParts.QuickAccess;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security;
using System.Windows.Controls;
using Melrotra.Dcml.TemplateChooser.SearchResult;
using Castle.Core.Internal;

namespace Melrotra.Dcml.TemplateChooser
{
    public class TemplateChooserDialogPresenter : ITemplateChooserDialogPresenter
    {
        private readonly ITemplateChooserDialogView templateChooserDialogView;

        private readonly ITemplateChooserDialogViewModel templateChooserDialogViewModel;

        /// <summary>
        /// Each pane is handled through its presenter for lifecycle calls, its view for UI events
        /// and its view model for state such as SelectedItem and collections.
        /// </summary>
        private readonly ITemplateChooserSourcePresenter templateChooserSourcePresenter;
        private readonly ITemplateChooserSourceView templateChooserSourceView;
        private readonly ITemplateChooserSourceViewModel templateChooserSourceViewModel;

        private readonly ITemplateChooserSearchPresenter templateChooserSearchPresenter;
        private readonly ITemplateChooserSearchView templateChooserSearchView;
        private readonly ITemplateChooserSearchViewModel templateChooserSearchViewModel;

        private readonly ITemplateChooserTargetPresenter templateChooserTargetPresenter;
        private readonly ITemplateChooserTargetView templateChooserTargetView;
        private readonly ITemplateChooserTargetViewModel templateChooserTargetViewModel;

        /// <summary>
        /// The same command instances are handed to the dialog view model in SetCommands and
        /// listened to in BindEventHandling, so their executions come back to this presenter.
        /// </summary>
        private readonly IAddToQuickAccessCommand addToQuickAccessCommand;
        private readonly IRemoveFromQuickAccessCommand removeFromQuickAccessCommand;
        private readonly IAddToFavoritesCommand addToFavoritesCommand;
        private readonly IRemoveFromFavoritesCommand removeFromFavoritesCommand;
        private readonly IClearCacheCommand clearCacheCommand;
        private readonly IPerformClearSearchCommand performClearSearchCommand;

        /// <summary>
        /// Kept from Initialize until a result is built; it is escaped into the Solution element of
        /// every result, successful or not.
        /// </summary>
        private string solutionName;
        /// <summary>
        /// Captions are cached by Initialize and copied to the view model only in Show, so Show has
        /// to follow Initialize for them to appear.
        /// </summary>
        private string title;
        private string text;
        private string addQuickAccessButtonCaption;
        private string removeQuickAccessButtonCaption;
        private string addFavoritesButtonCaption;
        private string removeFavoritesButtonCaption;

        /// <summary>
        /// Swapped into PerformClearSearchImage: Initialize sets the search icon, and a finished
        /// search switches it to the clear icon in HandleUpdateSearchStatus.
        /// </summary>
        private const string PerformSearchImage = "Images/performsearch_default_16.png";
        private const string ClearSearchImage = "Images/clearsearch_default_16.png";

        /// <summary>
        /// Only stores the dependencies; no view binding or event wiring happens until Initialize.
        /// </summary>
        public TemplateChooserDialogPresenter(ITemplateChooserDialogView templateChooserDialogView,
                                              ITemplateChooserDialogViewModel templateChooserDialogViewModel,
                                              ITemplateChooserSourcePresenter templateChooserSourcePresenter,
                                              ITemplateChooserSourceView templateChooserSourceView,
                                              ITemplateChooserSourceViewModel templateChooserSourceViewModel,
                                              ITemplateChooserSearchPresenter templateChooserSearchPresenter,
                                              ITemplateChooserSearchView templateChooserSearchView,
                                              ITemplateChooserSearchViewModel templateChooserSearchViewModel,
                                              ITemplateChooserTargetPresenter templateChooserTargetPresenter,
                                              ITemplateChooserTargetView templateChooserTargetView,
                                              ITemplateChooserTargetViewModel templateChooserTargetViewModel,
                                              IAddToQuickAccessCommand addToQuickAccessCommand,
                                              IRemoveFromQuickAccessCommand removeFromQuickAccessCommand,
                                              IAddToFavoritesCommand addToFavoritesCommand,
                                              IRemoveFromFavoritesCommand removeFromFavoritesCommand,
                                              IClearCacheCommand clearCacheCommand,
                                              IPerformClearSearchCommand performClearSearchCommand)
        {
            this.templateChooserDialogView = templateChooserDialogView;
            this.templateChooserDialogViewModel = templateChooserDialogViewModel;
            this.templateChooserSourcePresenter = templateChooserSourcePresenter;
            this.templateChooserSourceView = templateChooserSourceView;
            this.templateChooserSourceViewModel = templateChooserSourceViewModel;
            this.templateChooserSearchPresenter = templateChooserSearchPresenter;
            this.templateChooserSearchView = templateChooserSearchView;
            this.templateChooserSearchViewModel = templateChooserSearchViewModel;
            this.templateChooserTargetPresenter = templateChooserTargetPresenter;
            this.templateChooserTargetView = templateChooserTargetView;
            this.templateChooserTargetViewModel = templateChooserTargetViewModel;
            this.addToQuickAccessCommand = addToQuickAccessCommand;
            this.removeFromQuickAccessCommand = removeFromQuickAccessCommand;
            this.addToFavoritesCommand = addToFavoritesCommand;
            this.removeFromFavoritesCommand = removeFromFavoritesCommand;
            this.clearCacheCommand = clearCacheCommand;
            this.performClearSearchCommand = performClearSearchCommand;
        }

        /// <summary>
        /// Carries whether a file is chosen: a non-null source selection raises it with false, and
        /// target and search selections raise it with a computed value.
        /// </summary>
        public event EventHandler<EventArgs<bool>> RaiseControlHasChosenItemsChanged;
        /// <summary>
        /// Carries the XML string built by HandleChooseTemplate or HandleCancelForm; with no
        /// subscriber the result is simply dropped.
        /// </summary>
        public event EventHandler<EventArgs<string>> RaiseUpdateDialogResult;

        public UserControl ViewAsUserControl
        {
            get { return this.templateChooserDialogView.AsUserControl; }
        }

        /// <summary>
        /// Pushes the captions stored by Initialize into the dialog view model, then shows the
        /// source and target panes; the search pane gets no Show call here.
        /// </summary>
        public void Show()
        {
            this.templateChooserDialogViewModel.Title = this.title;
            this.templateChooserDialogViewModel.Text = this.text;
            this.templateChooserDialogViewModel.AddQuickAccessButtonCaption = this.addQuickAccessButtonCaption;
            this.templateChooserDialogViewModel.RemoveQuickAccessButtonCaption = this.removeQuickAccessButtonCaption;
            this.templateChooserDialogViewModel.AddFavoritesButtonCaption = this.addFavoritesButtonCaption;
            this.templateChooserDialogViewModel.RemoveFavoritesButtonCaption = this.removeFavoritesButtonCaption;

            this.templateChooserSourcePresenter.Show();
            this.templateChooserTargetPresenter.Show();
        }

        /// <summary>
        /// Persistence is left to the source presenter first and then the target presenter.
        /// </summary>
        public void Save()
        {
            this.templateChooserSourcePresenter.Save();
            this.templateChooserTargetPresenter.Save();
        }

        /// <summary>
        /// InitializeMainView runs first, so the dialog view has its data context and the shared
        /// ReferenceHolder item list exists before any sub-presenter or handler uses it. Child
        /// controls and commands are set before events are wired, and the search icon is set last.
        /// Each call adds every event subscription again, so a second call makes each handler run
        /// twice per event.
        /// </summary>
        public void Initialize(IEnumerable<ChooserRootDataItem> chooserRoots,
                               IQuickAccess quickAccess,
                               string solutionName,
                               string title,
                               string text,
                               string addQuickAccessButtonCaption,
                               string removeQuickAccessButtonCaption,
                               string addFavoritesButtonCaption,
                               string removeFavoritesButtonCaption,
                               string[] itemsFilter)
        {
            this.solutionName = solutionName;
            this.title = title;
            this.text = text;
            this.addQuickAccessButtonCaption = addQuickAccessButtonCaption;
            this.removeQuickAccessButtonCaption = removeQuickAccessButtonCaption;
            this.addFavoritesButtonCaption = addFavoritesButtonCaption;
            this.removeFavoritesButtonCaption = removeFavoritesButtonCaption;

            this.InitializeMainView();
            this.InitializeSubPresenters(chooserRoots, quickAccess, itemsFilter);
            this.SetChildControls();
            this.SetCommands();
            this.BindEventHandling();

            this.templateChooserDialogViewModel.PerformClearSearchImage = PerformSearchImage;
        }

        /// <summary>
        /// Builds the result from the current SelectedItem, which is read without a null check: a
        /// file yields a success result with ID, folder, name and full path, anything else the same
        /// failure shape as a cancel.
        /// </summary>
        public void HandleChooseTemplate(object sender, EventArgs e)
        {
            string result;

            if (this.templateChooserDialogViewModel.SelectedItem.IsFile)
            {
                // For a path such as C:\T\Offer.dotx the ID is Offer and the file name Offer.dotx;
                // TemplatePath below comes from the item's ContainerPath, not from the directory
                // part of Path.
                string templateID = Path.GetFileNameWithoutExtension(this.templateChooserDialogViewModel.SelectedItem.Path);
                string fileName = Path.GetFileName(this.templateChooserDialogViewModel.SelectedItem.Path);

                // Successful is -1 when a file was chosen. DefaultFolder, DefaultSearchPattern and
                // DefaultChooserProtectedMode are fixed text and never follow the selection. Every
                // inserted value goes through SecurityElement.Escape, so a path such as
                // "A&B\x.dotx" becomes "A&amp;B\x.dotx" and keeps the XML well formed.
                result = string.Format(@"<?xml version=""1.0"" encoding=""ISO-8859-1""?><Results><Successful>-1</Successful><Solution>{0}</Solution><TemplateID>{1}</TemplateID><TemplatePath>{2}</TemplatePath><TemplateFilename>{3}</TemplateFilename><TemplateFullname>{4}</TemplateFullname><DefaultFolder>02 Sales</DefaultFolder><DefaultSearchPattern>letter*Offer.dotx</DefaultSearchPattern><DefaultChooserProtectedMode>1</DefaultChooserProtectedMode></Results>",
                    SecurityElement.Escape(this.solutionName),
                    SecurityElement.Escape(templateID),
                    SecurityElement.Escape(this.templateChooserDialogViewModel.SelectedItem.ContainerPath),
                    SecurityElement.Escape(fileName),
                    SecurityElement.Escape(this.templateChooserDialogViewModel.SelectedItem.Path)
                    );
            }
            else
            {
                // A folder or other non-file selection reports Successful 0 with only the solution
                // name.
                result = string.Format(@"<?xml version=""1.0"" encoding=""ISO-8859-1""?><Results><Successful>0</Successful><Solution>{0}</Solution></Results>", SecurityElement.Escape(this.solutionName));
            }

            this.HandleResultDefined(result);
        }

        /// <summary>
        /// Cancel reports Successful 0 with only the escaped solution name, whatever is selected.
        /// </summary>
        public void HandleCancelForm(object sender, EventArgs e)
        {
            string result = string.Format(@"<?xml version=""1.0"" encoding=""ISO-8859-1""?><Results><Successful>0</Successful><Solution>{0}</Solution></Results>", SecurityElement.Escape(this.solutionName));

            this.HandleResultDefined(result);
        }

        /// <summary>
        /// Clears and refills the target's TemplateContainers in place, keeping the same collection
        /// instance the target view model exposes. ForEach is the Castle.Core.Internal extension,
        /// as IList has no ForEach of its own.
        /// </summary>
        private void RenewTemplateContainer(IList<ITemplateChooserItemViewModel> list)
        {
            this.templateChooserTargetViewModel.TemplateContainers.Clear();
            list.ForEach(x => this.templateChooserTargetViewModel.TemplateContainers.Add(x));
        }

        /// <summary>
        /// Hands the injected command instances to the dialog view model; their events are
        /// subscribed separately in BindEventHandling.
        /// </summary>
        private void SetCommands()
        {
            this.templateChooserDialogViewModel.ClearCacheCommand = this.clearCacheCommand;
            this.templateChooserDialogViewModel.PerformClearSearchCommand = this.performClearSearchCommand;
            this.templateChooserDialogViewModel.AddToQuickAccessCommand = this.addToQuickAccessCommand;
            this.templateChooserDialogViewModel.RemoveFromQuickAccessCommand = this.removeFromQuickAccessCommand;
            this.templateChooserDialogViewModel.AddToFavoritesCommand = this.addToFavoritesCommand;
            this.templateChooserDialogViewModel.RemoveFromFavoritesCommand = this.removeFromFavoritesCommand;
        }
        
        private void InitializeMainView()
        {
            this.templateChooserDialogView.Initialize(this.templateChooserDialogViewModel);
        }

        /// <summary>
        /// The target presenter gets no Initialize call; its contents are filled by
        /// RenewTemplateContainer and by the expand handler.
        /// </summary>
        private void InitializeSubPresenters(IEnumerable<ChooserRootDataItem> chooserRoots, IQuickAccess quickAccess, string[] itemsFilter)
        {
            this.templateChooserSourcePresenter.Initialize(chooserRoots, quickAccess, itemsFilter);

            this.templateChooserSearchPresenter.Initialize(chooserRoots, itemsFilter);
        }

        /// <summary>
        /// The dialog view model holds the three child views as UserControls for the dialog to
        /// host.
        /// </summary>
        private void SetChildControls()
        {
            this.templateChooserDialogViewModel.TemplateChooserSource = this.templateChooserSourceView.AsUserControl;
            this.templateChooserDialogViewModel.TemplateChooserSearchResults = this.templateChooserSearchView.AsUserControl;
            this.templateChooserDialogViewModel.TemplateChooserTarget = this.templateChooserTargetView.AsUserControl;
        }

        /// <summary>
        /// Selection and expansion events from the child views go to this presenter's handlers,
        /// double-clicks in the target and search panes go straight to the dialog view's
        /// RaiseOkButtonPressed, and search box keys go to the perform/clear search command.
        /// Command executions re-evaluate the button states, and removing from quick access also
        /// asks the source view to reselect an item.
        /// </summary>
        private void BindEventHandling()
        {
            this.templateChooserSourceView.TemplateChooserSourceSelectionChanged += this.HandleTemplateChooserSourceSelectionChanged;

            this.templateChooserTargetView.TemplateChooserTargetItemExpanded += this.HandleTemplateChooserTargetTreeViewItemExpanded;
            this.templateChooserTargetView.TemplateChooserTargetItemDoubleClicked += this.templateChooserDialogView.RaiseOkButtonPressed;
            this.templateChooserTargetViewModel.SelectedItemChanged += this.HandleTargetItemChanged;

            // Search selection first reaches the search view model, whose own SelectedItemChanged
            // then reaches HandleSearchItemChanged below.
            this.templateChooserSearchView.SelectedItemChanged += this.templateChooserSearchViewModel.HandleSelectedItemChanged;
            this.templateChooserSearchView.TemplateItemDoubleClicked += this.templateChooserDialogView.RaiseOkButtonPressed;
            this.templateChooserSearchViewModel.SelectedItemChanged += this.HandleSearchItemChanged;

            this.templateChooserDialogView.SearchBoxEnterPressed += this.performClearSearchCommand.HandleSearchBoxEnterPressed;
            this.templateChooserDialogView.SearchBoxCancelPressed += this.performClearSearchCommand.HandleSearchBoxCancelPressed;

            // Lets the current non-search selection be remembered before a search replaces it.
            this.templateChooserSearchPresenter.HandleBeforeSearch += this.SaveFocusItemBeforeSearch;
            this.templateChooserSearchPresenter.UpdateSearchStatus += this.HandleUpdateSearchStatus;

            this.templateChooserSearchPresenter.HandleDisplayCommandButtons += this.HandleDisplayCommandButtons;
            // Adds the event's current invocation list, not the event itself, so only handlers
            // already subscribed to RaiseControlHasChosenItemsChanged before Initialize receive
            // these search-presenter signals; if there are none, nothing is added.
            this.templateChooserSearchPresenter.HandleDisplayFunctionButtons += this.RaiseControlHasChosenItemsChanged;

            this.templateChooserSearchView.TemplateChooserSearchItemExpanded += this.templateChooserSearchPresenter.HandleTreeViewItemExpanded;

            this.clearCacheCommand.CacheCleared += this.HandleCacheCleared;
            this.addToQuickAccessCommand.HandleExecuted += this.ToggleQuickAccessCommandButtons;
            this.removeFromQuickAccessCommand.HandleExecuted += this.ToggleQuickAccessCommandButtons;
            this.removeFromQuickAccessCommand.ReselectItemEvent += this.templateChooserSourceView.HandleSelectItem;
            this.addToFavoritesCommand.HandleExecuted += this.ToggleFavoritesCommandButtons;
            this.removeFromFavoritesCommand.HandleExecuted += this.ToggleFavoritesCommandButtons;
        }

        /// <summary>
        /// Only SearchFinished is acted on: it ends the searching state, switches the icon to the
        /// clear image, and clears IsKeyPressHandling so the view passes the next Enter in the
        /// search box on again. Other statuses are ignored.
        /// </summary>
        private void HandleUpdateSearchStatus(object sender, EventArgs<TemplateChooserSearchPresenter.SearchStatus> e)
        {
            if (e.Value == TemplateChooserSearchPresenter.SearchStatus.SearchFinished)
            {
                this.templateChooserDialogViewModel.IsSearching = false;
                this.templateChooserDialogViewModel.PerformClearSearchImage = ClearSearchImage;
                this.templateChooserDialogView.IsKeyPressHandling = false;//Reset the keypress handling indicator
                this.templateChooserSearchView.HandleSearchFinished();
            }
        }

        /// <summary>
        /// A null selection is ignored and changes nothing. Otherwise the item becomes
        /// SelectedItem, its buttons are updated and the target pane is refilled, and the
        /// chosen-items signal is then raised with false whatever was selected.
        /// </summary>
        private void HandleTemplateChooserSourceSelectionChanged(object sender, EventArgs<ITemplateChooserItemViewModel> e)
        {
            ITemplateChooserItemViewModel templateChooserItemViewModel = e.Value;

            if (templateChooserItemViewModel == null)
            {
                return;
            }

            this.templateChooserDialogViewModel.SelectedItem = templateChooserItemViewModel;

            this.DisplayCommandButtons(templateChooserItemViewModel);

            // A non-folder item flagged both quick access and favorites shows the favorites list;
            // a folder shows its contents; anything else empties the target pane.
            if (templateChooserItemViewModel.IsQuickAccess && templateChooserItemViewModel.IsFavorites && !templateChooserItemViewModel.IsFolder)
            {
                this.RenewTemplateContainer(this.templateChooserSourcePresenter.Favorites);
            }
            else if (templateChooserItemViewModel.IsFolder)
            {
                // Clear cache availability is re-checked right after the folder is loaded, since
                // it depends on the shared ReferenceHolder item list.
                var list = this.templateChooserSourcePresenter.GetTargetFolderContainer(templateChooserItemViewModel.Path, true);

                this.UpdateClearCacheState();
                this.RenewTemplateContainer(list);
            }
            else
            {
                this.templateChooserTargetViewModel.TemplateContainers.Clear();
            }

            if (RaiseControlHasChosenItemsChanged != null)
            {
                this.RaiseControlHasChosenItemsChanged(this, new EventArgs<bool>(false));
            }
        }

        /// <summary>
        /// Unlike the source handler, a null selection is copied too, clearing SelectedItem while
        /// leaving the button states as they were.
        /// </summary>
        private void HandleTargetItemChanged(object sender, EventArgs e)
        {
            var selectedItem = this.templateChooserTargetViewModel.SelectedItem;
            this.templateChooserDialogViewModel.SelectedItem = selectedItem;

            if (selectedItem != null)
            {
                this.DisplayCommandButtons(selectedItem);
            }

            if (RaiseControlHasChosenItemsChanged != null)
            {
                // True only when the target pane has entries and the selection is a file; a folder
                // selected in a non-empty pane gives false.
                var hasChosenItems = this.templateChooserTargetViewModel.TemplateContainers.Any() && this.templateChooserDialogViewModel.SelectedItem != null && this.templateChooserDialogViewModel.SelectedItem.IsFile;
                RaiseControlHasChosenItemsChanged(this, new EventArgs<bool>(hasChosenItems));
            }
        }

        /// <summary>
        /// Mirrors the target handler, but emptiness is judged on the search results rather than
        /// the target containers.
        /// </summary>
        private void HandleSearchItemChanged(object sender, EventArgs e)
        {
            var selectedItem = this.templateChooserSearchViewModel.SelectedItem;
            this.templateChooserDialogViewModel.SelectedItem = selectedItem;

            if (selectedItem != null)
            {
                this.DisplayCommandButtons(selectedItem);
            }

            if (RaiseControlHasChosenItemsChanged != null)
            {
                var hasChosenItems = this.templateChooserSearchViewModel.SearchResults.Any() && this.templateChooserDialogViewModel.SelectedItem != null && this.templateChooserDialogViewModel.SelectedItem.IsFile;
                RaiseControlHasChosenItemsChanged(this, new EventArgs<bool>(hasChosenItems));
            }
        }

        private void HandleResultDefined(string result)
        {
            if (RaiseUpdateDialogResult != null)
            {
                RaiseUpdateDialogResult(this, new EventArgs<string>(result));
            }
        }

        /// <summary>
        /// On expansion a folder's children are replaced by the folder's contents as returned by
        /// the source presenter; expanding a file item changes nothing.
        /// </summary>
        private void HandleTemplateChooserTargetTreeViewItemExpanded(object sender, EventArgs<ITemplateChooserItemViewModel> e)
        {
            ITemplateChooserItemViewModel itemForCurrentCommand = e.Value;

            if (itemForCurrentCommand.IsFolder)
            {
                var list = this.templateChooserSourcePresenter.GetTargetFolderContainer(itemForCurrentCommand.Path, true);

                this.UpdateClearCacheState();

                itemForCurrentCommand.Children.Clear();

                list.ForEach(container => itemForCurrentCommand.Children.Add(container));
            }
        }

        private void HandleCacheCleared(object sender, EventArgs e)
        {
            this.UpdateClearCacheState();
        }

        private void HandleDisplayCommandButtons(object sender, EventArgs<ITemplateChooserItemViewModel> e)
        {
            ITemplateChooserItemViewModel selectedItem = e.Value;
            this.DisplayCommandButtons(selectedItem);
        }

        /// <summary>
        /// Clear cache is allowed only when the shared ReferenceHolder item list exists and holds
        /// at least one entry; null and empty both disable it.
        /// </summary>
        private void UpdateClearCacheState()
        {
            if (ReferenceHolder.TemplateChooserItemList != null && ReferenceHolder.TemplateChooserItemList.Any())
            {
                this.templateChooserDialogViewModel.IsAllowClearCache = true;
                return;
            }

            this.templateChooserDialogViewModel.IsAllowClearCache = false;
        }

        /// <summary>
        /// Wraps the item in event args so the same toggle methods serve both direct calls and
        /// command HandleExecuted events.
        /// </summary>
        private void DisplayCommandButtons(ITemplateChooserItemViewModel templateChooserItemViewModel)
        {
            EventArgs<ITemplateChooserItemViewModel> e = new EventArgs<ITemplateChooserItemViewModel>(templateChooserItemViewModel);

            this.ToggleQuickAccessCommandButtons(this, e);
            this.ToggleFavoritesCommandButtons(this, e);
        }

        /// <summary>
        /// Both buttons stay disabled unless the item is the concrete TemplateChooserItemViewModel,
        /// since the as cast yields null otherwise. Add needs a folder that is not a chooser root
        /// and whose path matches none of the source view model's direct Children. Remove needs a
        /// folder that is either a source sub-item or an item outside the source tree whose path
        /// equals one of those children; for example, a target folder already pinned enables remove
        /// but not add.
        /// </summary>
        private void ToggleQuickAccessCommandButtons(object sender, EventArgs<ITemplateChooserItemViewModel> e)
        {
            var selectedItem = e.Value as TemplateChooserItemViewModel;

            bool addQuickAccessButtonEnabled = false;
            bool removeQuickAccessButtonEnabled = false;

            if (selectedItem != null)
            {
                addQuickAccessButtonEnabled = selectedItem.IsFolder &&
                                              !selectedItem.IsChooserRoot &&
                                              templateChooserSourceViewModel.Children.All(x => x.Path != selectedItem.Path);

                removeQuickAccessButtonEnabled = selectedItem.IsFolder && (selectedItem.IsSubItem && selectedItem.IsSourceItem ||
                    !(selectedItem.IsSourceItem) && templateChooserSourceViewModel.Children.Any(x => x.Path == selectedItem.Path));
            }

            this.templateChooserDialogViewModel.AddQuickAccessButtonEnabled = addQuickAccessButtonEnabled;
            this.templateChooserDialogViewModel.RemoveQuickAccessButtonEnabled = removeQuickAccessButtonEnabled;
        }

        /// <summary>
        /// For files, remove is the exact complement of add: a file whose path is already in
        /// Favorites enables remove, any other file enables add, and folders or non-concrete items
        /// enable neither.
        /// </summary>
        private void ToggleFavoritesCommandButtons(object sender, EventArgs<ITemplateChooserItemViewModel> e)
        {
            var selectedItem = e.Value as TemplateChooserItemViewModel;

            bool addFavoritesButtonEnabled = false;
            bool removeFavoritesButtonEnabled = false;

            if (selectedItem != null)
            {
                addFavoritesButtonEnabled = selectedItem.IsFile && templateChooserSourceViewModel.Favorites.All(x => x.Path != selectedItem.Path);
                removeFavoritesButtonEnabled = selectedItem.IsFile && !addFavoritesButtonEnabled;
            }

            this.templateChooserDialogViewModel.AddFavoritesButtonEnabled = addFavoritesButtonEnabled;
            this.templateChooserDialogViewModel.RemoveFavoritesButtonEnabled = removeFavoritesButtonEnabled;
        }

        /// <summary>
        /// Only a selection that is not itself a search result is stored, so repeated searches keep
        /// the last pane selection rather than an earlier result.
        /// </summary>
        private void SaveFocusItemBeforeSearch(object sender, EventArgs e)
        {
            if (templateChooserDialogViewModel.SelectedItem != null && !templateChooserDialogViewModel.SelectedItem.IsSearchResult)
            {
                templateChooserDialogViewModel.SavedSelectedItem = templateChooserDialogViewModel.SelectedItem;
            }
        }
    }
}
