/*
 * Gathers the Ninject modules needed to read data endpoint mappings from an Aspose document. The
 * feature yields the reader module together with one module per data endpoint kind, plus document
 * storage and the document configuration variable reader. The reader module binds the mapping
 * reader and a generated factory for it, both in transient scope.
 */
using System.Collections.Generic;
using Ninject.Extensions.Factory;
using Ninject.Features;
using Ninject.Modules;
using Melrotra.Documents.DataEndpoints.BuiltInDocumentProperties;
using Melrotra.Documents.DataEndpoints.ContentControlTitles.Mapping;
using Melrotra.Documents.DataEndpoints.Bookmarks;
using Melrotra.Documents.DataEndpoints.CustomDocumentProperties;
using Melrotra.Documents.DataEndpoints.CustomXmlParts;
using Melrotra.Documents.DataEndpoints.DocumentVariables;
using Melrotra.Documents.DataEndpoints.MasterProperties;
using Melrotra.Documents.DataEndpoints.Media;
using Melrotra.Documents.DataEndpoints.PictureContentControls;
using Melrotra.Documents.DataEndpoints.RichTextContentControls;
using Melrotra.Documents.DataEndpoints.Views;
using Melrotra.Documents.DocumentStorage;
using Melrotra.Documents.DataEndpoints.Mappings.Compatibility;
using Melrotra.Documents.DataEndpoints.SharePointMetadata;
using Melrotra.Documents.Pictures.DocumentConfigurations;

namespace Melrotra.Documents.DataEndpoints.Mapping.Reading
{
    public class AsposeDataEndpointMappingReaderFeature : Feature
    {
        /// <summary>
        /// Returned lazily through yield, so a fresh set of module instances is built each time the
        /// property is enumerated.
        /// </summary>
        public override IEnumerable<INinjectModule> Modules
        {
            get
            {
                yield return new AsposeDataEndpointMappingReaderModule();
                yield return new AsposeDocumentConfigurationVariableReaderModule();

                yield return new BookmarksModule();
                yield return new BuiltInDocumentPropertiesModule();
                yield return new ContentControlTitlesMappingModule();
                yield return new CustomDocumentPropertiesModule();
                yield return new AsposeCustomXmlPartsModule();
                yield return new DocumentVariablesModule();
                yield return new MasterPropertiesModule();
                yield return new AsposeSharePointMetadataModule();
                yield return new MediaModule();
                yield return new PictureContentControlModule();
                yield return new RichTextContentControlModule();
                yield return new AsposeDocumentStorageModule();
                yield return new ViewModule();
                yield return new AsposeBookmarkModule();
            }
        }
    }

    public class AsposeDataEndpointMappingReaderModule : NinjectModule
    {
        public override void Load()
        {
            // Ninject's factory extension generates the IDataEndpointMappingReaderFactory
            // implementation. The supplied instance provider governs how the factory method's
            // arguments are passed to the object it creates, and transient scope gives a new
            // factory per request.
            this.Bind<IDataEndpointMappingReaderFactory>().ToFactory(() => new TypeMatchingArgumentInheritanceInstanceProvider()).InTransientScope();
            // Transient, so each resolution constructs a new DataEndpointMappingReader.
            this.Bind<IDataEndpointMappingReader>().To<DataEndpointMappingReader>().InTransientScope();
        }
    }
}
