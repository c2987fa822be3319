/*
 * Reports the outcome of loading one master property database for an instruction, holding a state
 * text and the database item's name. The constructor is private, so the state is only Ok, from
 * CreateOk, or Warning, from CreateWarning.
 */
using Melrotra.Documents.Reporting;
using Melrotra.Dcml.Reporting;

namespace Melrotra.Dcml.MasterProperties.Loading
{
    public class SolutionMasterPropertiesLoadedProcessingEvent : IInstructionProcessingEvent
    {
        private SolutionMasterPropertiesLoadedProcessingEvent(string state, string masterPropertyName)
        {
            this.State = state;
            MasterProperty = masterPropertyName;
        }

        public string State {get; private set;}

        /// <summary>
        /// Holds the name passed in by the caller, which in the loader is the database item's name.
        /// </summary>
        public string MasterProperty { get; private set; }

        public static SolutionMasterPropertiesLoadedProcessingEvent CreateOk(string masterPropertyName)
        {
            return new SolutionMasterPropertiesLoadedProcessingEvent("Ok", masterPropertyName);
        }

        public static SolutionMasterPropertiesLoadedProcessingEvent CreateWarning(string masterPropertyName)
        {
            return new SolutionMasterPropertiesLoadedProcessingEvent("Warning", masterPropertyName);
        }
    }
}
