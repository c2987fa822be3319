/*
 * Loads the master property sets held in the document.
 */
using System.Collections.Generic;
using Melrotra.MasterProperties;

namespace Melrotra.Documents.MasterProperties.Accessing
{
    public interface IMasterPropertySetsInDocumentLoader
    {
        IReadOnlyCollection<MasterPropertySet> Load();
    }
}
