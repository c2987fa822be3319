/*
 * Converts a library page setup into a SectionFormat made of orientation and page size. Only A3,
 * A4, A5, Legal and Letter are mapped; any other paper size becomes SectionPageSize.Unknown.
 */
using Aspose.Words;
using Melrotra.Documents.SectionFormats.Orientations;
using Melrotra.Documents.SectionFormats.PageSizes;
using System.Collections.Generic;

namespace Melrotra.Documents.SectionFormats
{
    public class AsposeSectionFormatReader
    {
        /// <summary>
        /// The map is static and only read, so every reader shares it.
        /// </summary>
        private static readonly Dictionary<PaperSize, SectionPageSize> PaperSizeMap = new Dictionary<PaperSize, SectionPageSize>
        {
            { PaperSize.A3, SectionPageSize.A3 },
            { PaperSize.A4, SectionPageSize.A4 },
            { PaperSize.A5, SectionPageSize.A5 },
            { PaperSize.Legal, SectionPageSize.Legal },
            { PaperSize.Letter, SectionPageSize.Letter }
        };

        public virtual SectionFormat Read(PageSetup pageSetup)
        {
            var sectionOrientation = ReadSectionOrientation(pageSetup);
            var sectionPageSize = ReadSectionPageSize(pageSetup);

            return new SectionFormat(sectionOrientation, sectionPageSize);
        }

        private static SectionPageSize ReadSectionPageSize(PageSetup pageSetup)
        {
            // TryGetValue avoids an exception for unmapped paper sizes such as a custom size.
            var sectionPageSizeFound = PaperSizeMap.TryGetValue(pageSetup.PaperSize, out var value);

            return sectionPageSizeFound ? value : SectionPageSize.Unknown;
        }

        private static SectionOrientation ReadSectionOrientation(PageSetup pageSetup)
        {
            // Anything other than Portrait is reported as Landscape.
            return pageSetup.Orientation == Orientation.Portrait ?
                SectionOrientation.Portrait : SectionOrientation.Landscape;
        }
    }
}
