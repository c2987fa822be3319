/*
 * Builds a DocumentConfiguration by reading the configuration content once. Every registered
 * reader then fills the same result from that content's root element, in the order the readers are
 * enumerated.
 */
using System.Collections.Generic;

namespace Melrotra.Documents.Pictures.DocumentConfigurations
{
    public class DocumentConfigurationReader
    {
        private readonly IEnumerable<IDocumentConfigurationReader> documentConfigurationReaders;
        private readonly IDocumentConfigurationVariableReader documentConfigurationVariableReader;

        public DocumentConfigurationReader(IEnumerable<IDocumentConfigurationReader> documentConfigurationReaders, IDocumentConfigurationVariableReader documentConfigurationVariableReader)
        {
            this.documentConfigurationReaders = documentConfigurationReaders;
            this.documentConfigurationVariableReader = documentConfigurationVariableReader;
        }

        public virtual DocumentConfiguration ReadDocumentConfiguration()
        {
            var result = new DocumentConfiguration();
            var documentConfigurationContent = documentConfigurationVariableReader.ReadConfiguration();

            // Readers share one result object, so a later reader sees and adds to whatever earlier
            // readers put there. With no readers, an empty configuration is returned.
            foreach (var documentConfigurationReader in documentConfigurationReaders)
            {
                documentConfigurationReader.Read(documentConfigurationContent.Root, result);
            }

            return result;
        }
    }
}
