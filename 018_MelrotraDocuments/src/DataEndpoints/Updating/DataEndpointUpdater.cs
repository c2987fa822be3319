/*
 * Runs every injected data endpoint updating step against one statement, in the order the steps
 * were supplied.
 */
namespace Melrotra.Documents.DataEndpoints.Updating
{
    using System.Collections.Generic;
    using System.Linq;
    using Melrotra.Documents.Instruction;

    public class DataEndpointUpdater : IDataEndpointUpdater
    {
        private readonly IList<IDataEndpointsUpdatingStep> dataEndpointUpdatingSteps;

        public DataEndpointUpdater(IEnumerable<IDataEndpointsUpdatingStep> dataEndpointUpdatingSteps)
        {
            // Copied once into a list so the injected sequence isn't enumerated again on each
            // Update.
            this.dataEndpointUpdatingSteps = dataEndpointUpdatingSteps.ToList();
        }

        public void Update(IStatement statement)
        {
            foreach (var dataEndpointUpdatingStep in this.dataEndpointUpdatingSteps)
            {
                dataEndpointUpdatingStep.Update(statement);
            }
        }
    }
}
