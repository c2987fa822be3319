/*
 * Delivers a document by saving it into a resolved folder under the given file name, then maybe
 * opening it. The folder comes from resolving outputDelivery.FilePath. After the save, Open and
 * OpenInSavedState choose between the document opener, the post-output strategy or nothing.
 * SupportsDeliveryMethod picks this strategy only for DeliveryMethod.Save.
 */
using System.IO;
using Appccelerate.IO;
using Melrotra.Dcml.Outputs;
using Melrotra.Documents.Instruction.OutputInstructions;
using Melrotra.IO;
using Melrotra.IO.PathResolving.Resolving;
using File = Melrotra.IO.File;

namespace Melrotra.Dcml.Delivering.SaveAs
{
    public class SaveAsOutputStrategy : IOutputStrategy
    {
        private readonly IFileSystem fileSystem;
        private readonly IPathResolver pathResolver;
        private readonly IDocumentOpener documentOpener;
        private readonly IPostOutputStrategy postOutputStrategy;

        public SaveAsOutputStrategy
        (
            IFileSystem fileSystem,
            IPathResolver pathResolver,
            IDocumentOpener documentOpener,
            IPostOutputStrategy postOutputStrategy
        )
        {
            this.fileSystem = fileSystem;
            this.pathResolver = pathResolver;
            this.documentOpener = documentOpener;
            this.postOutputStrategy = postOutputStrategy;
        }

        public bool SupportsDeliveryMethod(DeliveryMethod deliveryMethod)
        {
            return deliveryMethod.Equals(DeliveryMethod.Save);
        }

        public void Execute(File document, string fileName, OutputDelivery outputDelivery)
        {
            // FilePath is treated as a folder; e.g. resolved "C:\out" and "a.pdf" give
            // "C:\out\a.pdf". An absolute fileName would replace the folder in Path.Combine.
            var resolvedFolder = pathResolver.Resolve(outputDelivery.FilePath).ResolvedPath;
            string saveFilePath = Path.Combine(resolvedFolder, fileName);

            fileSystem.SaveTo(saveFilePath, document);

            // Open true with OpenInSavedState true opens the saved file directly and skips the
            // post-output strategy.
            if (outputDelivery.Open && outputDelivery.OpenInSavedState)
            {
                documentOpener.Open(saveFilePath);
                return;
            }

            // With OpenInSavedState false, the post-output strategy runs whatever Open is. Open
            // false with OpenInSavedState true does nothing more.
            if (!outputDelivery.OpenInSavedState)
            {
                postOutputStrategy.OpenTemporaryFile(saveFilePath);
            }
        }
    }
}
