/*
 * Checks that a statement has outputs and builds a replacement output set whose single target is
 * saved into the system temporary folder.
 */
using System.IO;
using System.Linq;
using Melrotra.Documents.Instruction;
using Melrotra.Documents.Instruction.OutputInstructions;
using Melrotra.Documents.Views;
using Melrotra.Logging;
using Appccelerate.IO;
using Melrotra.Dcml.Outputs;

namespace Melrotra.Dcml.Validation
{
    public class DcmlStatementValidator
    {
        private const string DefaultWordExtension = "docx";
        private readonly ILogger logger;

        public DcmlStatementValidator(ILogger logger)
        {
            this.logger = logger;
        }

        /// <summary>
        /// A statement is invalid when Outputs is null or holds no views, and a warning is logged
        /// in that case.
        /// </summary>
        public virtual bool IsValid(IStatement statement)
        {
            if (statement.Outputs == null || !statement.Outputs.Views.Any())
            {
                logger.LogNoOutputsFound();
                return false;
            }

            return true;
        }

        /// <summary>
        /// Expects Outputs to be set. Only the targets of the first view are checked for a Download
        /// delivery.
        /// </summary>
        public virtual bool HasDownloadOutputDelivery(IStatement statement)
        {
            var firstView = statement.Outputs.Views.FirstOrDefault();
            return statement.Outputs.GetOutputTargets(firstView)
                .Any(x => x.OutputDeliveries.Any(y => y.DeliveryMethod == (string)DeliveryMethod.Download));
        }

        public virtual IOutputStatements CreateTemporaryOutput(IStatement statement)
        {
            var newTemporaryOutput = new OutputStatements();

            View documentView;
            OutputTarget newTemporaryOutputTarget;
            // Without outputs, the target gets a random file name with its extension replaced by
            // .docx, the docx format and empty options, under the document view.
            if (statement.Outputs == null || !statement.Outputs.Views.Any())
            {
                newTemporaryOutputTarget = new OutputTarget(Path.ChangeExtension(Path.GetRandomFileName(), DefaultWordExtension), DefaultWordExtension, string.Empty);
                documentView = View.UseDocumentView;
            }
            else
            {
                // SingleOrDefault throws when there is more than one view, and indexing throws
                // when that view has no targets. Only the first target's name, format and options
                // are copied, not its deliveries.
                documentView =  statement.Outputs.Views.SingleOrDefault();
                var outputTargets = statement.Outputs.GetOutputTargets(documentView).ToList();
                newTemporaryOutputTarget = new OutputTarget(outputTargets[0].FileName,outputTargets[0].FileFormat,outputTargets[0].FileFormatOptions);
            }

            newTemporaryOutputTarget.AddDelivery(CreateTemporaryOutputDelivery());
            newTemporaryOutput.AddOutputTargetForView(documentView, newTemporaryOutputTarget);
            return newTemporaryOutput;
        }

        private OutputDelivery CreateTemporaryOutputDelivery()
        {
            // Uses DeliveryMethod.Save, with Path.GetTempPath as the destination.
            return new OutputDelivery((ShortcutPath)Path.GetTempPath(), (string)DeliveryMethod.Save, false,false);
        }
    }
}
