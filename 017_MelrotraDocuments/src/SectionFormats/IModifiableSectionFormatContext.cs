/*
 * Callers push a SectionFormat onto this context and later pop it off.
 */
using Melrotra.Documents.SectionFormats;

namespace Melrotra.Documents.SectionFormats
{
    public interface IModifiableSectionFormatContext
    {
        void Push(SectionFormat sectionFormat);
        void Pop();
    }
}
