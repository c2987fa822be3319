/*
 * Supplies the debug message logged when a solution file holds no OawRibbon data item.
 */
using JetBrains.Annotations;
using Melrotra.Logging;
namespace Melrotra.Solutions.SolutionParts.DataItems.WordRibbons
{
    [LoggerExtensions]
    public static class WordRibbonsLogExtensionMethods
    {
        public static void LogNoWordRibbonDefinitionsFound(this ILogger logger)
        {
            logger.Debug("No Word ribbon definitions found in solution file.");
        }
    }
}
