using Appccelerate.IO;

namespace Melrotra.EdcServer.WindowsService.Orders
{
    /// <summary>
    /// A file created for an instruction: its token, the name it is downloaded with and where it lies.
    /// </summary>
    public class FileInformation
    {
        /// <summary>
        /// Stands for "no file with this token"; callers compare against it by reference.
        /// </summary>
        public static readonly FileInformation NullFileInformation = new FileInformation();

        public string FileToken { get; set; }

        public string FileName { get; set; }

        public AbsoluteFilePath AbsoluteFilePath { get; set; }
    }
}
