using System.Collections.Generic;
using Ninject.Features;
using Ninject.Modules;

namespace Melrotra.Documents.ContentDocumentFunctions.Replacing
{
    public class ContentDocumentFunctionReplacerFeature : Feature
    {
        #region Overrides of Feature

        /// <summary>
        /// Gets all modules which should be added to the kernel.
        /// </summary>
        public override IEnumerable<INinjectModule> Modules
        {
            // Yielding the module lazily means a new module instance is created each time the
            // kernel enumerates Modules.
            get { yield return new ContentDocumentFunctionReplacerModule(); }
        }

        #endregion
    }
}
