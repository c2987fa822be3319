// Stand-in for Aspose.Words (paid licence): only the members this project calls, working on .docx through DocumentFormat.OpenXml.
namespace Aspose.Words.Drawing
{
    using System;
    using System.IO;
    using Aspose.Words.Internal;
    using DocumentFormat.OpenXml;
    using DocumentFormat.OpenXml.Packaging;

    /// <summary>The picture of a shape: the image part its blip (or VML imagedata) points to.</summary>
    public class ImageData
    {
        private readonly Shape shape;

        internal ImageData(Shape shape)
        {
            this.shape = shape;
        }

        /// <summary>Sets the picture: the bytes go into a new image part the shape then points to.</summary>
        public byte[] ImageBytes
        {
            // In this stub ImageBytes can only be set, while in Aspose.Words ImageBytes can also
            // be read back.
            set
            {
                var info = ImageInfo.Read(value);
                var attribute = ReferenceAttribute(out var owner);
                if (owner == null)
                {
                    throw new InvalidOperationException("The shape has no picture to replace.");
                }

                var main = Document.MainPart;
                var part = main.AddImagePart(info.PartType);
                using (var stream = new MemoryStream(value))
                {
                    part.FeedData(stream);
                }

                owner.SetAttribute(new OpenXmlAttribute(attribute.Prefix, attribute.LocalName, attribute.NamespaceUri, main.GetIdOfPart(part)));
            }
        }

        public ImageSize ImageSize
        {
            get
            {
                var attribute = ReferenceAttribute(out var owner);
                if (owner == null)
                {
                    throw new InvalidOperationException("The shape has no picture.");
                }

                var part = Document.MainPart.GetPartById(attribute.Value);
                using (var stream = part.GetStream(FileMode.Open, FileAccess.Read))
                using (var buffer = new MemoryStream())
                {
                    stream.CopyTo(buffer);
                    var info = ImageInfo.Read(buffer.ToArray());
                    return new ImageSize(info.WidthPixels, info.HeightPixels, info.HorizontalResolution, info.VerticalResolution);
                }
            }
        }

        private Document Document => (Document)shape.Document;

        private OpenXmlAttribute ReferenceAttribute(out OpenXmlElement owner)
        {
            foreach (var candidate in shape.element.Descendants())
            {
                if (candidate.LocalName == "blip" || candidate.LocalName == "imagedata")
                {
                    foreach (var attribute in candidate.GetAttributes())
                    {
                        if (attribute.NamespaceUri == Xml.RelationshipNamespace && (attribute.LocalName == "embed" || attribute.LocalName == "id"))
                        {
                            owner = candidate;
                            return attribute;
                        }
                    }
                }
            }

            owner = null;
            return default;
        }
    }

    public class ImageSize
    {
        internal ImageSize(int widthPixels, int heightPixels, double horizontalResolution, double verticalResolution)
        {
            WidthPixels = widthPixels;
            HeightPixels = heightPixels;
            HorizontalResolution = horizontalResolution;
            VerticalResolution = verticalResolution;
        }

        public int WidthPixels { get; }

        public int HeightPixels { get; }

        public double HorizontalResolution { get; }

        public double VerticalResolution { get; }
    }
}
