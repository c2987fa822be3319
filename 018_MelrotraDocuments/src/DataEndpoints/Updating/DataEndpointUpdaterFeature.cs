/*
 * Groups the Ninject modules for data endpoint updating. These are the Aspose modifier modules for
 * bookmarks, built-in and custom document properties, custom XML parts and document variables, the
 * module that wires the updater and its steps, and logging.
 */
namespace Melrotra.Documents.DataEndpoints.Updating
{
    using System.Collections.Generic;
    using Melrotra.Documents.DataEndpoints.Bookmarks;
    using Melrotra.Documents.DataEndpoints.BuiltInDocumentProperties;
    using Melrotra.Documents.DataEndpoints.CustomDocumentProperties;
    using Melrotra.Documents.DataEndpoints.CustomXmlParts;
    using Melrotra.Documents.DataEndpoints.DocumentVariables;
    using Melrotra.Logging;
    using Ninject.Extensions.AppccelerateEventBroker;
    using Ninject.Features;
    using Ninject.Modules;

    public class DataEndpointUpdaterFeature : Feature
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
                yield return new DataEndpointUpdaterModule();
                yield return new LoggerModule();
            }
        }

        public override IEnumerable<INinjectModule> NeededExtensions
        {
            get
            {
                // The event broker extension is requested because DataEndpointUpdaterModule
                // registers its bindings on the global event broker.
                yield return new EventBrokerModule();
            }
        }
    }
}
