/*
 * Registers the XML report saver, its factory and the formatters that build the report sections.
 * The Ninject factory extension generates the factory. The saver binding is named after
 * GetXmlProcessingReportSaver, so calling that factory method resolves XmlProcessingReportSaver.
 * Formatters are multiple bindings to two interfaces, single-event and aggregate, and the saver
 * receives each set as an enumerable. Every binding is transient, so each saver request builds
 * fresh formatter instances.
 */
using Ninject.Extensions.Factory;
using Ninject.Modules;
using Melrotra.Dcml.DataEndpoints.Bookmarks;
using Melrotra.Dcml.DataEndpoints.BuiltInDocumentProperties;
using Melrotra.Dcml.DataEndpoints.CustomDocumentProperties;
using Melrotra.Dcml.DataEndpoints.CustomXmlParts;
using Melrotra.Dcml.DataEndpoints.DocumentVariables;
using Melrotra.Dcml.Delivering;
using Melrotra.Dcml.Languages;
using Melrotra.Dcml.Loading;
using Melrotra.Dcml.MasterProperties.Loading;
using Melrotra.Dcml.Solutions.Loading;
using Melrotra.Dcml.SmartContents;

namespace Melrotra.Dcml.Reporting
{
    public class ProcessingReportSaverModule : NinjectModule
    {
        public override void Load()
        {
            // ToFactory creates a proxy implementation of the interface at runtime. The named
            // binding below tells it which type the factory method returns.
            Bind<IProcessingReportSaverFactory>().ToFactory().InTransientScope();
            Bind<IXmlProcessingReportSaver>().To<XmlProcessingReportSaver>()
                .InTransientScope()
                .NamedLikeFactoryMethod((IProcessingReportSaverFactory f) => f.GetXmlProcessingReportSaver());

            // Within a section, the saver adds output in the order it enumerates these formatters,
            // with all single-event formatters before all aggregate ones.
            Bind<IEventReportFormatter>().To<SolutionLoadedFormatter>().InTransientScope();
            Bind<IEventAggregateReportFormatter>().To<SolutionMasterPropertiesLoadedFormatter>().InTransientScope();
            Bind<IEventReportFormatter>().To<SourceLoadedSummaryFormatter>().InTransientScope();
            Bind<IEventReportFormatter>().To<DocumentLanguageSummaryFormatter>().InTransientScope();
            Bind<IEventAggregateReportFormatter>().To<BuiltInDocumentPropertiesSummaryFormatter>().InTransientScope();
            Bind<IEventAggregateReportFormatter>().To<CustomDocumentPropertiesSummaryFormatter>().InTransientScope();
            Bind<IEventAggregateReportFormatter>().To<DocumentVariablesSummaryFormatter>().InTransientScope();
            Bind<IEventAggregateReportFormatter>().To<CustomXmlPartsSummaryFormatter>().InTransientScope();
            Bind<IEventAggregateReportFormatter>().To<BookmarksSummaryFormatter>().InTransientScope();
            Bind<IEventAggregateReportFormatter>().To<SmartContentsSummaryFormatter>().InTransientScope();
            Bind<IEventAggregateReportFormatter>().To<OutputsSummaryFormatter>().InTransientScope();

            // The section each formatter fills is decided by its own GetTargetSection value, not
            // by where it is bound in this list.
            Bind<IEventReportFormatter>().To<SourceLoadedDetailFormatter>().InTransientScope();
            Bind<IEventReportFormatter>().To<DocumentLanguageDetailFormatter>().InTransientScope();
            Bind<IEventAggregateReportFormatter>().To<BuiltInDocumentPropertiesDetailsFormatter>().InTransientScope();
            Bind<IEventAggregateReportFormatter>().To<CustomDocumentPropertiesDetailsFormatter>().InTransientScope();
            Bind<IEventAggregateReportFormatter>().To<DocumentVariablesDetailsFormatter>().InTransientScope();
            Bind<IEventAggregateReportFormatter>().To<CustomXmlPartsDetailsFormatter>().InTransientScope();
            Bind<IEventAggregateReportFormatter>().To<BookmarksDetailsFormatter>().InTransientScope();
            Bind<IEventAggregateReportFormatter>().To<SmartContentDetailsFormatter>().InTransientScope();
            Bind<IEventAggregateReportFormatter>().To<OutputDetailsFormatter>().InTransientScope();
        }
    }
}
