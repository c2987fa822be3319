/*
 * Logging helpers for a content file that cannot be loaded. Each Format method builds the message
 * text that its matching Log method writes as a warning.
 */
using Melrotra.Logging;
using Appccelerate.IO;


namespace Melrotra.Documents.DataEndpoints.RichTextContentControls.Mapping.RichTextContentInDocument.Loading
{
  public static class RichTextContentInDocumentLoaderLogExtensionMethods
  {
    public static void LogContentFilePathCannotBeResolved(this ILogger logger, ShortcutPath contentPath)
    {
      logger.Warn(FormatContentDocumentPathCannotBeResolvedMessage(contentPath));
    }

    /// <summary>
    /// The Format methods are public, so the same message text can be produced without logging it.
    /// </summary>
    public static string FormatContentDocumentPathCannotBeResolvedMessage(ShortcutPath contentPath)
    {
      return $"Content file path `{contentPath}` cannot be resolved.";
    }

    public static void LogContentFileDoesNotExist(this ILogger logger, AbsoluteFilePath contentFilePath)
    {
      logger.Warn(FormatContentFileDoesNotExistMessage(contentFilePath));
    }

    public static string FormatContentFileDoesNotExistMessage(AbsoluteFilePath contentFilePath)
    {
      return $"Content document with file path `{contentFilePath}` does not exist.";
    }
  }
}
