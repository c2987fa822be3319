/*
 * Binds the updater factory, the updater and five updating steps, each in transient scope and,
 * apart from the factory, registered on the global event broker. Each step is a
 * DataEndpointsUpdatingStep closed over an endpoint type, an identifier type and a modifier. All
 * five share the IDataEndpointsUpdatingStep service, so DataEndpointUpdater receives them together
 * as its sequence of steps.
 */
namespace Melrotra.Documents.DataEndpoints.Updating
{
    using Melrotra.Documents.DataEndpoints.Bookmarks;
    using Melrotra.Documents.DataEndpoints.BuiltInDocumentProperties;
    using Melrotra.Documents.DataEndpoints.CustomDocumentProperties;
    using Melrotra.Documents.DataEndpoints.CustomXmlParts;
    using Melrotra.Documents.DataEndpoints.DocumentVariables;
    using Ninject.Extensions.AppccelerateEventBroker;
    using Ninject.Extensions.Factory;
    using Ninject.Modules;

    public class DataEndpointUpdaterModule : NinjectModule
    {
        public override void Load()
        {
            Bind<IDataEndpointUpdaterFactory>().ToFactory(() => new TypeMatchingArgumentInheritanceInstanceProvider()).InTransientScope();
            Bind<IDataEndpointUpdater>().To<DataEndpointUpdater>().InTransientScope().RegisterOnGlobalEventBroker();
            // Bookmarks use AsposeBookmarkModifier wrapped in
            // AlwaysEvaluatedCallbackDataEndpointModifier, while the other steps take their
            // modifier directly.
            Bind<IDataEndpointsUpdatingStep>().To<DataEndpointsUpdatingStep<Bookmark, NameDataEndpointIdentifier, AlwaysEvaluatedCallbackDataEndpointModifier<AsposeBookmarkModifier>>>().InTransientScope().RegisterOnGlobalEventBroker();
            Bind<IDataEndpointsUpdatingStep>().To<DataEndpointsUpdatingStep<BuiltInDocumentProperty, NameDataEndpointIdentifier, AsposeBuiltInDocumentPropertyModifier>>().InTransientScope().RegisterOnGlobalEventBroker();
            Bind<IDataEndpointsUpdatingStep>().To<DataEndpointsUpdatingStep<CustomDocumentProperty, NameDataEndpointIdentifier, AsposeCustomDocumentPropertyModifier>>().InTransientScope().RegisterOnGlobalEventBroker();
            // Custom XML parts are the only endpoint here addressed by an XPath identifier rather
            // than a name.
            Bind<IDataEndpointsUpdatingStep>().To<DataEndpointsUpdatingStep<CustomXmlPart, XPathDataEndpointIdentifier, AsposeCustomXmlPartValueModifier>>().InTransientScope().RegisterOnGlobalEventBroker();
            Bind<IDataEndpointsUpdatingStep>().To<DataEndpointsUpdatingStep<DocumentVariable, NameDataEndpointIdentifier, AsposeDocumentVariableModifier>>().InTransientScope().RegisterOnGlobalEventBroker();
        }
    }
}
