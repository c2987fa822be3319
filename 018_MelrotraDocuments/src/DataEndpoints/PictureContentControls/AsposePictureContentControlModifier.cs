/*
 * Fills picture content controls from media stored in the document. Update finds every picture
 * control for the identifier's name. For each one it asks the value callback for a media name,
 * using the section format of the section holding that control. Each evaluated result is loaded
 * through AsposeMediaReader and set as the picture, or the picture is cleared when the media is
 * absent.
 */
namespace Melrotra.Documents.DataEndpoints.PictureContentControls
{
    using System;
    using Aspose.Words;
    using Aspose.Words.Markup;
    using Melrotra.Documents.DataEndpoints.Media;
    using Melrotra.Documents.DataEndpoints.Mappings;
    using Melrotra.Documents.SectionFormats;
    using Melrotra.Logging;

    public class AsposePictureContentControlModifier : IValueCallbackDataEndpointModifier<NameDataEndpointIdentifier>
    {
        private readonly RuntimeContainerDependency<Document> document;
        private readonly AsposeMediaReader mediaReader;
        private readonly AsposeSectionFormatReader asposeSectionFormatReader;
        private readonly ILogger logger;

        public AsposePictureContentControlModifier(RuntimeContainerDependency<Document> document, AsposeMediaReader mediaReader, AsposeSectionFormatReader asposeSectionFormatReader, ILogger logger)
        {
            this.document = document;
            this.mediaReader = mediaReader;
            this.asposeSectionFormatReader = asposeSectionFormatReader;
            this.logger = logger;
        }

        public void Update(NameDataEndpointIdentifier identifier, Func<SectionFormat, EvaluationResult> valueCallback)
        {
            var pictureContentControls = document.Value.FindPictureContentControls(identifier.Name);
            // When no control matches, the update is logged and ends without calling the callback.
            if (pictureContentControls.Count == 0)
            {
                this.logger.LogPictureContentControlWithTagNotFound(identifier.Name);
                return;
            }

            foreach (StructuredDocumentTag pictureContentControl in pictureContentControls)
            {
                var sectionFormat = this.GetSectionFormat(pictureContentControl);

                // The callback runs once per control, so a name used in two sections with
                // different page setups can resolve to two different media.
                EvaluationResult evaluated = valueCallback(sectionFormat);

                // A result that is not evaluated leaves the control's current image untouched.
                if (evaluated.Evaluated)
                {
                    this.UpdatePictureContentControl(evaluated.Value, pictureContentControl);
                }
            }
        }

        private void UpdatePictureContentControl(string mediaName, StructuredDocumentTag pictureContentControl)
        {
            var media = this.mediaReader.Read((Document)this.document, mediaName);
            if (!media.Found)
            {
                // The image is cleared rather than left as it was, so an earlier picture is not
                // kept when the media entry is missing.
                pictureContentControl.SetEmptyImage();
                this.logger.LogMediaNotFound(mediaName);
            }
            else
            {
                pictureContentControl.SetImageContent(media.Contents, 1f, 1f);
            }
        }

        private SectionFormat GetSectionFormat(StructuredDocumentTag pictureContentControl)
        {
            // The section format comes from the PageSetup of the nearest enclosing Section node.
            var section = (Section)pictureContentControl.GetAncestor(NodeType.Section);
            return this.asposeSectionFormatReader.Read(section.PageSetup);
        }
    }
}
