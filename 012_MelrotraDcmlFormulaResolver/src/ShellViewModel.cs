/*
 * Shell that holds the file, message and result panels and builds the window title from the
 * product version. Its only behaviour is file dropping, which it hands to the file panel. The
 * container activates it once and then initializes the file panel from the command line.
 */
namespace Melrotra.DcmlFormulaResolver
{
    using System.ComponentModel.Composition;
    using System.IO;
    using System.Linq;
    using System.Windows;

    using Melrotra.DcmlFormulaResolver.Messages;
    using Melrotra.DcmlFormulaResolver.OpenDocument;
    using Melrotra.DcmlFormulaResolver.Result;

    using Ninject.Extensions.AssemblyVersionInformation;

    [Export(typeof(ShellViewModel))]
    public class ShellViewModel
    {
        private const string OwpExtension = ".owp";
        
        private readonly VersionInformation versionInformation;

        public ShellViewModel(VersionInformation versionInformation, OpenDocumentViewModel openDocument, MessageViewModel message, ResultViewModel result)
        {
            this.versionInformation = versionInformation;

            this.OpenDocument = openDocument;
            this.Message = message;
            this.Result = result;
        }

        public virtual string Title
        {
            get
            {
                return "DCML Formula Resolver Beta - " + this.versionInformation.ProductVersion;
            }
        }

        public virtual OpenDocumentViewModel OpenDocument { get; private set; }

        public virtual MessageViewModel Message { get; private set; }

        public virtual ResultViewModel Result { get; private set; }

        /// <summary>
        /// Only the first dropped file counts, and a drop without file data is ignored. A .owp file
        /// sets the solution but, unlike ChooseSolutionFile, does not reload the open document.
        /// Anything else goes to OpenDocumentFile, which ignores unsupported extensions.
        /// </summary>
        public virtual void HandleDrop(DragEventArgs e)
        {
            var fileNames = (string[])e.Data.GetData(DataFormats.FileDrop);

            if (fileNames == null)
            {
                return;
            }

            var fileName = fileNames.FirstOrDefault();

            if (fileName != null)
            {
                // Lower-casing makes "A.OWP" compare equal to the constant ".owp".
                string extension = Path.GetExtension(fileName).ToLower();

                if (extension == OwpExtension)
                {
                    this.OpenDocument.OpenSolutionFile(fileName);
                }
                else
                {
                    this.OpenDocument.OpenDocumentFile(fileName);
                }
            }
        }
    }
}
