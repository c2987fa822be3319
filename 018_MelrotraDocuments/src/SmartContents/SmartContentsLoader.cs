/*
 * Loads one smart content and reports the outcome. LoadContent finds the file, picks a loader by
 * extension and loads the data. It then fills in pictures and plain text from the statement and
 * merges runs in the loaded document. Every way through publishes a
 * SmartContentLoadingProcessingEvent on the StatementProcessingEventOccurred topic, carrying the
 * shared StatementMetadata. The event is Ok on success, Warning when a step yields nothing, and
 * Error when an exception is caught.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Appccelerate.EventBroker;
using Appccelerate.IO;
using Melrotra.Documents.Instruction;
using Melrotra.Documents.Reporting;
using Melrotra.Logging;

namespace Melrotra.Documents.SmartContents
{
    public class SmartContentsLoader : ISmartContentsLoader
    {
        private readonly SmartContentFilePathDetector smartContentFilePathDetector;
        private readonly SmartContentLoaderSelector smartContentLoaderSelector;
        private readonly PicturesFromStatementIntoSmartContentDocumentInserter picturesFromStatementIntoSmartContentDocumentInserter;
        private readonly PlainTextFromStatementIntoSmartContentDocumentInserter plainTextFromStatementIntoSmartContentDocumentInserter;
        private readonly RunsInSmartContentDocumentMerger runsInSmartContentDocumentMerger;
        private readonly ILogger logger;
        private readonly StatementMetadata statementMetadata;

        public SmartContentsLoader(
            SmartContentFilePathDetector smartContentFilePathDetector,
            SmartContentLoaderSelector smartContentLoaderSelector,
            PicturesFromStatementIntoSmartContentDocumentInserter picturesFromStatementIntoSmartContentDocumentInserter,
            PlainTextFromStatementIntoSmartContentDocumentInserter plainTextFromStatementIntoSmartContentDocumentInserter,
            RunsInSmartContentDocumentMerger runsInSmartContentDocumentMerger,
            ILogger logger,
            StatementMetadata statementMetadata)
        {
            this.smartContentFilePathDetector = smartContentFilePathDetector;
            this.smartContentLoaderSelector = smartContentLoaderSelector;
            this.picturesFromStatementIntoSmartContentDocumentInserter = picturesFromStatementIntoSmartContentDocumentInserter;
            this.plainTextFromStatementIntoSmartContentDocumentInserter = plainTextFromStatementIntoSmartContentDocumentInserter;
            this.runsInSmartContentDocumentMerger = runsInSmartContentDocumentMerger;
            this.logger = logger;
            this.statementMetadata = statementMetadata;
        }

        [EventPublication("topic://StatementProcessingEventOccurred")]
        public event EventHandler<StatementProcessingEventArgs> ContentLoaded = (s, e) => { };

        /// <summary>
        /// Callers get a not-loaded result instead of an exception. Each of the three failed steps
        /// logs a warning and raises Warning, and any exception thrown inside the try is logged
        /// with the exception and raises Error.
        /// </summary>
        public LoadSmartContentResult LoadContent(Content content, IReadOnlyList<AbsoluteFolderPath> smartContentFolders)
        {
            try
            {
                var findSmartContentFileResult = this.smartContentFilePathDetector.Detect(content.Id, smartContentFolders);

                // Not found covers both the folder search and the fallback path resolution in
                // SmartContentFilePathDetector.
                if (!findSmartContentFileResult.Found)
                {
                    this.logger.LogSmartContentCannotBeLocated(content.Id);

                    this.RaiseEvent(SmartContentLoadingProcessingEvent.CreateWarning(content.Id));

                    return LoadSmartContentResult.CreateNotLoaded();
                }

                var smartContentPath = findSmartContentFileResult.AbsoluteFilePath;

                var loaderSelectionResult = this.smartContentLoaderSelector.Select(smartContentPath);

                // Example: a file found as Offer.pdf through path resolution has no matching
                // loader and stops here.
                if (!loaderSelectionResult.Selected)
                {
                    this.logger.LogSmartContentLoaderCannotBeSelected(content.Id, smartContentPath);

                    this.RaiseEvent(SmartContentLoadingProcessingEvent.CreateWarning(content.Id));

                    return LoadSmartContentResult.CreateNotLoaded();
                }

                var loadSmartContentResult = loaderSelectionResult.SmartContentLoader.Load(smartContentPath, content);

                if (!loadSmartContentResult.Loaded)
                {
                    this.logger.LogDataForSmartContentCannotBeLoaded(content.Id, smartContentPath);

                    this.RaiseEvent(SmartContentLoadingProcessingEvent.CreateWarning(content.Id));

                    return LoadSmartContentResult.CreateNotLoaded();
                }

                // Post-processing runs only on successfully loaded data and works on the document
                // held by the result, which is returned afterwards.
                this.PostprocessLoadedSmartContentDocument(content, loadSmartContentResult.SmartContentData.AsposeDocument);

                // Ok is raised only after post-processing, so an exception there gives an Error
                // event and no Ok.
                this.RaiseEvent(SmartContentLoadingProcessingEvent.CreateOk(content.Id));

                return loadSmartContentResult;
            }
            catch (Exception exception)
            {
                this.logger.LogExceptionOfSmartContentLoading(content.Id, exception);

                this.RaiseEvent(SmartContentLoadingProcessingEvent.CreateError(content.Id));

                return LoadSmartContentResult.CreateNotLoaded();
            }
        }

        private void PostprocessLoadedSmartContentDocument(Content content, Aspose.Words.Document document)
        {
            // The order is pictures, then plain text, then run merging; because merging comes
            // last, it works on the document as left by both inserters.
            this.picturesFromStatementIntoSmartContentDocumentInserter.Insert(document, content);
            this.plainTextFromStatementIntoSmartContentDocumentInserter.Insert(document, content);
            this.runsInSmartContentDocumentMerger.Merge(document);
        }

        private void RaiseEvent(IStatementProcessingEvent statementProcessingEvent)
        {
            // The sender is null; subscribers get the outcome and statement metadata only through
            // the event args.
            this.ContentLoaded(null, new StatementProcessingEventArgs(this.statementMetadata, statementProcessingEvent));
        }
    }
}
