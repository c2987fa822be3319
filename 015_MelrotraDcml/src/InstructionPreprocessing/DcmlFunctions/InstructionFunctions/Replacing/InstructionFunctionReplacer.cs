/*
 * Replaces each function call found in a text with its evaluated string, with the same steps as
 * DataFunctionReplacer but behind the instruction replacer interface. Null or empty text becomes
 * an empty string.
 */
using System.Linq;
using Melrotra.Functions;
using Melrotra.Functions.DcmlFunctions;

namespace Melrotra.Dcml.InstructionPreprocessing.DcmlFunctions.InstructionFunctions.Replacing
{
    public class InstructionFunctionReplacer : IInstructionFunctionReplacer
    {
        private readonly EvaluableDcmlFunctionParser evaluableDcmlFunctionParser;
        
        public InstructionFunctionReplacer(EvaluableDcmlFunctionParser evaluableDcmlFunctionParser)
        {
            this.evaluableDcmlFunctionParser = evaluableDcmlFunctionParser;
        }

        public string ReplaceIn(string text)
        {
            if (string.IsNullOrEmpty(text)) return string.Empty;
            
            // Each distinct call text is evaluated once and replaced in the text left by earlier
            // replacements.
            return text.FindFunctions().Distinct()
                .Aggregate(text, (current, foundFunction) => current.ReplaceDocumentFunction(foundFunction, ReplaceDcmlFunctionFor(foundFunction)));
        }

        private string ReplaceDcmlFunctionFor(string foundFunction)
        {
            return evaluableDcmlFunctionParser.Parse(foundFunction).Evaluate();
        }
    }
}
