/*
 * Describes a picture for the content control with the given tag, with its source path and its
 * binary data carried as a string.
 */
namespace Melrotra.Documents.Instruction
{
    public class ContentPicture
    {
        /// <summary>
        /// Leaves HeightScaleRation and WidthScaleRation null.
        /// </summary>
        public ContentPicture(string contentControlTag, string sourcePath, string binaryData)
        {
            ContentControlTag = contentControlTag;
            Source = sourcePath;
            BinaryData = binaryData;
        }

        /// <summary>
        /// The scale ratios are stored as the strings passed in, with no parsing or range check
        /// here.
        /// </summary>
        public ContentPicture(string contentControlTag, string sourcePath, string binaryData, string heightScaleRatio, string widthScaleRatio)
        {
            ContentControlTag = contentControlTag;
            Source = sourcePath;
            BinaryData = binaryData;
            this.HeightScaleRation = heightScaleRatio;
            this.WidthScaleRation = widthScaleRatio;
        }

        public string ContentControlTag { get; private set; }

        public string Source { get; private set; }

        public string BinaryData { get; private set; }

        public string HeightScaleRation { get; private set; }

        public string WidthScaleRation { get; private set; }
    }
}
