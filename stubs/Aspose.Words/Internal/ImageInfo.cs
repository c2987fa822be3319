// Stand-in for Aspose.Words (paid licence): only the members this project calls, working on .docx through DocumentFormat.OpenXml.
namespace Aspose.Words.Internal
{
    using System;
    using DocumentFormat.OpenXml.Packaging;

    /// <summary>Pixel size, resolution and part type of PNG, JPEG, GIF and BMP images, read from their headers.</summary>
    internal sealed class ImageInfo
    {
        private const double DefaultResolution = 96.0;

        public int WidthPixels { get; private set; }

        public int HeightPixels { get; private set; }

        public double HorizontalResolution { get; private set; } = DefaultResolution;

        public double VerticalResolution { get; private set; } = DefaultResolution;

        public PartTypeInfo PartType { get; private set; }

        /// <summary>
        /// Only PNG, JPEG, GIF and BMP headers are recognised in this stub, and other data throws,
        /// whereas Aspose.Words also accepts formats such as EMF, WMF and TIFF.
        /// </summary>
        public static ImageInfo Read(byte[] bytes)
        {
            if (bytes == null || bytes.Length < 24)
            {
                throw new ArgumentException("The data is not an image.");
            }

            if (bytes[0] == 0x89 && bytes[1] == 'P' && bytes[2] == 'N' && bytes[3] == 'G')
            {
                return Png(bytes);
            }

            if (bytes[0] == 0xFF && bytes[1] == 0xD8)
            {
                return Jpeg(bytes);
            }

            if (bytes[0] == 'G' && bytes[1] == 'I' && bytes[2] == 'F')
            {
                return new ImageInfo { PartType = ImagePartType.Gif, WidthPixels = bytes[6] | (bytes[7] << 8), HeightPixels = bytes[8] | (bytes[9] << 8) };
            }

            if (bytes[0] == 'B' && bytes[1] == 'M' && bytes.Length >= 46)
            {
                var info = new ImageInfo
                {
                    PartType = ImagePartType.Bmp,
                    WidthPixels = Math.Abs(BitConverter.ToInt32(bytes, 18)),
                    HeightPixels = Math.Abs(BitConverter.ToInt32(bytes, 22)),
                };
                var xPerMeter = BitConverter.ToInt32(bytes, 38);
                var yPerMeter = BitConverter.ToInt32(bytes, 42);
                if (xPerMeter > 0 && yPerMeter > 0)
                {
                    info.HorizontalResolution = xPerMeter * 0.0254;
                    info.VerticalResolution = yPerMeter * 0.0254;
                }

                return info;
            }

            throw new ArgumentException("The image format is not supported (PNG, JPEG, GIF and BMP are).");
        }

        private static int BigEndian32(byte[] b, int i) => (b[i] << 24) | (b[i + 1] << 16) | (b[i + 2] << 8) | b[i + 3];

        private static int BigEndian16(byte[] b, int i) => (b[i] << 8) | b[i + 1];

        private static ImageInfo Png(byte[] bytes)
        {
            var info = new ImageInfo { PartType = ImagePartType.Png, WidthPixels = BigEndian32(bytes, 16), HeightPixels = BigEndian32(bytes, 20) };
            var position = 8;
            while (position + 8 <= bytes.Length)
            {
                var length = BigEndian32(bytes, position);
                var type = System.Text.Encoding.ASCII.GetString(bytes, position + 4, 4);
                if (type == "pHYs" && position + 17 <= bytes.Length && bytes[position + 16] == 1)
                {
                    info.HorizontalResolution = BigEndian32(bytes, position + 8) * 0.0254;
                    info.VerticalResolution = BigEndian32(bytes, position + 12) * 0.0254;
                }

                if (type == "IDAT" || type == "IEND" || length < 0)
                {
                    break;
                }

                position += 12 + length;
            }

            return info;
        }

        private static ImageInfo Jpeg(byte[] bytes)
        {
            var info = new ImageInfo { PartType = ImagePartType.Jpeg };
            var position = 2;
            while (position + 4 <= bytes.Length)
            {
                if (bytes[position] != 0xFF)
                {
                    position++;
                    continue;
                }

                var marker = bytes[position + 1];
                if (marker == 0xD8 || marker == 0x01 || (marker >= 0xD0 && marker <= 0xD7) || marker == 0xFF)
                {
                    position += marker == 0xFF ? 1 : 2;
                    continue;
                }

                var length = BigEndian16(bytes, position + 2);
                var data = position + 4;
                if (marker == 0xE0 && data + 12 <= bytes.Length && bytes[data] == 'J' && bytes[data + 1] == 'F' && bytes[data + 2] == 'I' && bytes[data + 3] == 'F')
                {
                    var units = bytes[data + 7];
                    var x = BigEndian16(bytes, data + 8);
                    var y = BigEndian16(bytes, data + 10);
                    if (units != 0 && x > 0 && y > 0)
                    {
                        info.HorizontalResolution = units == 2 ? x * 2.54 : x;
                        info.VerticalResolution = units == 2 ? y * 2.54 : y;
                    }
                }
                else if (marker >= 0xC0 && marker <= 0xCF && marker != 0xC4 && marker != 0xC8 && marker != 0xCC && data + 5 <= bytes.Length)
                {
                    info.HeightPixels = BigEndian16(bytes, data + 1);
                    info.WidthPixels = BigEndian16(bytes, data + 3);
                    return info;
                }

                position += 2 + length;
            }

            throw new ArgumentException("The JPEG image has no frame header.");
        }
    }
}
