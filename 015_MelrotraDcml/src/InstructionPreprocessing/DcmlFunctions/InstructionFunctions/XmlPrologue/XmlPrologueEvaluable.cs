/*
 * Wraps the evaluated first argument in an XML declaration: an argument evaluating to
 * version="1.0" gives <?xml version="1.0"?>.
 */
using System.Linq;
using Melrotra.Functions;

namespace Melrotra.Dcml.InstructionPreprocessing.DcmlFunctions.InstructionFunctions.XmlPrologue
{
    public class XmlPrologueEvaluable : Function, IEvaluable
    {
        private const int IndexOfXmlPrologueArgument = 0;
        private const string XmlPrologueSuffix = "?>";
        private const string XmlProloguePrefix = "<?xml ";

        public string Evaluate()
        {
            // ElementAt throws when there is no argument.
            string encodingPart = Arguments.ElementAt(IndexOfXmlPrologueArgument).Evaluate();
            return XmlProloguePrefix + encodingPart + XmlPrologueSuffix;
        }
    }
}
