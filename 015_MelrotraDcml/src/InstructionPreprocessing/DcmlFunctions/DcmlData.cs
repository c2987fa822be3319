/*
 * Wraps the parsed Data element so that instruction function replacers can read resolved data from
 * it.
 */
using System.Xml.Linq;

namespace Melrotra.Dcml.InstructionPreprocessing.DcmlFunctions
{
    public class DcmlData
    {
        public DcmlData(XElement data)
        {
            Data = data;
        }

        public XElement Data { get; private set; }
    }
}
