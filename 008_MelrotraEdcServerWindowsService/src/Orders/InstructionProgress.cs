using System.Collections.Generic;

namespace Melrotra.EdcServer.WindowsService.Orders
{
    /// <summary>
    /// Progress of an instruction.
    /// </summary>
    public class InstructionProgress
    {
        /// <summary>
        /// The null instruction progress object or NULL param pattern.
        /// </summary>
        public static InstructionProgress NullInstructionProgress { get; } = new InstructionProgress();

        /// <summary>
        /// Initializes a new instance of the <see cref="InstructionProgress" /> class.
        /// Returned when an instruction is not found.
        /// </summary>
        private InstructionProgress()
            : this(InstructionState.Unavailable, new List<FileInformation>())
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="InstructionProgress"/> class.
        /// </summary>
        /// <param name="instructionState">State of the instruction.</param>
        /// <param name="fileInformation">The files created for the instruction so far.</param>
        public InstructionProgress(InstructionState instructionState, IList<FileInformation> fileInformation)
        {
            // An instance cannot be changed after construction. The shared null instance reports
            // the state as unavailable and has no files.
            InstructionState = instructionState;
            FileInformation = fileInformation;
        }

        /// <summary>
        /// Gets the state of the instruction.
        /// </summary>
        public InstructionState InstructionState { get; }

        /// <summary>
        /// Gets the files created for the instruction.
        /// </summary>
        public IList<FileInformation> FileInformation { get; }
    }
}
