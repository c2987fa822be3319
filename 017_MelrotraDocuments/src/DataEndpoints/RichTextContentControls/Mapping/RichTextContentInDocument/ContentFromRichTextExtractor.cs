/*
 * Loads a content file as an Aspose document and returns a new document that holds a copy of the
 * contents of the first rich text content control found.
 */
using System.Linq;
using Aspose.Words;
using Aspose.Words.Markup;
using Melrotra.IO;


namespace Melrotra.Documents.DataEndpoints.RichTextContentControls.Mapping.RichTextContentInDocument
{
  public class ContentFromRichTextExtractor
  {
    private readonly AsposeDocumentLoader asposeDocumentLoader;

    public ContentFromRichTextExtractor(AsposeDocumentLoader asposeDocumentLoader)
    {
      this.asposeDocumentLoader = asposeDocumentLoader;
    }

    public virtual Document Extract(File content)
    {
      return ExtractContentContainingContentOfFirstRichTextContentControl(asposeDocumentLoader.LoadFrom(content));
    }

    private static Document ExtractContentContainingContentOfFirstRichTextContentControl(Document source)
    {
      var firstRichTextContentControl = GetFirstRichTextContentControlOrNull(source);
      // If the file has no rich text content control, a new, default document is returned and no
      // exception is thrown.
      if (firstRichTextContentControl == null)
      {
        return new Document();
      }

      return CreateDocumentContainingContentsFromRichTextContentControl(firstRichTextContentControl);
    }

    private static Document CreateDocumentContainingContentsFromRichTextContentControl(StructuredDocumentTag richTextContentControl)
    {
      var extractedDocument = new Document();
      // A new Document starts with default body content. That content is cleared so that only the
      // control's children end up in the result.
      extractedDocument.FirstSection.Body.RemoveAllChildren();
      CompositeNode target = extractedDocument.FirstSection.Body;
      // The children of an inline control are inline nodes such as runs, and they must sit inside
      // a paragraph. A block-level control's children go directly into the body.
      if (richTextContentControl.Level == MarkupLevel.Inline)
      {
        var paragraph = new Paragraph(extractedDocument);
        extractedDocument.FirstSection.Body.AppendChild(paragraph);
        target = paragraph;
      }
      foreach (Node childNode in richTextContentControl.ChildNodes)
      {
        // Nodes of the source document must be imported before they can be appended to a different
        // document.
        var childNodeClone = extractedDocument.ImportNode(childNode, true);
        target.AppendChild(childNodeClone);
      }

      return extractedDocument;
    }

    private static StructuredDocumentTag GetFirstRichTextContentControlOrNull(Document document)
    {
      // Nested tags are included because the search is deep. Controls of any other SdtType are
      // skipped.
      return document.GetChildNodes(NodeType.StructuredDocumentTag, true)
                     .Cast<StructuredDocumentTag>()
                     .FirstOrDefault(contentControl => contentControl.SdtType == SdtType.RichText);
    }
  }
}
