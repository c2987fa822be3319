/*
 * Saves the given master property sets into the document.
 */
using System.Collections.Generic;
using Melrotra.MasterProperties;

namespace Melrotra.Documents.MasterProperties.Accessing
{
    public interface IMasterPropertySetsInDocumentSaver
    {
        void Save(IEnumerable<MasterPropertySet> masterPropertySets);
    }
}
