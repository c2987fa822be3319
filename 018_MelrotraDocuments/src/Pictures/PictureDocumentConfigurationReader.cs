/*
 * Reads picture settings from a configuration XML element into a DocumentConfiguration. For each
 * picture element it takes the id and the first page-setup-specific child. From that child it
 * reads the source and the horizontal and vertical position, then adds one PictureMetadata per
 * picture to the configuration. Any later page-setup-specific entries are not read.
 */
using System.Globalization;
using System.Linq;
using System.Xml.Linq;
using Melrotra.Documents.Pictures.DocumentConfigurations;

namespace Melrotra.Documents.Pictures
{
    public class PictureDocumentConfigurationReader : IDocumentConfigurationReader
    {
        public void Read(XElement configurationElement, DocumentConfiguration documentConfiguration)
        {
            // Without a pictures element the configuration is left unchanged.
            var picturesElement = configurationElement.PicturesElement();
            if (picturesElement == null)
            {
                return;
            }

            ParseFirstPageSetupSpecificPictureConfiguration(picturesElement, documentConfiguration);
        }

        private static void ParseFirstPageSetupSpecificPictureConfiguration(XElement picturesElement, DocumentConfiguration documentConfiguration)
        {
            var pictureElements = picturesElement.PictureElements();
            foreach (var pictureElement in pictureElements)
            {
                var pictureMetadata = GetPictureMetadataFromFirstPageSetupSpecificElement(pictureElement);

                documentConfiguration.AddPictureMetadata(pictureMetadata);
            }
        }

        private static PictureMetadata GetPictureMetadataFromFirstPageSetupSpecificElement(XElement pictureElement)
        {
            var id = pictureElement.PictureIdAttribute();
            // First() throws InvalidOperationException when a picture has no page-setup-specific
            // entries, so each picture needs at least one.
            var firstPageSetupSpecificElement = pictureElement.PageSetupSpecificsElement().PageSetupSpecificElements().First();
            var source = GetDefaultPictureSource(firstPageSetupSpecificElement);
            var horizontalPosition = GetDefaultHorizontalPosition(firstPageSetupSpecificElement);
            var verticalPosition = GetDefaultVerticalPosition(firstPageSetupSpecificElement);

            return new PictureMetadata(id, source, horizontalPosition, verticalPosition);
        }

        private static VerticalPosition GetDefaultVerticalPosition(XElement pageSetupSpecificsElement)
        {
            var verticalAlignment = pageSetupSpecificsElement.VerticalPositionElement().VerticalAlignmentAttribute();
            var verticalRelativeTo = pageSetupSpecificsElement.VerticalPositionElement().VerticalRelativeAttribute();
            var unitOfVerticalOffset = pageSetupSpecificsElement.VerticalPositionElement().UnitOfVerticalOffsetAttribute();
            // The element text is the offset, parsed with the invariant culture so a dot is the
            // decimal separator on every machine. For example, "12.5" gives 12.5, and text that is
            // not a number throws FormatException.
            var verticalOffset = double.Parse(pageSetupSpecificsElement.VerticalPositionElement().Value, CultureInfo.InvariantCulture);
            
            // Alignment, relative-to and unit are kept as the raw attribute strings; the
            // constructor takes relative-to before alignment, the reverse of the read order above.
            return new VerticalPosition(verticalRelativeTo, verticalAlignment, unitOfVerticalOffset, verticalOffset);
        }

        private static HorizontalPosition GetDefaultHorizontalPosition(XElement pageSetupSpecificsElement)
        {
            var horizontalAlignment = pageSetupSpecificsElement.HorizontalPositionElement().HorizontalAlignmentAttribute();
            var horizontalRelativeTo = pageSetupSpecificsElement.HorizontalPositionElement().HorizontalRelativeAttribute();
            var unitOfHorizontalOffset = pageSetupSpecificsElement.HorizontalPositionElement().UnitOfHorizontalOffsetAttribute();
            // Parsed the same way as the vertical offset: invariant culture, and FormatException
            // on non-numeric text.
            var horizontalOffset = double.Parse(pageSetupSpecificsElement.HorizontalPositionElement().Value, CultureInfo.InvariantCulture);
            
            return new HorizontalPosition(horizontalRelativeTo, horizontalAlignment, unitOfHorizontalOffset, horizontalOffset);
        }

        private static string GetDefaultPictureSource(XElement pageSetupSpecificsElement)
        {
            // Returns the raw source string; text functions in it are replaced only later, when
            // the picture is loaded.
            return pageSetupSpecificsElement.SourceElement().SourceValueAttribute();
        }
    }
}
