/*
 * Gives read-only access to the Current view.
 */
namespace Melrotra.Documents.Views
{
	public interface IActiveViewContext
	{
        View Current { get; }
	}
}
