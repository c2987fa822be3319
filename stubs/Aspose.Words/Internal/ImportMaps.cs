// Stand-in for Aspose.Words (paid licence): only the members this project calls, working on .docx through DocumentFormat.OpenXml.
namespace Aspose.Words.Internal
{
    using System.Collections.Generic;

    /// <summary>What was already carried over from one source document into a target document.</summary>
    internal sealed class ImportMaps
    {
        public readonly Dictionary<string, string> Styles = new Dictionary<string, string>();
        public readonly Dictionary<int, int> Lists = new Dictionary<int, int>();
        public readonly Dictionary<string, string> Relationships = new Dictionary<string, string>();
    }
}
