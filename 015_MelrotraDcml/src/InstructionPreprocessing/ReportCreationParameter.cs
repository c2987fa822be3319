/*
 * Settings for the processing report: whether to write one, its file name and its shortcut path.
 * Empty means no report, with a null name and path. Both creation methods set CreateReport to
 * true, and CreateWithDefaultFilename uses Processing.report as the name.
 */
using Appccelerate.IO;

namespace Melrotra.Dcml.InstructionPreprocessing
{
    public class ReportCreationParameter
    {
        public const string DefaultReportFilename = "Processing.report";

        private ReportCreationParameter(bool createReport, ShortcutPath path, string filename)
        {
            Path = path;
            CreateReport = createReport;
            Filename = filename;
        }

        public static ReportCreationParameter Empty
        {
            get
            {
                return new ReportCreationParameter(false, null, null);
            }
        }

        public virtual bool CreateReport { get; private set; }

        public virtual string Filename { get; private set; }

        public virtual ShortcutPath Path { get; private set; }

        public static ReportCreationParameter CreateWithFilenameAndPath(string filename, string shortcutPath)
        {
            // A null path stays null rather than being converted to ShortcutPath; a non-null
            // string goes through the explicit conversion.
            return new ReportCreationParameter(true, shortcutPath != null ? (ShortcutPath)shortcutPath : null, filename);
        }

        public static ReportCreationParameter CreateWithDefaultFilename(string shortcutPath)
        {
            return CreateWithFilenameAndPath(DefaultReportFilename, shortcutPath);
        }
    }
}
