/*
 * Rank values for ISolutionPartParser.Dependencies. SolutionFileParser runs lower values first,
 * and equal values such as the two 2s keep reflection order.
 */
namespace Melrotra.Solutions.SolutionParts
{
    public static class ParsingDependencies
    {
        public const int None = 0;
        public const int DependsOnShortcuts = 1;
        public const int DependsOnDatabaseDataItems = 2;
        public const int DependsOnXmlDataItems = 2;
        public const int DependsOnSolutionRootDataItem = 3;
    }
}
