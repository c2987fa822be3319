/*
 * Holds the currently active view; Current stays null until something sets it.
 */
namespace Melrotra.Documents.Views
{
    public class ActiveViewContext : IActiveViewContext, IModifiableActiveViewContext
    {
        public View Current { get; set; }
    }
}
