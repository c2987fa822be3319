using System.Collections.Generic;
using Appccelerate.Events;
using Melrotra.Solutions.SolutionParts.DataItems.ChooserRoots;
using Melrotra.Solutions.SolutionParts.QuickAccess;

namespace Melrotra.Dcml.TemplateChooser.Source
{
    /// <summary>
    ///     Presenter for management in the <see cref="TemplateChooserSourceView" />.
    /// </summary>
    public interface ITemplateChooserSourcePresenter : IPresenter
    {
        /// <summary>
        /// Gets the favorites.
        /// </summary>
        /// <value>
        /// The favorites.
        /// </value>
        IList<ITemplateChooserItemViewModel> Favorites { get; }

        /// <summary>
        ///     Initializes the specified dictionary containing the thingies for the source view.
        /// </summary>
        /// <param name="chooserRoots">The chooser roots.</param>
        /// <param name="quickAccess">The QuickAccess </param>
        /// <param name="itemsFilter">File extensions and ShortcutPaths to filter on, to be displayed by TemplateChooser</param>
        void Initialize(IEnumerable<ChooserRootDataItem> chooserRoots, IQuickAccess quickAccess, string[] itemsFilter);

        /// <summary>
        /// Gets the target folder container from the current tab (QuickAccess or Favorite).
        /// </summary>
        /// <param name="parentFolder">The parent folder.</param>
        /// <param name="getSubfolderItems">if set to <c>true</c> [get subfolder items].</param>
        /// <returns>
        /// The target folder container.
        /// </returns>
        IList<ITemplateChooserItemViewModel> GetTargetFolderContainer(string parentFolder, bool getSubfolderItems = true);
    }
}
