/*
 * Binds the mapping writer and its generated factory, and bundles them with the per-endpoint
 * modules and document storage into a feature. The module list matches
 * AsposeDataEndpointMappingReaderFeature, except that it leaves out
 * AsposeDocumentConfigurationVariableReaderModule and AsposeBookmarkModule.
 */
namespace Melrotra.Documents.DataEndpoints.Mapping.Writing
{
    using System.Collections.Generic;
    using Ninject.Extensions.Factory;
    using Ninject.Modules;
    using Melrotra.Documents.DataEndpoints.BuiltInDocumentProperties;
    using Melrotra.Documents.DataEndpoints.ContentControlTitles.Mapping;
    using Melrotra.Documents.DataEndpoints.Bookmarks;
    using Melrotra.Documents.DataEndpoints.CustomDocumentProperties;
    using Melrotra.Documents.DataEndpoints.CustomXmlParts;
    using Melrotra.Documents.DataEndpoints.DocumentVariables;
    using Melrotra.Documents.DataEndpoints.Mappings;
    using Melrotra.Documents.DataEndpoints.MasterProperties;
    using Melrotra.Documents.DataEndpoints.Media;
    using Melrotra.Documents.DataEndpoints.SharePointMetadata;
    using Melrotra.Documents.DataEndpoints.PictureContentControls;
    using Melrotra.Documents.DataEndpoints.RichTextContentControls;
    using Melrotra.Documents.DataEndpoints.Views;
    using Melrotra.Documents.DocumentStorage;

    public class DataEndpointMappingWriterModule : NinjectModule
    {
        public override void Load()
        {
            // The generated factory hands factory-method arguments to the created writer according
            // to the supplied instance provider; transient scope means every request gets a new
            // factory.
            this.Bind<IDataEndpointMappingWriterFactory>().ToFactory(() => new TypeMatchingArgumentInheritanceInstanceProvider()).InTransientScope();
            // DataEndpointMappingStorageConverter receives this binding when it is resolved in a
            // kernel with this module loaded.
            this.Bind<IDataEndpointMappingWriter>().To<DataEndpointMappingWriter>().InTransientScope();
        }
    }

    public class DataEndpointMappingWriterFeature : Ninject.Features.Feature
    {
        /// <summary>
        /// Enumerated lazily, so each enumeration creates new module instances.
        /// </summary>
        public override IEnumerable<INinjectModule> Modules
        {
            get
            {
                yield return new DataEndpointMappingWriterModule();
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
            }
        }
    }
}
