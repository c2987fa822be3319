/*
 * Describes the application as a Ninject feature through three lists: the features it depends on,
 * the modules that hold its own bindings, and the kernel extensions it needs. Each list is an
 * iterator, so every enumeration creates new feature and module instances rather than handing back
 * cached ones. The dependency list brings in file system access, solution and template loading,
 * path resolving, smart content insertion, user properties, document function evaluation and text
 * function replacing. The application-specific bindings themselves live in
 * SmartTemplateUpdaterModule.
 */
using System.Collections.Generic;
using Appccelerate.IO;
using Caliburn.Micro;
using Ninject;
using Ninject.Extensions.AppccelerateEventBroker;
using Ninject.Extensions.EntryAssemblyVersionInformation;
using Ninject.Features;
using Ninject.Modules;
using Melrotra.Configuration;
using Melrotra.Documents.DocumentFunctions.Evaluating;
using Melrotra.Documents.DocumentStorage;
using Melrotra.Documents.SmartContents.Inserting;
using Melrotra.Documents.Templates.Loading;
using Melrotra.Dcml.InstructionPreprocessing.DcmlFunctions.DataFunctions.AdoData;
using Melrotra.Dcml.Solutions;
using Melrotra.Functions.Evaluating;
using Melrotra.Functions.Replacing;
using Melrotra.IO;
using Melrotra.IO.PathResolving;
using Melrotra.IO.PathResolving.Resolving;
using Melrotra.Languages;
using Melrotra.Logging;
using Melrotra.Solutions;
using Melrotra.Solutions.Loading;
using Melrotra.Solutions.SolutionParts.DataItems.Databases.MasterProperties.SourceDefinitions;
using Melrotra.SmartTemplateUpdater.Commands;
using Melrotra.SmartTemplateUpdater.FunctionButtons;
using Melrotra.SmartTemplateUpdater.MasterTemplates;
using Melrotra.SmartTemplateUpdater.Messages;
using Melrotra.SmartTemplateUpdater.OpenSolution;
using Melrotra.SmartTemplateUpdater.SmartTemplateFilter;
using Melrotra.SmartTemplateUpdater.SmartTemplateInfo;
using Melrotra.SmartTemplateUpdater.SmartTemplates;
using Melrotra.Translations;
using Melrotra.UserProperties.Configuration;
using Melrotra.UserProperties.Loading;

namespace Melrotra.SmartTemplateUpdater
{
    public class SmartTemplateUpdaterFeature : Feature
    {
        /// <summary>
        /// These are dependencies, not bindings of this application. A service that
        /// SmartTemplateUpdaterModule consumes without binding it has to come from one of these
        /// features or from the modules below.
        /// </summary>
        public override IEnumerable<Feature> NeededFeatures
        {
            get
            {
                yield return new FileSystemFeature();
                yield return new SolutionLoaderFeature();
                yield return new PathResolvingFeature();
                yield return new SmartContentInserterFeature();
                yield return new UserPropertiesLoaderFeature();
                yield return new AsposeDocumentFunctionEvaluatorFeature();
                yield return new TemplateLoaderFeature();
                yield return new TextFunctionReplacerFeature();
            }
        }

        /// <summary>
        /// SmartTemplateUpdaterModule carries the view models, host models and commands; the other
        /// three modules add environment folders, logging and document storage.
        /// </summary>
        public override IEnumerable<INinjectModule> Modules
        {
            get
            {
                yield return new SmartTemplateUpdaterModule();
                yield return new EnvironmentFolderModule();
                yield return new LoggerModule();
                yield return new AsposeDocumentStorageModule();
            }
        }

        /// <summary>
        /// The event broker extension is needed for the RegisterOnGlobalEventBroker calls that
        /// SmartTemplateUpdaterModule makes on its host model bindings.
        /// </summary>
        public override IEnumerable<INinjectModule> NeededExtensions
        {
            get
            {
                yield return new EventBrokerModule();
                yield return new EntryAssemblyVersionModule();
            }
        }
    }
}
