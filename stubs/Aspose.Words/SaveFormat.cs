// Stand-in for Aspose.Words (paid licence): only the members this project calls, working on .docx through DocumentFormat.OpenXml.
namespace Aspose.Words
{
    public enum SaveFormat
    {
        Docx,
        Docm,
        Dotx,
        Dotm,
        Pdf,
    }
}
