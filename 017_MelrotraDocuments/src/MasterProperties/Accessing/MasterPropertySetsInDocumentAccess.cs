/*
 * Loads and saves the master property sets kept in a document's custom XML part. Both directions
 * address the part with the same namespace constant and use the same converter for the XML shape.
 * Load reads the part and deserializes it, while Save serializes the sets and hands the resulting
 * element to the writer.
 */
using System.Collections.Generic;
using Melrotra.Documents.DocumentStorage;
using Melrotra.MasterProperties;

namespace Melrotra.Documents.MasterProperties.Accessing
{
    public class MasterPropertySetsInDocumentAccess : IMasterPropertySetsInDocumentLoader, IMasterPropertySetsInDocumentSaver
    {
        private readonly IDocumentCustomXmlPartReader documentCustomXmlPartReader;
        private readonly IDocumentCustomXmlPartWriter documentCustomXmlPartWriter;
        private readonly MasterPropertySetsInDocumentConverter masterPropertySetsInDocumentConverter;

        public MasterPropertySetsInDocumentAccess(IDocumentCustomXmlPartReader documentCustomXmlPartReader, IDocumentCustomXmlPartWriter documentCustomXmlPartWriter,
            MasterPropertySetsInDocumentConverter masterPropertySetsInDocumentConverter)
        {
            this.documentCustomXmlPartReader = documentCustomXmlPartReader;
            this.documentCustomXmlPartWriter = documentCustomXmlPartWriter;
            this.masterPropertySetsInDocumentConverter = masterPropertySetsInDocumentConverter;
        }

        public IReadOnlyCollection<MasterPropertySet> Load()
        {
            var loadResult = documentCustomXmlPartReader.Load(MasterPropertiesConstants.StorageCustomXmlPartNamespace);
            // When the reader reports nothing loaded, its Element is not touched.
            if (loadResult.Loaded)
            {
                return masterPropertySetsInDocumentConverter.Deserialize(loadResult.Element);
            }

            // A document without the part counts as having no sets, so callers get an empty
            // collection instead of null.
            return new List<MasterPropertySet>();
        }

        public void Save(IEnumerable<MasterPropertySet> masterPropertySets)
        {
            var storeElement = masterPropertySetsInDocumentConverter.Serialize(masterPropertySets);
            // The converter builds its root element without this namespace; the namespace is
            // passed separately so the writer can identify the part.
            documentCustomXmlPartWriter.Store(storeElement, MasterPropertiesConstants.StorageCustomXmlPartNamespace);
        }
    }
}
