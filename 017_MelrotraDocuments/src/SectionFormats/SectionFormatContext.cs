/*
 * Tracks the current section orientation and page size as a stack of section formats. The top
 * entry supplies both values, and an empty stack reports Unknown for each. Pop on an empty stack
 * throws, as Stack<T>.Pop does.
 */
using Melrotra.Documents.SectionFormats.Orientations;
using Melrotra.Documents.SectionFormats.PageSizes;
using System.Collections.Generic;

namespace Melrotra.Documents.SectionFormats
{
	public class SectionFormatContext : ISectionOrientationContext, ISectionPageSizeContext, IModifiableSectionFormatContext
    {
        private readonly Stack<SectionFormat> sectionFormats = new Stack<SectionFormat>();

        public SectionOrientation Orientation
        {
            get
            {
                // Example: after pushing A and then B, Orientation reads B's value, and one Pop
                // restores A's.
                return sectionFormats.Count == 0 ? SectionOrientation.Unknown : sectionFormats.Peek().SectionOrientation;
            }
        }
     
        public SectionPageSize PageSize
        {
            get
            {
                return sectionFormats.Count == 0 ? SectionPageSize.Unknown : sectionFormats.Peek().SectionPageSize;
            }
        }

        public void Push(SectionFormat sectionFormat)
        {
            sectionFormats.Push(sectionFormat);
        }

        public void Pop()
        {
            sectionFormats.Pop();
        }
    }
}
