/*
 * Preprocesses an OSC instruction. The text is parsed as is, without the function replacement the
 * DCML preprocessor performs, and is passed through the transformer selector. It is then checked
 * for a DCML root with an instruction element and returned as its statement elements. The result
 * never carries a report request, and invalid input logs the same invalid-DCML warning and yields
 * PreprocessedInstruction.Empty.
 */
using System.Xml.Linq;
using Melrotra.Documents;
using Melrotra.Dcml.InstructionPreprocessing.DcmlPreprocessing;
using Melrotra.Dcml.InstructionTransforming;
using Melrotra.Logging;

namespace Melrotra.Dcml.InstructionPreprocessing.OscPreprocessing
{
    public class OscPreprocessor : IInstructionPreprocessor
    {
        private readonly ILogger logger;
        private readonly InstructionTransformerSelector instructionTransformerSelector;

        public OscPreprocessor(InstructionTransformerSelector instructionTransformerSelector, ILogger logger)
        {
            this.logger = logger;
            this.instructionTransformerSelector = instructionTransformerSelector;
        }

        public PreprocessedInstruction Preprocess(string instruction)
        {
            XElement osc = instruction.ConvertToXElementPreservingLineBreaks();

            InstructionTransformerSelectionResult instructionTransformerSelectionResult = instructionTransformerSelector.Select(osc);
            if (instructionTransformerSelectionResult.Selected)
            {
                osc = instructionTransformerSelectionResult.InstructionTransformer.Transform(osc);
            }

            if (!IsValidDcml(osc))
            {
                logger.LogInvalidDcml();
                return PreprocessedInstruction.Empty;
            }

            return PreprocessedInstruction.CreateWithoutReport(osc.InstructionElement().Elements());
        }

        /// <summary>
        /// Same rule as in DcmlPreprocessor: the local name must be DCML, whatever the namespace,
        /// and an instruction element must be present.
        /// </summary>
        private static bool IsValidDcml(XElement dcml)
        {
            return dcml.Name.LocalName == "DCML" && dcml.InstructionElement() != null;
        }
    }
}
