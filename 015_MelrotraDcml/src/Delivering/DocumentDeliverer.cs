/*
 * Writes one rendered document to each output target it is given, hands the saved content to the
 * matching delivery channels, and reports the outcome of every step. Deliver walks the targets.
 * For each target, ExecuteOutputTarget picks the single saver whose format matches and saves the
 * document once. ExecuteOutputDelivery then picks the single output strategy for each delivery and
 * runs it with that saved content. Every outcome becomes an OutputProcessingEvent raised through
 * RaiseProcessingEvent, and exceptions are also logged and published on the error topic. Failures
 * are caught per target and per delivery, so one failing target or channel does not stop the rest.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Appccelerate.Events;
using Melrotra.Documents;
using Melrotra.Documents.DocumentProcessing;
using Melrotra.Documents.Instruction.OutputInstructions;
using Melrotra.Documents.Reporting;
using Melrotra.Documents.Views;
using Melrotra.Dcml.Outputs;
using Melrotra.Logging;

namespace Melrotra.Dcml.Delivering
{
    public class DocumentDeliverer : IDocumentDeliverer
    {
        private readonly IEnumerable<IOutputStrategy> outputStrategies;
        private readonly IEnumerable<IDocumentSaver> documentSavers;

        /// <summary>
        /// Attached to every raised event, so all events from one instance carry the same statement
        /// metadata.
        /// </summary>
        private readonly StatementMetadata statementMetadata;

        private readonly ILogger logger;

        /// <summary>
        /// Published under the event broker topic; the empty default delegate lets the code invoke
        /// it without a null check.
        /// </summary>
        [Appccelerate.EventBroker.EventPublication("topic://ProcessingErrorOccurred")]
        public event EventHandler<Appccelerate.Events.EventArgs<Exception>> ProcessingErrorOccurred = delegate { };

        /// <summary>
        /// Carries every Ok, Warning and Error outcome; handlers receive a null sender from
        /// RaiseProcessingEvent.
        /// </summary>
        [Appccelerate.EventBroker.EventPublication("topic://StatementProcessingEventOccurred")]
        public event EventHandler<StatementProcessingEventArgs> DeliveryProcessingEventOccurred = delegate { };

        public DocumentDeliverer(
            IEnumerable<IOutputStrategy> outputStrategies,
            IEnumerable<IDocumentSaver> documentSavers,
            StatementMetadata statementMetadata,
            ILogger logger)
        {
            // Copied into lists, so the lookups made for every target and delivery iterate a fixed
            // sequence that was enumerated once.
            this.outputStrategies = outputStrategies.ToList();
            this.documentSavers = documentSavers.ToList();

            this.statementMetadata = statementMetadata;

            this.logger = logger;
        }

        public void Deliver(DocumentWithOutputTargets documentWithOutputTargets)
        {
            // Each target is tried on its own: an exception from choosing a saver or from saving
            // is logged, published and reported as an Error with no delivery method, and the loop
            // continues with the next target.
            foreach (var outputTarget in documentWithOutputTargets.OutputTargets)
            {
                try
                {
                    ExecuteOutputTarget(documentWithOutputTargets.Document, documentWithOutputTargets.View, outputTarget);
                }
                catch (Exception exception)
                {
                    this.logger.LogExceptionOfDocumentDeliverer(exception);

                    this.ProcessingErrorOccurred(this, new Appccelerate.Events.EventArgs<Exception>(exception));
                    this.RaiseProcessingEvent(OutputProcessingEvent.CreateError(outputTarget.FileName, documentWithOutputTargets.View));
                }
            }
        }

        private void ExecuteOutputTarget(Aspose.Words.Document document, View view, OutputTarget outputTarget)
        {
            // SingleOrDefault yields null when no saver accepts the format and throws when more
            // than one does; that exception reaches the catch in Deliver.
            var documentSaver = this.documentSavers.SingleOrDefault(x => x.SupportsSaveFormat(outputTarget.FileFormat));

            // Without a saver, the target is reported as a Warning with no delivery method and
            // none of its deliveries run.
            if (documentSaver == null)
            {
                this.logger.LogUnsupportedFileFormat(outputTarget.FileFormat);

                this.RaiseProcessingEvent(OutputProcessingEvent.CreateWarning(outputTarget.FileName, view));

                return;
            }

            // Saved once per target and shared by all its deliveries, e.g. a target with three
            // deliveries saves once and runs three strategies on the same content.
            var fileContent = documentSaver.Save(document, outputTarget.FileFormatOptions);

            foreach (var outputDelivery in outputTarget.OutputDeliveries)
            {
                this.ExecuteOutputDelivery(fileContent, outputTarget.FileName, view, outputDelivery);
            }
        }

        private void ExecuteOutputDelivery(
            IO.File document, string fileName, View view, OutputDelivery outputDelivery)
        {
            // This catch keeps one failing delivery from skipping the later deliveries of the same
            // target, and its Error event names the delivery method.
            try
            {
                // As with savers, no matching strategy gives null and two matching strategies
                // throw, which is caught below.
                var outputStrategy =
                    this.outputStrategies.SingleOrDefault(x => x.SupportsDeliveryMethod((DeliveryMethod)outputDelivery.DeliveryMethod));

                if (outputStrategy == null)
                {
                    this.logger.LogUnsupportedDeliveryMethod(outputDelivery.DeliveryMethod);

                    this.RaiseProcessingEvent(
                        OutputProcessingEvent.CreateWarning(fileName, view, (DeliveryMethod)outputDelivery.DeliveryMethod));

                    return;
                }

                outputStrategy.Execute(document, fileName, outputDelivery);

                // An Ok event is raised only after Execute returns without throwing.
                this.RaiseProcessingEvent(OutputProcessingEvent.CreateOk(fileName, view, (DeliveryMethod)outputDelivery.DeliveryMethod));
            }
            catch (Exception exception)
            {
                this.logger.LogExceptionOfDocumentDeliverer(exception);

                this.ProcessingErrorOccurred(this, new Appccelerate.Events.EventArgs<Exception>(exception));
                this.RaiseProcessingEvent(
                    OutputProcessingEvent.CreateError(fileName, view, (DeliveryMethod)outputDelivery.DeliveryMethod));
            }
        }

        private void RaiseProcessingEvent(IStatementProcessingEvent statementProcessingEvent)
        {
            this.DeliveryProcessingEventOccurred(
                null, new StatementProcessingEventArgs(this.statementMetadata, statementProcessingEvent));
        }
    }

    public static class DocumentDelivererLogExtensionMethods
    {
        public static void LogUnsupportedDeliveryMethod(this ILogger logger, string unsupportedDeliveryMethod)
        {
            logger.Warn(FormatUnsupportedDeliveryMethod(unsupportedDeliveryMethod));
        }

        /// <summary>
        /// Each Format method builds the same text its Log counterpart writes, using invariant
        /// culture so the message does not depend on the machine's locale.
        /// </summary>
        public static string FormatUnsupportedDeliveryMethod(string unsupportedDeliveryMethod)
        {
            return string.Format(
                CultureInfo.InvariantCulture,
                "Could not create output document. Unsupported delivery method: `{0}`.",
                unsupportedDeliveryMethod);
        }

        public static void LogUnsupportedFileFormat(this ILogger logger, string unsupportedFileFormat)
        {
            logger.Warn(FormatUnsupportedFileFormat(unsupportedFileFormat));
        }

        public static string FormatUnsupportedFileFormat(string unsupportedFileFormat)
        {
            return string.Format(
                CultureInfo.InvariantCulture,
                "Could not create output document. Unsupported file format: `{0}`.",
                unsupportedFileFormat);
        }

        /// <summary>
        /// Logs at error level with the exception itself and a message that wraps its Message text.
        /// </summary>
        public static void LogExceptionOfDocumentDeliverer(this ILogger logger, Exception exception)
        {
            var message = FormatExceptionOfDocumentDeliverer(exception.Message);
            logger.Error(exception, message);
        }

        public static string FormatExceptionOfDocumentDeliverer(string exceptionMessage)
        {
            return string.Format(
                CultureInfo.InvariantCulture,
                "Error deliverer documents: `{0}`.",
                exceptionMessage);
        }
    }
}
