/*
 * Root view model of the main window. It exposes the window title and the six section view models
 * the container passes to the constructor, and it opens a solution when a file is dropped on the
 * window. Because the section properties have private setters and only the constructor assigns
 * them, the sections stay fixed for the life of the shell. Drag-and-drop is the one behavior of
 * its own; everything else is delegated to the sections.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows;
using System.ComponentModel.Composition;
using Ninject.Extensions.AssemblyVersionInformation;
using Melrotra.SmartTemplateUpdater.FunctionButtons;
using Melrotra.SmartTemplateUpdater.MasterTemplates;
using Melrotra.SmartTemplateUpdater.Messages;
using Melrotra.SmartTemplateUpdater.OpenSolution;
using Melrotra.SmartTemplateUpdater.SmartTemplateInfo;
using Melrotra.SmartTemplateUpdater.SmartTemplates;

namespace Melrotra.SmartTemplateUpdater
{
    /// <summary>
    /// The MEF export makes the type discoverable through MEF; SmartTemplateUpdaterModule
    /// separately binds it as a Ninject singleton.
    /// </summary>
    [Export(typeof(ShellViewModel))]
    public class ShellViewModel
    {
        /// <summary>
        /// Compared against a lowercased extension, so the match ignores case: both plan.owp and
        /// PLAN.OWP qualify.
        /// </summary>
        private const string OwpExtension = ".owp";

        public ShellViewModel(VersionInformation versionInformation,
                              OpenSolutionViewModel openSolutionViewModel,
                              MasterTemplatesViewModel masterTemplatesViewModel,
                              SmartTemplatesViewModel smartTemplatesViewModel,
                              SmartTemplateInfoViewModel smartTemplateInfoViewModel,
                              FunctionButtonsViewModel functionButtonsViewModel,
                              MessagesViewModel messageViewModel)
        {
            OpenSolution = openSolutionViewModel;
            MasterTemplates = masterTemplatesViewModel;
            SmartTemplates = smartTemplatesViewModel;
            SmartTemplateInfo = smartTemplateInfoViewModel;
            FunctionButtons = functionButtonsViewModel;
            Messages = messageViewModel;
        }

        public virtual string Title => "Smart-Template Updater 1.2.0";

        public virtual OpenSolutionViewModel OpenSolution { get; private set; }

        public virtual MasterTemplatesViewModel MasterTemplates { get; private set; }

        public virtual SmartTemplatesViewModel SmartTemplates { get; private set; }

        public virtual SmartTemplateInfoViewModel SmartTemplateInfo { get; private set; }

        public virtual FunctionButtonsViewModel FunctionButtons { get; private set; }

        public virtual MessagesViewModel Messages { get; private set; }

        /// <summary>
        /// Only the first dropped file is considered, and it must be a solution file. Drops that
        /// carry no file list, such as dragged text, return early because GetData then yields null.
        /// </summary>
        public virtual void HandleDrop(DragEventArgs e)
        {
            var droppedFiles = (string[]) e.Data.GetData(DataFormats.FileDrop);
            if (droppedFiles == null)
            {
                return;
            }

            var firstFile = droppedFiles.FirstOrDefault();
            // Path.GetExtension keeps the leading dot. For example, C:\work\Plan.OWP gives ".OWP",
            // which is lowercased to ".owp" and opened, while report.docx is skipped silently.
            if (firstFile != null && Path.GetExtension(firstFile).ToLower() == OwpExtension)
            {
                OpenSolution.OpenSolutionFile(firstFile);
            }
        }
    }
}
