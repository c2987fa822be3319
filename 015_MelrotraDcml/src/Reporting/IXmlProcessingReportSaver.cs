using Melrotra.IO;

namespace Melrotra.Dcml.Reporting
{
    /// <summary>
    ///   Saves a report to a file in XML format
    /// </summary>
    public interface IXmlProcessingReportSaver
    {
        /// <summary>
        ///   Saves the specified report.
        /// </summary>
        /// <param name="report">An report to save.</param>
        /// <returns>The saved file.</returns>
        File Save(ProcessingReport report);
    }
}
