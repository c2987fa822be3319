/*
 * Replaces each function call found in a text with the string produced by parsing and evaluating
 * that call. Null or empty text gives an empty string.
 */
using System.Linq;
using Melrotra.Dcml.InstructionPreprocessing.DcmlFunctions.InstructionFunctions.Replacing;
using Melrotra.Functions;
using Melrotra.Functions.DcmlFunctions;

namespace Melrotra.Dcml.InstructionPreprocessing.DcmlFunctions.DataFunctions.Replacing
{
    public class DataFunctionReplacer : IInstructionFunctionReplacer, IDataFunctionReplacer
    {
        private readonly EvaluableDcmlFunctionParser evaluableDcmlFunctionParser;
        
        public DataFunctionReplacer(EvaluableDcmlFunctionParser evaluableDcmlFunctionParser)
        {
            this.evaluableDcmlFunctionParser = evaluableDcmlFunctionParser;
        }

        public string ReplaceIn(string text)
        {
            if (string.IsNullOrEmpty(text)) return string.Empty;
            
            // Distinct means each identical call text is parsed and evaluated once. Each
            // replacement is applied to the text as left by the previous ones.
            return text.FindFunctions().Distinct()
                .Aggregate(text, (current, foundFunction) => current.ReplaceDocumentFunction(foundFunction, ReplaceDcmlFunctionFor(foundFunction)));
        }

        private string ReplaceDcmlFunctionFor(string foundFunction)
        {
            return evaluableDcmlFunctionParser.Parse(foundFunction).Evaluate();
        }
    }
}
