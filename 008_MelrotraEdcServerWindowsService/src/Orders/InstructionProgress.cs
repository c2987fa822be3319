using Melrotra.EdcServer.WindowsService.JavaScript;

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
            : this(InstructionState.Unavailable, false, ProgressionType.NotSet)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="InstructionProgress"/> class.
        /// </summary>
        /// <param name="instructionState">State of the instruction.</param>
        /// <param name="hasReport">If set to <c>true</c> [has report].</param>
        /// <param name="progressionType">Type of the step progression of the instruction.</param>
        public InstructionProgress(InstructionState instructionState, bool hasReport, ProgressionType progressionType)
        {
            // An instance cannot be changed after construction. The shared null instance reports
            // the state as unavailable, says there is no report, and leaves the progression type
            // unset.
            InstructionState = instructionState;
            HasReport = hasReport;
            ProgressionType = progressionType;
        }

        /// <summary>
        /// Gets the state of the instruction.
        /// </summary>
        public InstructionState InstructionState { get; }

        /// <summary>
        /// Gets a value indicating whether this instance has report.
        /// </summary>
        public bool HasReport { get; }

        /// <summary>
        /// Gets the type of the step progression of the instruction.
        /// </summary>
        public ProgressionType ProgressionType { get; }
    }
}
