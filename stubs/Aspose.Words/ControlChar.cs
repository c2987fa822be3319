// Stand-in for Aspose.Words (paid licence): only the members this project calls, working on .docx through DocumentFormat.OpenXml.
namespace Aspose.Words
{
    public static class ControlChar
    {
        public const string CrLf = "\r\n";
        public const string LineBreak = "\v";
        public const string PageBreak = "\f";
    }

    public static class ConvertUtil
    {
        public static double MillimeterToPoint(double millimeters) => millimeters * 72.0 / 25.4;
    }
}
