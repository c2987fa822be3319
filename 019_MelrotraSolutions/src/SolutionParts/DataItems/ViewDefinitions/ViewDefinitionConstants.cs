/*
 * File extension and search pattern for view definitions; FileSearchPattern evaluates to "*.orvw".
 */
namespace Melrotra.Solutions.SolutionParts.DataItems.ViewDefinitions
{
    public static class ViewDefinitionConstants
    {
        public const string SolutionItem = "orvw";
        public const string FileExtension = ".orvw";
        public const string FileSearchPattern = "*" + FileExtension;
    }
}
