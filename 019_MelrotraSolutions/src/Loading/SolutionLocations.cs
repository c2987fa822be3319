/*
 * String codes for the location argument passed through to parsers.
 */
namespace Melrotra.Solutions.Loading
{
    public static class SolutionLocations
    {
        public const string Repository = "0";
        public const string Primary = "1";
        public const string Alternative = "2";
    }
}
