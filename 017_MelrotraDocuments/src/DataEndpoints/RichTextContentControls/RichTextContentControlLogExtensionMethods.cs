/*
 * Logging helpers for rich text content controls: one for a content document that cannot be found
 * and one for a control tag with no match.
 */
using Melrotra.Logging;


namespace Melrotra.Documents.DataEndpoints.RichTextContentControls
{
  public static class RichTextContentControlLogExtensionMethods
  {
    public static void LogContentDocumentNotFound(this ILogger logger, string contentFilePath)
    {
      // A missing content document is logged at debug level, while a missing tag is logged as a
      // warning.
      logger.Debug("Cannot find content document for rich text content control with file path `{0}`.", contentFilePath);
    }

    public static void LogRichTextContentControlWithTagNotFound(this ILogger logger, string tag)
    {
      logger.Warn(FormatRichTextContentControlWithTagNotFound(tag));
    }

    public static string FormatRichTextContentControlWithTagNotFound(string tag)
    {
      return "Cannot find rich text content control with tag `" + tag + "`.";
    }
  }
}
