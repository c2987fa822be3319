/*
 * Declares what the EDC server windows service needs in its Ninject kernel: three extension
 * modules, twelve features from the document, DCML, solution and property libraries, and eight
 * modules of its own. Each property is an iterator, so every enumeration creates new module and
 * feature instances rather than returning a stored list. KernelCreator passes a new instance of
 * this feature to FeatureModuleLoader, which loads it into the kernel.
 */
using System.Collections.Generic;
using Ninject.Extensions.AppccelerateEventBroker;
using Ninject.Extensions.EntryAssemblyVersionInformation;
using Ninject.Extensions.Wcf;
using Ninject.Features;
using Melrotra.Documents.DocumentProcessing;
using Melrotra.Documents.Loading;
using Melrotra.Documents.Templates.Loading;
using Melrotra.Dcml.InstructionPreprocessing;
using Melrotra.Dcml.Parsing;
using Melrotra.Dcml.Reporting;
using Melrotra.Dcml.TemplateChooser;
using Melrotra.Dcml.TemporaryFile;
using Melrotra.EdcServer.WindowsService.Cleaners;
using Melrotra.EdcServer.WindowsService.Delivering;
using Melrotra.EdcServer.WindowsService.Downloads;
using Melrotra.EdcServer.WindowsService.Orders;
using Melrotra.EdcServer.WindowsService.Orders.Reporting;
using Melrotra.EdcServer.WindowsService.Solutions.Loading;
using Melrotra.IO.PathResolving;
using Melrotra.Logging;
using Melrotra.Solutions.Loading;
using Melrotra.SolutionProperties;
using Melrotra.UserProperties.Loading;

namespace Melrotra.EdcServer.WindowsService;

public class EdcServerWindowsServiceFeature : Feature
{
    /// <summary>
    /// Ninject extension modules for WCF, the Appccelerate event broker and entry-assembly version
    /// information. The RegisterOnGlobalEventBroker calls in EdcServerWindowsServiceModule come
    /// from the event broker extension's namespace.
    /// </summary>
    public override IEnumerable<Ninject.Modules.INinjectModule> NeededExtensions
    {
        get
        {
            yield return new WcfModule();
            yield return new EventBrokerModule();
            yield return new EntryAssemblyVersionModule();
        }
    }

    public override IEnumerable<Feature> NeededFeatures
    {
        get
        {
            yield return new DocumentProcessorFeature();
            yield return new DocumentDelivererFeature();
            yield return new StatementParserFeature();
            yield return new InstructionPreprocessorFeature();
            yield return new TemplateLoaderFeature();
            yield return new DocumentLoaderFeature();
            yield return new TemporaryFileFeature();
            yield return new ProcessingReportSaverFeature();
            yield return new SolutionLoaderFeature();
            yield return new TemplateChooserFeature();
            yield return new UserPropertiesLoaderFeature();
            yield return new SolutionPropertiesLoaderFeature();
        }
    }

    /// <summary>
    /// The service's own binding modules. EdcServerWindowsServiceModule is in this document; the
    /// others come from sub-namespaces such as Downloads, Orders and Cleaners.
    /// </summary>
    public override IEnumerable<Ninject.Modules.INinjectModule> Modules
    {
        get
        {
            yield return new EdcServerWindowsServiceModule();
            yield return new DownloadsModule();
            yield return new OrdersModule();
            yield return new EdcServerProcessingReportModule();
            yield return new SolutionLoadingModule();
            yield return new CleanersModule();
            yield return new LoggerModule();
            yield return new EnvironmentFolderModule();
        }
    }
}
