using System;
using Melrotra.Dcml.Outputs;
using Melrotra.Dcml.TemporaryFile.Saving;
using Melrotra.Documents;
using Melrotra.Documents.Instruction.OutputInstructions;
using Melrotra.IO;
using File = Melrotra.IO.File;
using Appccelerate.IO;
using Appccelerate.EventBroker;

namespace Melrotra.Dcml.Delivering.Download
{
    public class DownloadOutputStrategy : IOutputStrategy
    {
        private readonly ITokenGenerator tokenGenerator;
        private readonly ITemporaryFileSaver temporaryFileSaver;
        private readonly StatementMetadata statementMetadata;

        /// <summary>
        /// Starts with an empty delegate, so raising the event works even with no subscribers.
        /// </summary>
        [EventPublication("topic://TemporaryOutput.FileCreated")]
        public event EventHandler<TemporaryFileCreatedEventArgs> TemporaryFileCreated = delegate { };

        public DownloadOutputStrategy(ITokenGenerator tokenGenerator, ITemporaryFileSaver temporaryFileSaver, StatementMetadata statementMetadata)
        {
            this.tokenGenerator = tokenGenerator;
            this.temporaryFileSaver = temporaryFileSaver;
            this.statementMetadata = statementMetadata;
        }

        public bool SupportsDeliveryMethod(DeliveryMethod deliveryMethod)
        {
            return deliveryMethod.Equals(DeliveryMethod.Download);
        }

        public void Execute(File document, string filename, OutputDelivery outputDelivery)
        {
            // A new token is drawn for each call, and the saver stores the file under it.
            string fileToken = tokenGenerator.New();

            AbsoluteFilePath savedPath = temporaryFileSaver.Save(fileToken, document);

            // Raised only after Save returns, so subscribers get a path that has already been
            // written; if Save throws, no event is raised.
            RaiseTemporaryFileCreated(fileToken, filename, savedPath);
        }

        private void RaiseTemporaryFileCreated(string fileToken, string filename, AbsoluteFilePath fileSavePath)
        {
            TemporaryFileCreated(this, new TemporaryFileCreatedEventArgs(statementMetadata, fileToken, filename, fileSavePath));
        }
    }
}
