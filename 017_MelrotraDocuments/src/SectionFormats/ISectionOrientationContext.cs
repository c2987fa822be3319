/*
 * Gives read-only access to the section orientation held by the context.
 */
using Melrotra.Documents.SectionFormats.Orientations;

namespace Melrotra.Documents.SectionFormats
{
	public interface ISectionOrientationContext
	{
        SectionOrientation Orientation { get; }
	}
}
