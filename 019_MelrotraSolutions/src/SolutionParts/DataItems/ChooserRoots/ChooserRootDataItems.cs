/*
 * Collects chooser roots in one list that is exposed twice: ChooserRoots for reading and
 * ModifiableChooserRoots for parsers to add to. Both return the same list instance.
 */
using System.Collections.Generic;

namespace Melrotra.Solutions.SolutionParts.DataItems.ChooserRoots
{
    public class ChooserRootDataItems : IChooserRootDataItems
    {
        private readonly List<ChooserRootDataItem> chooserRoots = new List<ChooserRootDataItem>();

        #region IChooserRootDataItems

        public IEnumerable<ChooserRootDataItem> ChooserRoots
        {
            get {return chooserRoots; }
        }

        public IList<ChooserRootDataItem> ModifiableChooserRoots
        {
            get { return chooserRoots; }
        }

        #endregion
    }
}
