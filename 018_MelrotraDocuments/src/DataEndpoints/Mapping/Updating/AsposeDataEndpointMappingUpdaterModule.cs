/*
 * Wires the Ninject bindings that apply evaluated mapping values to each kind of data endpoint in
 * an Aspose document. Each endpoint type and identifier pair gets one
 * IConditionalDataEndpointMappingUpdater binding, and the modifier decides the implementation:
 * string-taking modifiers go through ConditionalDataEndpointMappingUpdater, while callback-taking
 * ones go through SectionFormatAwareConditionalDataEndpointMappingUpdater. The updaters are
 * transient and registered on the global event broker. The feature pulls in the modifier modules,
 * logging, the file system feature and the event broker extension.
 */
using System.Collections.Generic;
using Appccelerate.EventBroker;
using Ninject.Extensions.AppccelerateEventBroker;
using Ninject.Extensions.Factory;
using Ninject.Features;
using Ninject.Modules;
using Melrotra.Documents.DataEndpoints.BuiltInDocumentProperties;
using Melrotra.Documents.DataEndpoints.ContentControlTitles;
using Melrotra.Documents.DataEndpoints.ContentControlTitles.Mapping;
using Melrotra.Documents.DataEndpoints.Bookmarks;
using Melrotra.Documents.DataEndpoints.CustomDocumentProperties;
using Melrotra.Documents.DataEndpoints.CustomXmlParts;
using Melrotra.Documents.DataEndpoints.DocumentVariables;
using Melrotra.Documents.DataEndpoints.Mappings;
using Melrotra.Documents.DataEndpoints.MasterProperties.Mapping;
using Melrotra.Documents.DataEndpoints.Media;
using Melrotra.Documents.DataEndpoints.PictureContentControls;
using Melrotra.Documents.DataEndpoints.RichTextContentControls;
using Melrotra.Documents.DataEndpoints.SharePointMetadata;
using Melrotra.Documents.DataEndpoints.Views;
using Melrotra.IO;
using Melrotra.Logging;

namespace Melrotra.Documents.DataEndpoints.Mapping.Updating
{
    public class AsposeDataEndpointMappingUpdaterModule : NinjectModule
    {
        public override void Load()
        {
            // Generated factory, as in the reader module; the instance provider governs how
            // arguments reach the created updater.
            this.Bind<IDataEndpointMappingUpdaterFactory>().ToFactory(() => new TypeMatchingArgumentInheritanceInstanceProvider()).InTransientScope();

            // Registered on the global event broker, so each instance Ninject creates has its
            // publications and subscriptions wired to the broker.
            this.Bind<IDataEndpointMappingUpdater>().To<DataEndpointMappingUpdater>().InTransientScope().RegisterOnGlobalEventBroker();

            this.Bind<ConditionalDataEndpointMappingUpdaterFactory>().ToSelf().InTransientScope();

            // Each call binds one endpoint type and identifier pair; binding the same pair twice
            // would give Ninject two candidates for a single request.
            this.BindConditionalDataEndpointMappingUpdater<BuiltInDocumentProperty, NameDataEndpointIdentifier, AsposeBuiltInDocumentPropertyModifier>();

            this.BindConditionalDataEndpointMappingUpdater<CustomDocumentProperty, NameDataEndpointIdentifier, AsposeCustomDocumentPropertyModifier>();

            this.BindConditionalDataEndpointMappingUpdater<CustomXmlPart, XPathDataEndpointIdentifier, AsposeCustomXmlPartValueModifier>();

            this.BindConditionalDataEndpointMappingUpdater<DocumentVariable, NameDataEndpointIdentifier, AsposeDocumentVariableModifier>();

            this.BindConditionalDataEndpointMappingUpdater<MasterProperty, MasterPropertyDataEndpointIdentifier, MasterPropertyModifier>();

            this.BindConditionalDataEndpointMappingUpdater<SharePointMetadata.SharePointMetadata, NameDataEndpointIdentifier, AsposeSharePointMetadataAccess>();

            this.BindConditionalDataEndpointMappingUpdater<Media.Media, NameDataEndpointIdentifier, AsposeMediaModifier>();

            this.BindConditionalDataEndpointMappingUpdater<View, EmptyDataEndpointIdentifier, ViewModifier>();

            // From here on the modifiers receive a callback instead of a string. The value for
            // these endpoints is evaluated against the section format of each place they occur, as
            // AsposePictureContentControlModifier does per control.
            this.BindSectionFormatAwareConditionalDataEndpointMappingUpdater<Bookmark, NameDataEndpointIdentifier, AsposeBookmarkModifier>();

            this.BindSectionFormatAwareConditionalDataEndpointMappingUpdater<PictureContentControl, NameDataEndpointIdentifier, AsposePictureContentControlModifier>();

            this.BindSectionFormatAwareConditionalDataEndpointMappingUpdater<RichTextContentControl, NameDataEndpointIdentifier, AsposeRichTextContentControlModifier>();

            // The modifier bound here is the generic wrapper ContentControlTitleTruncatingModifier
            // over AsposeContentControlTitleModifier, so the updater resolves the wrapper rather
            // than the Aspose modifier directly.
            this.BindSectionFormatAwareConditionalDataEndpointMappingUpdater<ContentControlTitle, NameDataEndpointIdentifier, ContentControlTitleTruncatingModifier<AsposeContentControlTitleModifier>>();
        }

        /// <summary>
        /// The constraints tie the modifier to the endpoint's identifier type. Pairing
        /// CustomXmlPart, which uses XPathDataEndpointIdentifier, with a NameDataEndpointIdentifier
        /// modifier therefore fails to compile instead of failing at resolution.
        /// </summary>
        private void BindConditionalDataEndpointMappingUpdater<TDataEndpoint, TIdentifier, TModifier>()
           where TDataEndpoint : DataEndpoint<TIdentifier>
           where TIdentifier : DataEndpointIdentifier
           where TModifier : IDataEndpointModifier<TIdentifier>
        {
            this.Bind<IConditionalDataEndpointMappingUpdater<TDataEndpoint, TIdentifier>>().To<ConditionalDataEndpointMappingUpdater<TDataEndpoint, TIdentifier, TModifier>>().InTransientScope().RegisterOnGlobalEventBroker();
        }

        /// <summary>
        /// Same pairing rules, but TModifier must implement IValueCallbackDataEndpointModifier,
        /// whose Update takes a Func&lt;SectionFormat, EvaluationResult&gt;; a string-taking
        /// modifier cannot be bound through this method.
        /// </summary>
        private void BindSectionFormatAwareConditionalDataEndpointMappingUpdater<TDataEndpoint, TIdentifier, TModifier>()
            where TDataEndpoint : DataEndpoint<TIdentifier>
            where TIdentifier : DataEndpointIdentifier
            where TModifier : IValueCallbackDataEndpointModifier<TIdentifier>
        {
            this.Bind<IConditionalDataEndpointMappingUpdater<TDataEndpoint, TIdentifier>>().To<SectionFormatAwareConditionalDataEndpointMappingUpdater<TDataEndpoint, TIdentifier, TModifier>>().InTransientScope().RegisterOnGlobalEventBroker();
        }
    }

    public class AsposeDataEndpointMappingUpdaterFeature : Feature
    {
        public override IEnumerable<INinjectModule> Modules
        {
            get
            {
                yield return new AsposeBookmarkModifierModule();
                yield return new AsposeBuiltInDocumentPropertyModifierModule();
                yield return new AsposeCustomDocumentPropertyModifierModule();
                yield return new AsposeCustomXmlPartValueModifierModule();
                yield return new AsposeDocumentVariableModifierModule();
                yield return new AsposeDataEndpointMappingUpdaterModule();
                yield return new LoggerModule();
            }
        }

        public override IEnumerable<Feature> NeededFeatures
        {
            get
            {
                // Loaded with this feature; AsposeMediaModifier, bound above, needs an IFileSystem
                // to read media files.
                yield return new FileSystemFeature();
            }
        }

        public override IEnumerable<INinjectModule> NeededExtensions
        {
            get
            {
                // Provides the event broker that the RegisterOnGlobalEventBroker bindings in this
                // module and in AsposeDocumentVariableModifierModule attach to.
                yield return new EventBrokerModule();
            }
        }
    }
}
