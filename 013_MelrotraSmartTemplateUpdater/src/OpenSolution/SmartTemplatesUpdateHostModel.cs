/*
 * Wires the window's Update and Cancel buttons and four template commands to a background update.
 * Each update handler passes a snapshot of the matching listed templates to Update, which disables
 * the controls and starts Run on a task. Run builds each template from its master template, sets
 * its state before and after, and ends with one summary message. Run and Cancel share only the two
 * volatile flags.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Melrotra.Documents;
using Melrotra.Documents.Templates.Loading;
using Melrotra.IO.PathResolving;
using Melrotra.IO.PathResolving.Resolving;
using Melrotra.Logging;
using Melrotra.SmartTemplateUpdater.Commands;
using Melrotra.SmartTemplateUpdater.FunctionButtons;
using Melrotra.SmartTemplateUpdater.MasterTemplates;
using Melrotra.SmartTemplateUpdater.Messages;
using Melrotra.SmartTemplateUpdater.SmartTemplateInfo;
using Melrotra.SmartTemplateUpdater.SmartTemplates;

namespace Melrotra.SmartTemplateUpdater.OpenSolution
{
    /// <summary>
    /// Updates smart templates from their master templates: on Update the listed ones (those of the
    /// checked master templates that match the filter), through the commands the shown one or those
    /// of its master template; opens the shown template or its folder. Cancel stops the run before
    /// the next template.
    /// </summary>
    public class SmartTemplatesUpdateHostModel
    {
        private readonly SmartTemplateBuilder smartTemplateBuilder;
        private readonly ITemplateLoader templateLoader;
        private readonly ILogger logger;
        private readonly MessagesHostModel messagesHostModel;
        private readonly MasterTemplatesHostModel masterTemplatesHostModel;
        private readonly SmartTemplatesHostModel smartTemplatesHostModel;
        private readonly SmartTemplateInfoHostModel smartTemplateInfoHostModel;
        private readonly FunctionButtonsHostModel functionButtonsHostModel;
        /// <summary>
        /// Update sets it and Run clears it on its background task, while Cancel reads it from the
        /// button event's thread, hence volatile.
        /// </summary>
        private volatile bool isRunning;
        /// <summary>
        /// Each Update clears it and only Cancel sets it. Run reads it before each template and
        /// again to choose the final message.
        /// </summary>
        private volatile bool isCancelled;

        public SmartTemplatesUpdateHostModel(
            SmartTemplateBuilder smartTemplateBuilder,
            ITemplateLoaderFactory templateLoaderFactory,
            IPathResolverFactory pathResolverFactory,
            IEnvironmentFolder environmentFolder,
            ILogger logger,
            MessagesHostModel messagesHostModel,
            MasterTemplatesHostModel masterTemplatesHostModel,
            SmartTemplatesHostModel smartTemplatesHostModel,
            SmartTemplateInfoHostModel smartTemplateInfoHostModel,
            FunctionButtonsHostModel functionButtonsHostModel,
            IUpdateTemplateCommand updateTemplateCommand,
            IUpdateTemplateByMasterTemplateCommand updateTemplateByMasterTemplateCommand,
            IOpenTemplateCommand openTemplateCommand,
            IOpenFolderCommand openFolderCommand)
        {
            this.smartTemplateBuilder = smartTemplateBuilder;
            this.logger = logger;
            this.messagesHostModel = messagesHostModel;
            this.masterTemplatesHostModel = masterTemplatesHostModel;
            this.smartTemplatesHostModel = smartTemplatesHostModel;
            this.smartTemplateInfoHostModel = smartTemplateInfoHostModel;
            this.functionButtonsHostModel = functionButtonsHostModel;

            // Templates are loaded here by their full paths, which need no shortcuts.
            templateLoader = templateLoaderFactory.Create(pathResolverFactory.Create(environmentFolder, CustomShortcuts.Empty), StatementMetadata.Ignored);

            // ToList takes a snapshot at click time, so Run never enumerates the lazy query, and
            // filter changes leave a running list alone.
            functionButtonsHostModel.UpdateButtonClicked += (sender, args) => Update(ListedSmartTemplates.ToList());
            functionButtonsHostModel.CancelButtonClicked += (sender, args) => Cancel();
            // Narrows the listed templates to the shown one, compared with ==, so a shown template
            // that is not listed gives an empty list.
            updateTemplateCommand.ExecuteCommand += (sender, args) => Update(ListedSmartTemplates.Where(x => x == ShownSmartTemplate).ToList());
            // Takes every listed template whose MasterTemplateName matches the shown one's by
            // EqualsIgnoringCaseCultureInvariant, the same comparison Run uses to find the master
            // template.
            updateTemplateByMasterTemplateCommand.ExecuteCommand += (sender, args) =>
                Update(ListedSmartTemplates.Where(x => x.MasterTemplateName.EqualsIgnoringCaseCultureInvariant(ShownSmartTemplate.MasterTemplateName)).ToList());
            // Both open commands act on the shown template even when the filter hides it, since
            // they do not go through ListedSmartTemplates.
            openTemplateCommand.ExecuteCommand += (sender, args) => Process.Start(ShownSmartTemplate.FilePath);
            openFolderCommand.ExecuteCommand += (sender, args) => Process.Start(Path.GetDirectoryName(ShownSmartTemplate.FilePath));

            smartTemplatesHostModel.UpdateTemplateCommand = updateTemplateCommand;
            smartTemplatesHostModel.UpdateTemplateByMasterTemplateCommand = updateTemplateByMasterTemplateCommand;
            smartTemplatesHostModel.OpenTemplateCommand = openTemplateCommand;
            smartTemplatesHostModel.OpenFolderCommand = openFolderCommand;
        }

        /// <summary>
        /// Flattens the groups into their templates and keeps those whose IsFilterMatched equals
        /// true; the query is re-read on each enumeration.
        /// </summary>
        private IEnumerable<SmartTemplateModel> ListedSmartTemplates =>
            smartTemplatesHostModel.SmartTemplateList.SelectMany(x => x.SmartTemplateList).Where(x => x.IsFilterMatched == true);

        private SmartTemplateModel ShownSmartTemplate => smartTemplateInfoHostModel.SmartTemplateModel;

        /// <summary>
        /// Runs in the background, so that the window shows the states and takes a Cancel. With
        /// nothing to update (e.g. a command while no listed template is shown) it only says so.
        /// </summary>
        public virtual void Update(IReadOnlyCollection<SmartTemplateModel> smartTemplates)
        {
            // An empty list leaves both flags and the controls unchanged and starts no task.
            if (!smartTemplates.Any())
            {
                messagesHostModel.SetMessage(MessagesResource.UPDATING_NO_TARGET);
                return;
            }

            // Clearing isCancelled first keeps an earlier Cancel from stopping this run at once.
            // isRunning must be set before ToggleEnabledState, which reads it.
            isCancelled = false;
            isRunning = true;
            ToggleEnabledState();
            // Update returns at once; Run clears isRunning and re-enables the controls when its
            // loop ends.
            Task.Run(() => Run(smartTemplates));
        }

        private void Run(IEnumerable<SmartTemplateModel> smartTemplates)
        {
            var failedTemplates = new List<string>();
            foreach (var smartTemplate in smartTemplates)
            {
                // This check runs only between templates, so the template in progress finishes,
                // and later ones keep the state they had.
                if (isCancelled)
                {
                    break;
                }

                messagesHostModel.SetMessage(MessagesResource.TEMPLATE_UPDATING_IN_PROCESS + Environment.NewLine
                    + MessagesResource.SMART_TEMPLATE_UPDATING_MESSAGE_PATTERN.Replace("%FILE%", smartTemplate.FilePath).Replace("%TEMPLATE%", smartTemplate.Name));
                smartTemplatesHostModel.ChangeSmartTemplateState(smartTemplate, UpdateState.Processing, true);

                // State starts as Error so that both a false Build result and any exception count
                // as failed; only a true result sets Finished.
                var state = UpdateState.Error;
                try
                {
                    // First throws when no master template content has this name; the catch below
                    // turns that into an Error for this template alone.
                    var masterTemplate = ReferenceHolder.MasterTemplateContentList.First(x => x.Name.EqualsIgnoringCaseCultureInvariant(smartTemplate.MasterTemplateName));
                    if (smartTemplateBuilder.Build(templateLoader, masterTemplate, smartTemplate.FilePath))
                    {
                        state = UpdateState.Finished;
                    }
                }
                catch (Exception exception)
                {
                    logger.Error(exception, "Smart Template {0} cannot be updated.", smartTemplate.FilePath);
                }

                if (state == UpdateState.Error)
                {
                    failedTemplates.Add(smartTemplate.FilePath);
                }

                smartTemplatesHostModel.ChangeSmartTemplateState(smartTemplate, state, true);
            }

            isRunning = false;
            ToggleEnabledState();
            // A cancelled run shows only the cancel message, even with failures. Otherwise two
            // failed templates give four lines: the error text with the log file path, the list
            // heading, then both paths.
            messagesHostModel.SetMessage(
                isCancelled ? MessagesResource.UPDATING_CANCELLED_MESSAGE
                : failedTemplates.Any() ? string.Join(Environment.NewLine, new[] { MessagesResource.UPDATING_ERROR_MESSAGE_PATTERN.Replace("%LOG_FILE%", OpenSolutionHostModel.LogFilePath), MessagesResource.UPDATING_ERROR_FILE_LIST }.Concat(failedTemplates))
                : MessagesResource.UPDATING_COMPLETED_MESSAGE);
        }

        private void Cancel()
        {
            if (!isRunning)
            {
                messagesHostModel.SetMessage(MessagesResource.UPDATING_CANNOT_CANCEL);
                return;
            }

            isCancelled = true;
        }

        /// <summary>
        /// Disables Update, the master template tree and the template commands while a run goes on, and enables them after it.
        /// </summary>
        private void ToggleEnabledState()
        {
            // The two toggles take no argument and are called once as a run starts and once as it
            // ends; the list gets its state from isRunning, which must already hold its new value.
            functionButtonsHostModel.ToggleEnabledState();
            masterTemplatesHostModel.ToggleEnabledState();
            smartTemplatesHostModel.ChangeIsUpdateableProperty(!isRunning);
        }
    }
}
