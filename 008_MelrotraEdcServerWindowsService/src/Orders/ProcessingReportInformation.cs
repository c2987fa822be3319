using Appccelerate.IO;

namespace Melrotra.EdcServer.WindowsService.Orders
{
    /// <summary>
    /// The processing report written for an instruction.
    /// </summary>
    public class ProcessingReportInformation
    {
        public AbsoluteFilePath AbsoluteFilePath { get; set; }

        public string FileName { get; set; }
    }
}
