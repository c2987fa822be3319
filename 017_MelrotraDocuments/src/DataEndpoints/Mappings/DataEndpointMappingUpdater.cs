/*
 * Runs every conditional mapping of a document in ascending SequenceNumber order. Each mapping is
 * executed by an updater obtained from the factory. A failure in one mapping is logged as a
 * warning and published as ProcessingErrorOccurred, and the loop then continues with the next
 * mapping.
 */
using System;
using System.Linq;
using Appccelerate.EventBroker;
using Appccelerate.Events;
using Melrotra.Logging;

namespace Melrotra.Documents.DataEndpoints.Mappings
{
    public class DataEndpointMappingUpdater : IDataEndpointMappingUpdater
    {
        private readonly ConditionalDataEndpointMappingUpdaterFactory conditionalDataEndpointMappingUpdaterFactory;
        private readonly ILogger logger;
        [EventPublication("topic://ProcessingErrorOccurred")]
        public event EventHandler<EventArgs<Exception>> ProcessingErrorOccurred = (a, b) => { };

        public DataEndpointMappingUpdater(ConditionalDataEndpointMappingUpdaterFactory conditionalDataEndpointMappingUpdaterFactory, ILogger logger)
        {
            this.conditionalDataEndpointMappingUpdaterFactory = conditionalDataEndpointMappingUpdaterFactory;
            this.logger = logger;
        }

        public void ExecuteMappings(IDataEndpointMappings dataEndpointMappings)
        {
            // OrderBy is stable, so mappings that share a sequence number run in their stored
            // order.
            var conditionalMappings = dataEndpointMappings.ConditionalMappings.OrderBy(x => x.SequenceNumber);

            foreach (var mapping in conditionalMappings)
            {
                // The try is inside the loop, so a failing mapping never prevents later ones. This
                // catch covers factory resolution errors and also a null updater, whose Execute
                // call throws.
                try
                {
                    var mappingUpdater = conditionalDataEndpointMappingUpdaterFactory.Get(mapping);
                    mappingUpdater.Execute();
                }
                catch (Exception exception)
                {
                    logger.LogQueryingUpdaterFactoryException(exception, mapping);
                    ProcessingErrorOccurred(this, new EventArgs<Exception>(exception));
                }
            }
        }
    }
}
