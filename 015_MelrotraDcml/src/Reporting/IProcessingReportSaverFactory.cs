namespace Melrotra.Dcml.Reporting
{
    /// <summary>
    ///   Creates an instance of a <see cref="IXmlProcessingReportSaver" />.
    /// </summary>
    public interface IProcessingReportSaverFactory
    {
        /// <summary>
        ///   Gets the processing report XML saver.
        /// </summary>
        /// <returns>The processing report XML saver.</returns>
        IXmlProcessingReportSaver GetXmlProcessingReportSaver();
    }
}
