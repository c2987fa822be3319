/*
 * Keeps processing events in memory for each instruction token: instruction-level events in a
 * list, and statement-level events grouped by their statement metadata. Adding any event creates
 * the instruction's entry if it is missing. GetReport returns a copied snapshot and throws
 * KeyNotFoundException for a token with no events, so callers check HasReportFor first.
 * RemoveReport drops the entry and ignores unknown tokens.
 */
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using Melrotra.Dcml.Reporting;
using Melrotra.Documents;
using Melrotra.Documents.Reporting;

namespace Melrotra.EdcServer.WindowsService.Orders.Reporting
{
	public class EdcServerProcessingReportStore
	{
		private readonly ConcurrentDictionary<string, InternalProcessingReport> processingReports = new ConcurrentDictionary<string, InternalProcessingReport>();

		private class InternalProcessingReport
		{
			public InternalProcessingReport()
			{
				this.InstructionProcessingEvents = new List<IInstructionProcessingEvent>();
				// Grouping relies on how StatementMetadata implements equality and hashing, since
				// it is the dictionary key.
				this.StatementProcessingEvents = new ConcurrentDictionary<StatementMetadata, List<IStatementProcessingEvent>>();
			}

			public List<IInstructionProcessingEvent> InstructionProcessingEvents { get; private set; }
			public ConcurrentDictionary<StatementMetadata, List<IStatementProcessingEvent>> StatementProcessingEvents { get; private set; }

			public ProcessingReport AsReadOnly()
			{
				// Lists are copied so the returned report is unaffected by later additions; the
				// order of statement groups follows dictionary enumeration, not arrival order.
				return new ProcessingReport(
					this.InstructionProcessingEvents.ToList(),
					this.StatementProcessingEvents.Select(x => new StatementProcessingReport(x.Key, x.Value.ToList())).ToList());
			}
		}

		public virtual void AddStatementProcessingEvent(string instructionToken, StatementMetadata statementMetadata, IStatementProcessingEvent statementProcessingEvent)
		{
			var processingReport = this.processingReports.GetOrAdd(instructionToken, key => new InternalProcessingReport());
			// The first event for a statement creates its list; later events with equal metadata
			// append to it.
			var statementMetadataProcessingEvents = processingReport.StatementProcessingEvents.GetOrAdd(statementMetadata, _ => new List<IStatementProcessingEvent>());
			statementMetadataProcessingEvents.Add(statementProcessingEvent);
		}

		public virtual void AddInstructionProcessingEvent(string instructionToken, IInstructionProcessingEvent instructionProcessingEvent)
		{
			var processingReport = this.processingReports.GetOrAdd(instructionToken, key => new InternalProcessingReport());
			processingReport.InstructionProcessingEvents.Add(instructionProcessingEvent);
		}

		public virtual ProcessingReport GetReport(string instructionToken)
		{
			// The indexer throws KeyNotFoundException if no event was ever stored for this token.
			return this.processingReports[instructionToken].AsReadOnly();
		}

		public virtual bool HasReportFor(string instructionToken)
		{
			return this.processingReports.ContainsKey(instructionToken);
		}

		public virtual void RemoveReport(string instructionToken)
		{
			InternalProcessingReport internalProcessingReport;
			this.processingReports.TryRemove(instructionToken, out internalProcessingReport);
		}
	}
}
