/*
 * A write-only property that lets callers set the Current view.
 */
namespace Melrotra.Documents.Views
{
	public interface IModifiableActiveViewContext
	{
        View Current { set; }
	}
}
