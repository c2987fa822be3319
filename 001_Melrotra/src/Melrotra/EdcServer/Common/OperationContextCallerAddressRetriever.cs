/*
 * Reads the WCF caller's remote address from the current operation's incoming message properties.
 * It falls back to "<unknown>" when there is no operation context, no endpoint property, or an
 * empty address.
 */
namespace Melrotra.EdcServer.Common
{
    using System.ServiceModel;
    using System.ServiceModel.Channels;

    public class OperationContextCallerAddressRetriever : ICallerAddressRetriever
    {
        public string RetrieveCurrentCaller()
        {
            OperationContext currentOperationContext = OperationContext.Current;
            if( currentOperationContext != null 
                && currentOperationContext.IncomingMessageProperties.ContainsKey( RemoteEndpointMessageProperty.Name ) )
            {
                RemoteEndpointMessageProperty endpointProperty
                    = (RemoteEndpointMessageProperty)currentOperationContext.IncomingMessageProperties[RemoteEndpointMessageProperty.Name];
                // A present but null or empty address falls through to the same "<unknown>" text
                // that the HTTP retriever returns.
                if( endpointProperty != null
                    && !string.IsNullOrEmpty( endpointProperty.Address ) )
                {
                    return endpointProperty.Address;
                }
            }

            return "<unknown>";
        }
    }
}
