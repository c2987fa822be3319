/*
 * A constant evaluable that yields the Aspose.Words page-break control character.
 */
using Aspose.Words;
using Melrotra.Functions;
using Melrotra.Functions.Unknown;

namespace Melrotra.Documents.DocumentFunctions.InsertBreak
{
    public class PageBreakConstant : Function, IEvaluable
    {
        public string Evaluate()
        {
            return ControlChar.PageBreak;
        }
    }
}
