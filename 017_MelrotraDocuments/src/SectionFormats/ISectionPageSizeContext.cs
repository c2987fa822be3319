/*
 * Gives read-only access to the section page size held by the context.
 */
using Melrotra.Documents.SectionFormats.PageSizes;

namespace Melrotra.Documents.SectionFormats
{
	public interface ISectionPageSizeContext
	{
        SectionPageSize PageSize { get; }
	}
}
