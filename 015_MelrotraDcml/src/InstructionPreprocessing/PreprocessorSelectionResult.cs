/*
 * Outcome of choosing an instruction preprocessor: either a chosen preprocessor or none. Callers
 * must read Selected first, because the InstructionPreprocessor getter throws
 * InvalidOperationException whenever Selected is false. This keeps the null stored for the
 * not-selected case from being used.
 */
using System;

namespace Melrotra.Dcml.InstructionPreprocessing
{
    public class PreprocessorSelectionResult
    {
        private readonly IInstructionPreprocessor instructionPreprocessor;

        private PreprocessorSelectionResult(IInstructionPreprocessor instructionPreprocessor, bool selected)
        {
            this.instructionPreprocessor = instructionPreprocessor;
            Selected = selected;
        }

        public virtual bool Selected { get; private set; }

        public virtual IInstructionPreprocessor InstructionPreprocessor
        {
            get
            {
                if (Selected == false)
                {
                    throw new InvalidOperationException("Instruction preprocessor is not available when it is not selected");
                }

                return instructionPreprocessor;
            }
        }

        public static PreprocessorSelectionResult CreateSelected(IInstructionPreprocessor instructionPreprocessor)
        {
            return new PreprocessorSelectionResult(instructionPreprocessor, true);
        }

        /// <summary>
        /// This is the only way to get Selected false. It stores null, which the getter never hands
        /// out.
        /// </summary>
        public static PreprocessorSelectionResult CreateNotSelected()
        {
            return new PreprocessorSelectionResult(null, false);
        }
    }
}
