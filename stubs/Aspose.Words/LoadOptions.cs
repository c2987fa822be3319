// Stand-in for Aspose.Words (paid licence): only the members this project calls, working on .docx through DocumentFormat.OpenXml.
namespace Aspose.Words
{
    public enum LoadFormat
    {
        Auto,
        Docx,
    }

    /// <summary>Load settings (kept in the old Aspose.Words namespace the code uses).</summary>
    public class LoadOptions
    {
        public LoadFormat LoadFormat { get; set; }
    }
}
