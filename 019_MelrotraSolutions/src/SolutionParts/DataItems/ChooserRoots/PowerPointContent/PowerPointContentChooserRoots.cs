/*
 * Holds the chooser roots for the PowerPoint content chooser in one list. ChooserRoots reads it
 * and ModifiableChooserRoots fills it, and both return the same list.
 */
using System.Collections.Generic;
using Melrotra.Solutions.SolutionParts.DataItems.ChooserRoots;

namespace Melrotra.Solutions.SolutionParts.DataItems.ChooserRoots.PowerPointContent
{
    public class PowerPointContentChooserRoots : IPowerPointContentChooserRoots
    {
        private readonly List<ChooserRootDataItem> chooserRoots = new List<ChooserRootDataItem>();

        #region IChooserRootDataItems

        public IEnumerable<ChooserRootDataItem> ChooserRoots
        {
            get { return chooserRoots; }
        }

        public IList<ChooserRootDataItem> ModifiableChooserRoots
        {
            get { return chooserRoots; }
        }

        #endregion
    }
}
