/*
 * Turns a ProcessingReport into the bytes of an XML document rooted at ProcessingReport. The root
 * gets a Summary filled from instruction events by InstructionSummary formatters, followed by
 * counts of documents per worst state. It also gets a Documents element with one Document per
 * statement report, each holding a Summary and a Details element filled by formatters that target
 * StatementSummary or StatementDetails. Single-event formatters format each matching event on its
 * own. Aggregate formatters are called once per section, even when no event matches.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Melrotra.Documents;
using Melrotra.Documents.Reporting;
using Melrotra.IO;
using File = Melrotra.IO.File;

namespace Melrotra.Dcml.Reporting
{
    public class XmlProcessingReportSaver : IXmlProcessingReportSaver
    {
        /// <summary>
        /// Ranks states so that Max finds a statement's worst one. A state string other than these
        /// three keys makes GetStateLevel throw KeyNotFoundException.
        /// </summary>
        private static readonly Dictionary<string, int> StateLevels = new Dictionary<string, int>
        {
            {"Ok", 0}, {"Warning", 1}, {"Error", 2}
        };

        private readonly IEnumerable<IEventAggregateReportFormatter> aggregateReportFormatters;
        private readonly IEnumerable<IEventReportFormatter> reportFormatters;

        public XmlProcessingReportSaver(IEnumerable<IEventAggregateReportFormatter> aggregateReportFormatters,
            IEnumerable<IEventReportFormatter> reportFormatters)
        {
            this.aggregateReportFormatters = aggregateReportFormatters;
            this.reportFormatters = reportFormatters;
        }

        public File Save(ProcessingReport report)
        {
            var xDocument = new XDocument(new XComment(" Processing report is beta. The format can change in future versions. "), new XElement("ProcessingReport"));
            var processingReport = xDocument.Root;

            var instructionSummarySection = PopulateInstructionSummarySection(report.InstructionProcessingEvents);
            processingReport.GuardedDereference(x => x.Add(instructionSummarySection));
            // The per-state document counts go into the instruction Summary after all formatter
            // output, because that section is filled first.
            var documentsSummary = SummarizeDocuments(report.StatementProcessingReports);
            instructionSummarySection.Add(documentsSummary);

            var statementsSection = PopulateStatementsSection(report);
            processingReport.GuardedDereference(x => x.Add(statementsSection));

            // XDocument.Save writes to the stream with an XML declaration; the resulting bytes are
            // turned into a File by an explicit cast.
            using (var memoryStream = new MemoryStream())
            {
                xDocument.Save(memoryStream);
                return (File)memoryStream.ToArray();
            }
        }

        private XElement SummarizeDocuments(IReadOnlyCollection<StatementProcessingReport> statementProcessingReports)
        {
            var ok = 0;
            var warning = 0;
            var error = 0;

            foreach (var statementProcessingReport in statementProcessingReports)
            {
                // Max over an empty int sequence throws InvalidOperationException, so every
                // statement report needs at least one event. Example: the states Ok, Warning, Ok
                // give levels 0, 1, 0; the maximum is 1, so the document counts once under
                // Warning.
                var maxState = statementProcessingReport.StatementProcessingEvents.Select(e => GetStateLevel(e.State))
                    .Max();

                // The three checks are independent, but a maximum equals exactly one level, so
                // each statement report is counted once.
                if (maxState == StateLevels["Ok"])
                    ok++;

                if (maxState == StateLevels["Warning"])
                    warning++;

                if (maxState == StateLevels["Error"])
                    error++;
            }

            var documentsSummary = new XElement("Documents");
            documentsSummary.Add(new XElement("Ok", ok));
            documentsSummary.Add(new XElement("Warning", warning));
            documentsSummary.Add(new XElement("Error", error));
            return documentsSummary;
        }

        private static int GetStateLevel(string state)
        {
            return StateLevels[state];
        }

        private XElement PopulateInstructionSummarySection(IReadOnlyCollection<IInstructionProcessingEvent> instructionProcessingEvents)
        {
            var element = new XElement("Summary");

            // Formatters are selected by an exact, case-sensitive match on their target section
            // string.
            foreach (var reportFormatter in reportFormatters.Where(r =>
                r.GetTargetSection().Equals("InstructionSummary")))
            {
                var eventOfType = reportFormatter.GetFormattableEventType();

                // This compares runtime types exactly, so events of a subclass of the formatter's
                // type are skipped.
                foreach (var processingEvent in instructionProcessingEvents.Where(e => e.GetType() == eventOfType))
                {
                    var summary = reportFormatter.Format(processingEvent);
                    element.Add(summary);
                }
            }

            foreach (var aggregateReportFormatter in aggregateReportFormatters.Where(r =>
                r.GetTargetSection().Equals("InstructionSummary")))
            {
                // Each aggregate formatter receives every instruction event, unfiltered, and must
                // pick out the ones it handles itself.
                var summary = aggregateReportFormatter.Format(instructionProcessingEvents);
                element.Add(summary);
            }

            return element;
        }

        private XElement PopulateStatementsSection(ProcessingReport report)
        {
            var statements = new XElement("Documents");

            foreach (var statementReport in report.StatementProcessingReports)
            {
                var statementElement = CreateDocumentElement(statementReport.StatementMetadata);

                var summaryElement = PopulateStatementSummarySection(statementReport.StatementProcessingEvents);
                statementElement.Add(summaryElement);

                var detailsElement = PopulateStatementDetailsSection(statementReport.StatementProcessingEvents);
                statementElement.Add(detailsElement);

                statements.Add(statementElement);
            }

            return statements;
        }

        private static XElement CreateDocumentElement(
            StatementMetadata statementMetadata)
        {
            var documentElement = new XElement("Document");
            // An unset custom id leaves the Document element without attributes.
            if (statementMetadata.CustomId.Set)
                documentElement.SetAttributeValue("CustomId", statementMetadata.CustomId.Value);
            return documentElement;
        }

        private XElement PopulateStatementSummarySection(
            IReadOnlyCollection<IStatementProcessingEvent>
                eventsOfStatement)
        {
            return PopulateStatementSection(eventsOfStatement, "Summary", "StatementSummary");
        }

        private XElement PopulateStatementDetailsSection(
            IReadOnlyCollection<IStatementProcessingEvent>
                eventsOfStatement)
        {
            return PopulateStatementSection(eventsOfStatement, "Details", "StatementDetails");
        }

        private XElement PopulateStatementSection(
            IReadOnlyCollection<IStatementProcessingEvent>
                eventsOfStatement,
            string parentTagName,
            string sectionName)
        {
            var element = new XElement(parentTagName);

            foreach (var reportFormatter in reportFormatters.Where(r => r.GetTargetSection().Equals(sectionName)))
            {
                // Single-event formatters run before any aggregate formatter, so their elements
                // come first in the section.
                foreach (var processingEvent in GetEventsByType(eventsOfStatement, reportFormatter.GetFormattableEventType()))
                {
                    var summary = reportFormatter.Format(processingEvent);
                    element.Add(summary);
                }
            }

            foreach (var aggregateReportFormatter in aggregateReportFormatters.Where(r =>
                r.GetTargetSection().Equals(sectionName)))
            {
                // Unlike in the instruction summary, aggregate formatters here receive only events
                // of their formattable type, which may be an empty list.
                var eventsOfType = GetEventsByType(eventsOfStatement, aggregateReportFormatter.GetFormattableEventType());
                var summary = aggregateReportFormatter.Format(eventsOfType.ToList());
                element.Add(summary);
            }

            return element;
        }

        private static IEnumerable<IProcessingEvent> GetEventsByType(
            IReadOnlyCollection<IProcessingEvent> eventsOfStatement, Type typeToFilter)
        {
            var eventTypeName = typeToFilter.FullName;
            // Full type names are compared rather than Type objects, so a same-named type from
            // another assembly also matches, while subclasses do not.
            return eventsOfStatement.Where(e => e.GetType().FullName.Equals(eventTypeName));
        }
    }
}
