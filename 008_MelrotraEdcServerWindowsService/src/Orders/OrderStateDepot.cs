/*
 * Holds the in-memory state of orders, keyed by order token: format, solution and project ids,
 * uploaded files by file id, and for each instruction token a progress record with its state,
 * produced files and optional processing report. An order must be added with AddOrder before
 * files, instructions or states can be attached to it. Most lookups throw
 * ResourceNotFoundException for an unknown order or instruction, but AddReport and the
 * instruction-state setters silently ignore a missing order, and the setters also ignore a missing
 * instruction. Many operations stamp the order's LastActivity from the injected clock, and
 * GetAllOrdersWithoutActivitySince compares against that stamp to find idle orders. Produced files
 * arrive through the TemporaryOutput.FileCreated broker topic, with order and instruction tokens
 * taken from the statement metadata.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Text;
using Appccelerate.EventBroker;
using Appccelerate.EventBroker.Handlers;
using Appccelerate.IO;
using Melrotra.Dcml.Delivering.Download;
using Melrotra.EdcServer.WindowsService.Solutions.Loading;
using Melrotra.IO;

namespace Melrotra.EdcServer.WindowsService.Orders
{
    public class OrderStateDepot : IOrderStateDepot, IStrictOrderStateDepot
    {
        private readonly IDateTimeProvider dateTimeProvider;
        /// <summary>
        /// Top-level map from order token to its mutable OrderData; the nested records are changed
        /// in place, not replaced.
        /// </summary>
        private readonly ConcurrentDictionary<string, OrderData> data;

        private class OrderData
        {
            public OrderData(string format, string solutionId, string projectId)
            {
                this.Format = format;
                this.SolutionId = solutionId;
                this.ProjectId = projectId;
                this.UploadedFiles = new ConcurrentDictionary<string, AbsoluteFilePath>();
                this.Instructions = new ConcurrentDictionary<string, InternalInstructionProgress>();
            }

            public ConcurrentDictionary<string, InternalInstructionProgress> Instructions { get; private set; }
            public ConcurrentDictionary<string, AbsoluteFilePath> UploadedFiles { get; private set; }
            /// <summary>
            /// Stays at DateTime.MinValue until first stamped, but AddOrder stamps it at once, so a
            /// freshly added order is never seen as idle from the start.
            /// </summary>
            public DateTime LastActivity { get; set; }
            public string Format { get; private set; }
            public string SolutionId { get; private set; }
            public string ProjectId { get; private set; }
        }

        /// <summary>
        /// Progress of one instruction; it starts in Processing and collects produced files in a
        /// ConcurrentBag, which keeps no order and accepts duplicates.
        /// </summary>
        private class InternalInstructionProgress
        {
            public InternalInstructionProgress()
            {
                this.InstructionState = InstructionState.Processing;
                this.FileInformation = new ConcurrentBag<FileInformation>();
            }

            public InstructionState InstructionState { get; set; }
            public ConcurrentBag<FileInformation> FileInformation { get; private set; }
            /// <summary>
            /// Null until AddReport runs for this instruction; GetProcessingReport treats null as
            /// "no report yet".
            /// </summary>
            public ProcessingReportInformation ProcessingReportInformation { get; set; }
        }

        public OrderStateDepot(IDateTimeProvider dateTimeProvider)
        {
            this.dateTimeProvider = dateTimeProvider;
            this.data = new ConcurrentDictionary<string, OrderData>();
        }

        public static string FormatOrderNotFoundMessage(string orderToken)
        {
            return "order `" + orderToken + "` does not exist!";
        }

        public static string FormatInstructionNotFoundMessage(string orderToken, string instructionToken)
        {
            return "instruction `" + instructionToken + "` for order `" + orderToken + "` does not exist!";
        }

        public static string FormatProcessReportNotFoundMessage(string orderToken, string instructionToken)
        {
            return "processing report for instruction `" + instructionToken + "` and order `" + orderToken + "` does not exist!";
        }

        public void AddOrder(string orderToken, string orderFormat, string solutionId, string projectId)
        {
            var orderData = new OrderData(orderFormat, solutionId, projectId);
            // Assigning through the indexer replaces any existing order with the same token,
            // dropping its uploaded files and instructions.
            this.data[orderToken] = orderData;
            this.SetLastActivityOnOrder(orderData);
        }

        public string GetFormatOfOrder(string orderToken)
        {
            return this.GetOrderDataOrThrow(orderToken).Format;
        }

        public void AddFileForOrder(string orderToken, string fileId, AbsoluteFilePath absoluteFilePath)
        {
            // A repeated file id overwrites the earlier path; this does not count as activity on
            // the order.
            this.GetOrderDataOrThrow(orderToken).UploadedFiles[fileId] = absoluteFilePath;
        }

        public FindFileResult GetUploadedFileOfOrder(string orderToken, string fileId)
        {
            var orderData = this.GetOrderDataOrThrow(orderToken);

            // An unknown file id gives a not-found result, while an unknown order still throws.
            if (!orderData.UploadedFiles.ContainsKey(fileId))
            {
                return FindFileResult.CreateNotFound();
            }

            return FindFileResult.CreateFound(orderData.UploadedFiles[fileId]);
        }

        public System.Collections.Generic.IEnumerable<AbsoluteFilePath> GetAllUploadedFilesOfOrder(string orderToken)
        {
            // Copied to a list so the caller gets a snapshot instead of the live dictionary
            // values.
            return this.GetOrderDataOrThrow(orderToken).UploadedFiles.Values.ToList();
        }

        public void AddInstruction(string orderToken, string instructionToken)
        {
            OrderData orderData = this.GetOrderDataOrThrow(orderToken);
            this.SetLastActivityOnOrder(orderData);
            // Re-adding an existing instruction token resets it to Processing and discards its
            // files and report.
            orderData.Instructions[instructionToken] = new InternalInstructionProgress();
        }

        public InstructionProgress GetInstructionProgress(string orderToken, string instructionToken)
        {
            var orderData = this.GetOrderDataOrThrow(orderToken);
            this.SetLastActivityOnOrder(orderData);
            var progress = GetInstructionProgressOrThrow(orderData, orderToken, instructionToken);
            // The caller gets a new InstructionProgress with a copied file list, so later
            // additions don't show up in it; reading progress also counts as activity.
            return new InstructionProgress(progress.InstructionState, progress.FileInformation.ToList());
        }

        public SolutionAndProject GetSolutionAndProjectForOrder(string orderToken)
        {
            OrderData orderData = this.GetOrderDataOrThrow(orderToken);
            return new SolutionAndProject(orderData.SolutionId, orderData.ProjectId);
        }

        public void AddReport(string orderToken, string instructionToken, AbsoluteFilePath reportFilePath, string reportFileName)
        {
            // A missing order is ignored here, but a known order with an unknown instruction still
            // throws.
            var orderData = this.GetOrderDataOrDefault(orderToken);
            if (orderData == null)
            {
                return;
            }

            GetInstructionProgressOrThrow(orderData, orderToken, instructionToken).ProcessingReportInformation = new ProcessingReportInformation
            {
                AbsoluteFilePath = reportFilePath,
                FileName = reportFileName
            };
        }

        public void SetInstructionStateToFinished(string orderToken, string instructionToken)
        {
            this.SetInstructionState(orderToken, instructionToken, InstructionState.Finished);
        }

        public void SetInstructionStateToError(string orderToken, string instructionToken)
        {
            this.SetInstructionState(orderToken, instructionToken, InstructionState.Error);
        }

        /// <summary>
        /// Searches every order and instruction for the file token; SingleOrDefault throws
        /// InvalidOperationException if the same token was recorded more than once.
        /// </summary>
        public FileInformation GetFileInformationFor(string fileToken)
        {
            var fileInformationData = (from orderToken in this.data.Keys
                                       from instructionToken in this.data[orderToken].Instructions.Keys
                                       from fileInformation in this.data[orderToken].Instructions[instructionToken].FileInformation
                                       where fileInformation.FileToken == fileToken
                                       select new { Order = this.data[orderToken], fileInformation }).SingleOrDefault();

            if (fileInformationData == null)
            {
                // No match yields the NullFileInformation sentinel, not null.
                return FileInformation.NullFileInformation;
            }

            // Only the order owning the file is marked active.
            this.SetLastActivityOnOrder(fileInformationData.Order);

            return fileInformationData.fileInformation;
        }

        public void DeleteOrder(string orderToken)
        {
            OrderData orderData;
            // Removing an unknown token does nothing.
            this.data.TryRemove(orderToken, out orderData);
        }

        public System.Collections.Generic.IEnumerable<FileInformation> GetAllFileInformationOfOrder(string orderToken)
        {
            OrderData orderData;
            // Unlike most lookups, an unknown order returns an empty sequence rather than
            // throwing.
            if (!this.data.TryGetValue(orderToken, out orderData))
            {
                return Enumerable.Empty<FileInformation>();
            }

            // Flattens the files of all instructions of the order into one list snapshot.
            return orderData.Instructions.Values.SelectMany(progress => progress.FileInformation, (progress, info) => info).ToList();
        }

        public System.Collections.Generic.IEnumerable<string> GetAllOrdersWithoutActivitySince(DateTime pointInTime)
        {
            // The query is lazy and reads the dictionary when the caller enumerates it; the
            // comparison uses <=, so an order stamped exactly at pointInTime counts as idle.
            return this.data.Where(orderData => orderData.Value.LastActivity <= pointInTime).Select(orderData => orderData.Key);
        }

        /// <summary>
        /// Builds a text listing with one line per order, instruction lines indented four spaces
        /// and file lines eight, each value in backticks; uploaded files and report information are
        /// not included.
        /// </summary>
        public string Dump()
        {
            var builder = new StringBuilder();
            foreach (var orderInformation in this.data)
            {
                builder.Append("OrderToken = `");
                builder.Append(orderInformation.Key);
                builder.AppendLine("`");

                foreach (var instructionInformation in orderInformation.Value.Instructions)
                {
                    builder.Append("    ");
                    builder.Append("InstructionToken = `");
                    builder.Append(instructionInformation.Key);
                    builder.Append("` State = `");
                    builder.Append(instructionInformation.Value.InstructionState);
                    builder.AppendLine("`");

                    foreach (var fileInformation in instructionInformation.Value.FileInformation)
                    {
                        builder.Append("        ");
                        builder.Append("FileToken = `");
                        builder.Append(fileInformation.FileToken);
                        builder.Append("` Filename = `");
                        builder.Append(fileInformation.FileName);
                        builder.Append("` AbsoluteFilePath = `");
                        builder.Append((string)(AbsolutePath)fileInformation.AbsoluteFilePath);
                        builder.AppendLine("`");
                    }
                }
            }

            return builder.ToString();
        }

        /// <summary>
        /// Throws for a missing order, a missing instruction, or an instruction whose report has
        /// not been added yet.
        /// </summary>
        public ProcessingReportInformation GetProcessingReport(string orderToken, string instructionToken)
        {
            var orderData = this.GetOrderDataOrThrow(orderToken);
            var internalInstructionProgress = GetInstructionProgressOrThrow(orderData, orderToken, instructionToken);

            if (internalInstructionProgress.ProcessingReportInformation == null)
            {
                throw new ResourceNotFoundException(FormatProcessReportNotFoundMessage(orderToken, instructionToken));
            }

            return internalInstructionProgress.ProcessingReportInformation;
        }

        /// <summary>
        /// OnPublisher runs this handler synchronously on the thread that published the event.
        /// </summary>
        [EventSubscription("topic://TemporaryOutput.FileCreated", typeof(OnPublisher))]
        public void HandleNewTemporaryFile(TemporaryFileCreatedEventArgs eventArgs)
        {
            // The statement metadata must carry EdcServerStatementMetadata, otherwise the cast
            // throws.
            var edcServerStatementMetadata = (EdcServerStatementMetadata)eventArgs.StatementMetadata.Data;
            this.AddFileToken(edcServerStatementMetadata.OrderToken, edcServerStatementMetadata.InstructionToken, eventArgs.FileToken, eventArgs.Filename, eventArgs.AbsoluteFilePath);
        }

        private void AddFileToken(string orderToken, string instructionToken, string fileToken, string filename, AbsoluteFilePath absoluteFilePath)
        {
            var fileInformation = new FileInformation
            {
                FileName = filename,
                FileToken = fileToken,
                AbsoluteFilePath = absoluteFilePath
            };

            // Both lookups happen before the stamp, so an unknown order or instruction throws
            // without touching LastActivity or adding the file.
            OrderData orderData = this.GetOrderDataOrThrow(orderToken);

            InternalInstructionProgress internalInstructionProgress = GetInstructionProgressOrThrow(orderData, orderToken, instructionToken);
            this.SetLastActivityOnOrder(orderData);
            internalInstructionProgress.FileInformation.Add(fileInformation);
        }

        /// <summary>
        /// Both a missing order and a missing instruction are ignored here.
        /// </summary>
        private void SetInstructionState(string orderToken, string instructionToken, InstructionState instructionState)
        {
            var orderData = this.GetOrderDataOrDefault(orderToken);
            if (orderData == null)
            {
                return;
            }

            var instructionProgress = GetInstructionProgressOrDefault(orderData, instructionToken);
            if (instructionProgress == null)
            {
                return;
            }

            this.SetLastActivityOnOrder(orderData);
            instructionProgress.InstructionState = instructionState;
        }

        private void SetLastActivityOnOrder(OrderData order)
        {
            // Time comes from the injected provider, and the idle check compares against the same
            // clock.
            order.LastActivity = this.dateTimeProvider.Now;
        }

        private static InternalInstructionProgress GetInstructionProgressOrThrow(OrderData order, string orderToken, string instructionToken)
        {
            InternalInstructionProgress instructionProgress = GetInstructionProgressOrDefault(order, instructionToken);
            if (instructionProgress == null)
            {
                throw new ResourceNotFoundException(FormatInstructionNotFoundMessage(orderToken, instructionToken));
            }

            return instructionProgress;
        }

        private static InternalInstructionProgress GetInstructionProgressOrDefault(OrderData order, string instructionToken)
        {
            InternalInstructionProgress instructionProgress = null;
            // TryGetValue leaves the value null when the token is absent, which callers treat as
            // "not found".
            order.Instructions.TryGetValue(instructionToken, out instructionProgress);
            return instructionProgress;
        }

        private OrderData GetOrderDataOrThrow(string orderToken)
        {
            var orderData = this.GetOrderDataOrDefault(orderToken);
            if (orderData == null)
            {
                throw new ResourceNotFoundException(FormatOrderNotFoundMessage(orderToken));
            }

            return orderData;
        }

        /// <summary>
        /// Returns null for an unknown order; callers either throw or return early on that.
        /// </summary>
        private OrderData GetOrderDataOrDefault(string orderToken)
        {
            OrderData orderData;
            this.data.TryGetValue(orderToken, out orderData);
            return orderData;
        }
    }
}
