using System;
using System.Collections.Generic;
using System.Xml.Linq;
using Melrotra.Documents.Reporting;

namespace Melrotra.Dcml.Reporting
{
    /// <summary>
    /// Formats token processing events to XML
    /// </summary>
    /// <seealso cref="IEventAggregateReportFormatter"/>
    public interface IEventAggregateReportFormatter
    {
        /// <summary>
        /// Gets the type of the formattable event.
        /// </summary>
        Type GetFormattableEventType();

        /// <summary>
        /// Gets the target section.
        /// </summary>
        string GetTargetSection();

        /// <summary>
        /// Formats the specified processing event to an <see cref="XElement"/>.
        /// </summary>
        /// <param name="processingEvents">The processing events.</param>
        XElement Format(IReadOnlyCollection<IProcessingEvent> processingEvents);
    }
}
