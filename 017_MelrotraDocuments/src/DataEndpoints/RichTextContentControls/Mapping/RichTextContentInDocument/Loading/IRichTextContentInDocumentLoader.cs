/*
 * Loads the content file at a shortcut path into an Aspose.Words document wrapped in a load
 * result.
 */
using Appccelerate.IO;
using Aspose.Words;
using Melrotra.IO;

namespace Melrotra.Documents.DataEndpoints.RichTextContentControls.Mapping.RichTextContentInDocument.Loading
{
    public interface IRichTextContentInDocumentLoader
    {
        LoadResult<Document> Load(ShortcutPath contentFilePath);
    }
}
