using System.Text.RegularExpressions;
using Melrotra.Dcml.InstructionPreprocessing.DcmlFunctions.InstructionFunctions.XmlPrologue;
using Melrotra.Functions;

namespace Melrotra.Dcml.InstructionFileLoading
{
    /// <summary>
    /// Turns an XmlPrologue function that opens an instruction, e.g.
    /// [[XmlPrologue('version="1.0" encoding="utf-8"')]], into the XML declaration it stands for.
    /// </summary>
    public class XmlPrologueFunctionResolver
    {
        private static readonly Regex LeadingXmlPrologueFunction = new Regex(@"^\s*\[\[\s*XmlPrologue\s*\(\s*'([^']*)'\s*\)\s*\]\]");

        public string ResolveXmlPrologue(string xml)
        {
            return LeadingXmlPrologueFunction.Replace(xml, match =>
            {
                var xmlPrologue = new XmlPrologueEvaluable();
                xmlPrologue.AddArgument(new Literal(match.Groups[1].Value));
                return xmlPrologue.Evaluate();
            });
        }
    }
}
