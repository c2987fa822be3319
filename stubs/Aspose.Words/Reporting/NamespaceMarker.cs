// Stand-in for Aspose.Words (paid licence): only the members this project calls, working on .docx through DocumentFormat.OpenXml.
namespace Aspose.Words.Reporting
{


    /// <summary>Nothing of the reporting engine is called; this only makes the namespace the code imports exist.</summary>
    internal static class NamespaceMarker
    {
    }
}
