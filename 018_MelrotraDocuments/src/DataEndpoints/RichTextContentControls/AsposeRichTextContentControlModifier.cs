/*
 * Writes into the rich text content controls of the runtime document. Each control matching the
 * identifier's name is offered the page format of its section, and when the callback yields a
 * value, that value is used as a path to a document whose first section replaces the control's
 * content. Update drives the loop and GetSectionFormat supplies the callback's input.
 * UpdateRichTextContentControl loads the file and hands it to
 * InsertFirstSectionIntoContentControl, which imports the nodes into the runtime document.
 */
namespace Melrotra.Documents.DataEndpoints.RichTextContentControls
{
    using System;
    using System.Linq;
    using Melrotra.Documents.SectionFormats;
    using Aspose.Words;
    using Aspose.Words.Markup;
    using Melrotra.Documents.DataEndpoints.Mappings;
    using Melrotra.IO;
    using Melrotra.Documents;
    using Appccelerate.IO;
    using Melrotra.Documents.DataEndpoints.RichTextContentControls.Mapping.RichTextContentInDocument.Loading;
    using Melrotra.Logging;

    public class AsposeRichTextContentControlModifier : IValueCallbackDataEndpointModifier<NameDataEndpointIdentifier>
    {
        public AsposeRichTextContentControlModifier(RuntimeContainerDependency<Document> document, AsposeSectionFormatReader asposeSectionFormatReader, IRichTextContentInDocumentLoader richTextContentInDocumentLoader, ILogger logger)
        {
            this.document = document;
            this.asposeSectionFormatReader = asposeSectionFormatReader;
            this.richTextContentInDocumentLoader = richTextContentInDocumentLoader;
            this.logger = logger;
        }

        private readonly RuntimeContainerDependency<Document> document;
        private readonly AsposeSectionFormatReader asposeSectionFormatReader;
        private readonly IRichTextContentInDocumentLoader richTextContentInDocumentLoader;
        private readonly ILogger logger;

        public void Update(NameDataEndpointIdentifier identifier, Func<SectionFormat, EvaluationResult> valueCallback)
        {
            var richTextContentControls = this.document.Value.FindRichTextContentControls(identifier.Name);
            
            // With no matching control only a log entry is written, and the callback is never
            // called.
            if (richTextContentControls.Count == 0)
            {
                logger.LogRichTextContentControlWithTagNotFound(identifier.Name);
                return;
            }

            foreach (StructuredDocumentTag richTextContentControl in richTextContentControls)
            {
                // The callback runs once per control, so controls in differently formatted
                // sections can get different values; when Evaluated is true, Value must be a
                // ShortcutPath or the cast fails.
                EvaluationResult evaluationResult = valueCallback(this.GetSectionFormat(richTextContentControl));
                if (evaluationResult.Evaluated)
                {
                    this.UpdateRichTextContentControl((ShortcutPath)evaluationResult.Value, richTextContentControl);
                }
            }
        }

        private void UpdateRichTextContentControl(ShortcutPath filePath, StructuredDocumentTag richTextContentControl)
        {
            // Old content is removed before loading, so a failed load still leaves the control
            // emptied rather than showing its previous content.
            richTextContentControl.RemoveAllChildren();
            var contentDocument = this.richTextContentInDocumentLoader.Load(filePath);
            if (!contentDocument.Loaded)
            {
                richTextContentControl.AddParagraphWithEmptyRun();
                logger.LogContentDocumentNotFound((string)filePath);
                return;
            }

            InsertFirstSectionIntoContentControl(richTextContentControl, contentDocument.Value);
        }

        private void InsertFirstSectionIntoContentControl(StructuredDocumentTag richTextContentControl, Document contentDocument)
        {
            // Only the first section's body is copied, and any further sections are ignored; First
            // throws if the loaded document has no sections.
            var bodyNodes = contentDocument.Sections.Cast<Section>().First().Body.OfType<Node>();
            foreach (var bodyNode in bodyNodes)
            {
                // ImportNode deep-copies the node into the target document, because nodes
                // belonging to the loaded document can't be added to it directly.
                var importedBodyNode = this.document.Value.ImportNode(bodyNode, true);
                richTextContentControl.ChildNodes.Add(importedBodyNode);
            }
        }

        private SectionFormat GetSectionFormat(StructuredDocumentTag richTextContentControl)
        {
            // The control must lie inside a Section, or the cast yields null and reading PageSetup
            // fails.
            Section section = (Section)richTextContentControl.GetAncestor(NodeType.Section);
            return this.asposeSectionFormatReader.Read(section.PageSetup);
        }
    }
}
