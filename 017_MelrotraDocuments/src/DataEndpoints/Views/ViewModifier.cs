/*
 * Lets the data endpoint pipeline switch the active document view by writing a string value into
 * the shared view context.
 */
using Melrotra.Documents.Views;

namespace Melrotra.Documents.DataEndpoints.Views
{
    public class ViewModifier : IDataEndpointModifier<EmptyDataEndpointIdentifier>
    {
        private readonly IModifiableActiveViewContext modifiableActiveViewContext;

        public ViewModifier(IModifiableActiveViewContext modifiableActiveViewContext)
        {
            this.modifiableActiveViewContext = modifiableActiveViewContext;
        }

        /// <summary>
        /// The identifier does not affect the result; value is cast to View and assigned as the
        /// current view.
        /// </summary>
        public void Update(EmptyDataEndpointIdentifier identifier, string value)
        {
            modifiableActiveViewContext.Current = (Melrotra.Documents.Views.View)value;
        }
    }
}
