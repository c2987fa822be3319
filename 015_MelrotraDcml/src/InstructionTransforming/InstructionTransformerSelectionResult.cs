/*
 * Outcome of choosing an instruction transformer. The InstructionTransformer getter throws
 * InvalidOperationException while Selected is false. The preprocessors therefore test Selected
 * first and skip transforming when nothing was chosen.
 */
using System;

namespace Melrotra.Dcml.InstructionTransforming
{
    public class InstructionTransformerSelectionResult
    {
        private readonly IInstructionTransformer instructionTransformer;

        private InstructionTransformerSelectionResult(IInstructionTransformer instructionTransformer, bool selected)
        {
            this.instructionTransformer = instructionTransformer;
            Selected = selected;
        }

        public virtual bool Selected { get; private set; }

        public virtual IInstructionTransformer InstructionTransformer
        {
            get
            {
                if (Selected == false)
                {
                    throw new InvalidOperationException("Transformer is not available when it is not selected");
                }

                return instructionTransformer;
            }
        }

        public static InstructionTransformerSelectionResult CreateSelected(IInstructionTransformer instructionTransformer)
        {
            return new InstructionTransformerSelectionResult(instructionTransformer, true);
        }

        /// <summary>
        /// Stores null as the transformer; the getter's check keeps that null from reaching
        /// callers.
        /// </summary>
        public static InstructionTransformerSelectionResult CreateNotSelected()
        {
            return new InstructionTransformerSelectionResult(null, false);
        }
    }
}
