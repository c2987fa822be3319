/*
 * Chooses a transformer from the root element's local name and attributes. A DCML root without a
 * Version attribute gets the V0-to-V1 transformer, and a Parameters root gets the OSC transformer.
 * Anything else, including DCML with any Version value, gets none.
 */
using System.Xml.Linq;

namespace Melrotra.Dcml.InstructionTransforming
{
    public class InstructionTransformerSelector
    {
        private readonly IInstructionTransformerFactory instructionTransformerFactory;

        public InstructionTransformerSelector(IInstructionTransformerFactory instructionTransformerFactory)
        {
            this.instructionTransformerFactory = instructionTransformerFactory;
        }

        public virtual InstructionTransformerSelectionResult Select(XElement instruction)
        {
            if (InstructionIsDcmlV0(instruction))
            {
                return InstructionTransformerSelectionResult.CreateSelected(instructionTransformerFactory.GetDcmlV0ToV1Transformer());
            }

            if (InstructionIsOsc(instruction))
            {
                return InstructionTransformerSelectionResult.CreateSelected(instructionTransformerFactory.GetOscToDcmlV1Transformer());
            }

            return InstructionTransformerSelectionResult.CreateNotSelected();
        }

        private static bool InstructionIsOsc(XElement parsedInstruction)
        {
            return parsedInstruction.Name.LocalName == "Parameters";
        }

        private static bool InstructionIsDcmlV0(XElement parsedInstruction)
        {
            // Only the presence of the attribute is tested, so Version="" or Version="0" counts as
            // versioned and is left untouched.
            return parsedInstruction.Name.LocalName == "DCML" && parsedInstruction.Attribute("Version") == null;
        }
    }
}
