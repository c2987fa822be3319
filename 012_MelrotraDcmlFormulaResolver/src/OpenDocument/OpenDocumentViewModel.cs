/*
 * Drives the file panel, which chooses, opens and reloads the document and the solution. Opening a
 * document stores its path and loads its text through the instruction file loader into the shared
 * document host, which the result panel reads. Opening a solution only records its path in the
 * user settings, which the resolver receives. A new solution therefore takes effect only when the
 * document is loaded again; ChooseSolutionFile does that reload and OpenSolutionFile does not.
 */
namespace Melrotra.DcmlFormulaResolver.OpenDocument
{
    using System;
    using System.IO;
    using System.Linq;

    using Appccelerate.IO;

    using Microsoft.Win32;

    using Melrotra.Dcml.InstructionFileLoading;
    using Melrotra.DcmlFormulaResolverCore;
    using Melrotra.DcmlFormulaResolverCore.Settings;

    using Caliburn.Micro;

    public class OpenDocumentViewModel : PropertyChangedBase
    {
        /// <summary>
        /// Both open methods accept either extension, compared ignoring case, so a document path
        /// ending in .owp is accepted too. The file dialogs narrow the choice with their filters.
        /// </summary>
        private static readonly string[] SupportedExtensions = { ".dcml", ".owp" };

        private readonly IDocumentHost documentHost;
        private readonly IUserSettings userSettings;
        private readonly InstructionFileLoader instructionFileLoader;
        private string documentFilePath;

        public OpenDocumentViewModel(IDocumentHost documentHost, IUserSettings userSettings, InstructionFileLoader instructionFileLoader)
        {
            this.documentHost = documentHost;
            this.userSettings = userSettings;
            this.instructionFileLoader = instructionFileLoader;
        }

        public virtual string DocumentFilePath
        {
            get
            {
                return this.documentFilePath;
            }

            private set
            {
                this.documentFilePath = value;
                this.NotifyOfPropertyChange(() => this.DocumentFilePath);
            }
        }

        /// <summary>
        /// Backed by the user settings rather than a field, so the path lives in the same settings
        /// object the result panel passes to the resolver.
        /// </summary>
        public virtual string SolutionFilePath
        {
            get
            {
                return this.userSettings.SolutionFilePath;
            }

            private set
            {
                this.userSettings.SolutionFilePath = value;
                this.NotifyOfPropertyChange(() => this.SolutionFilePath);
            }
        }

        /// <summary>
        /// Runs on activation of the singleton shell; args[0] is the executable, so args[1] is
        /// the first file given on the command line.
        /// </summary>
        public virtual void Initialize()
        {
            var args = Environment.GetCommandLineArgs();
            if (args.Length > 1)
            {
                this.OpenDocumentFile(args[1]);
            }
        }

        public virtual void ChooseDocumentFile()
        {
            var openFileDialog = new OpenFileDialog
                {
                    Filter = "DCML|*.dcml"
                };

            var result = openFileDialog.ShowDialog();
            if (result.HasValue && result.Value)
            {
                this.OpenDocumentFile(openFileDialog.FileName);
            }
        }

        public virtual void ChooseSolutionFile()
        {
            var openFileDialog = new OpenFileDialog
                {
                    Filter = "OWP|*.owp"
                };

            var result = openFileDialog.ShowDialog();
            if (result.HasValue && result.Value)
            {
                this.OpenSolutionFile(openFileDialog.FileName);
            }

            // Runs whether or not the dialog was confirmed: once a document is open, it is loaded
            // again so the resolver sees the current solution setting.
            if (!string.IsNullOrEmpty(this.documentFilePath))
            {
                this.Reload();
            }
        }

        /// <summary>
        /// An unsupported extension returns before anything changes, so the previous path and
        /// document stay in place. Otherwise the path is set first, and then the loaded text
        /// replaces the host's document.
        /// </summary>
        public virtual void OpenDocumentFile(string fileName)
        {
            var extension = Path.GetExtension(fileName);
            if (!IsSupportedExtension(extension))
            {
                return;
            }

            this.DocumentFilePath = fileName;

            this.documentHost.Document = this.LoadFile(fileName);
        }

        public virtual void OpenSolutionFile(string fullFilePath)
        {
            var extension = Path.GetExtension(fullFilePath);
            if (!IsSupportedExtension(extension))
            {
                return;
            }

            this.SolutionFilePath = fullFilePath;
        }

        public virtual void Reload()
        {
            this.documentHost.Document = this.LoadFile(this.DocumentFilePath);
        }

        /// <summary>
        /// The explicit conversion to AbsoluteFilePath wraps the name for the loader, which returns
        /// the text given to the host.
        /// </summary>
        private string LoadFile(string fileName)
        {
            return this.instructionFileLoader.Load((AbsoluteFilePath)fileName);
        }

        /// <summary>
        /// Path.GetExtension keeps the dot, so "C:\x\a.DCML" gives ".DCML", which matches ".dcml".
        /// A name without an extension gives an empty string and matches nothing.
        /// </summary>
        private static bool IsSupportedExtension(string extension)
        {
            return SupportedExtensions.Any(e => e.EqualsIgnoringCaseCultureInvariant(extension));
        }
    }
}
