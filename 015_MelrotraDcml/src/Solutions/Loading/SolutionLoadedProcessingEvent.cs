using Melrotra.Documents.Reporting;
using Melrotra.Dcml.Reporting;

namespace Melrotra.Dcml.Solutions.Loading
{
    /// <summary>
    /// Processing event that indicates whether loading a solution succeeded.
    /// </summary>
    public class SolutionLoadedProcessingEvent : IInstructionProcessingEvent
    {
        /// <summary>
        /// Private so only CreateOk and CreateError can build instances. Since State's setter is
        /// private too, State is always exactly "Ok" or "Error".
        /// </summary>
        private SolutionLoadedProcessingEvent(string state)
        {
            State = state;
        }

        #region Properties

        /// <summary>
        /// The state of the solution loading ("Ok" or "Error").
        /// </summary>
        public string State { get; private set; }

        #endregion // Properties

        #region Create

        /// <summary>
        /// Creates an event with state "Ok".
        /// </summary>
        /// <returns>Event with state "Ok".</returns>
        public static IInstructionProcessingEvent CreateOk()
        {
            // This literal is the only source of the success value, so changing it changes what
            // every report shows.
            return new SolutionLoadedProcessingEvent("Ok");
        }

        /// <summary>
        /// Creates an event with state "Error".
        /// </summary>
        /// <returns>Event with state "Error".</returns>
        public static IInstructionProcessingEvent CreateError()
        {
            return new SolutionLoadedProcessingEvent("Error");
        }

        #endregion // Create
    }
}
