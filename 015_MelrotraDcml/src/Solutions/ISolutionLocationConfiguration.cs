using Melrotra.IO.PathResolving;

namespace Melrotra.Dcml.Solutions
{
    /// <summary>
    ///     Provides the location of a solution
    /// </summary>
    public interface ISolutionLocationConfiguration
    {
        /// <summary>
        ///     Gets the location of the solution.
        /// </summary>
        /// <returns>The location of the solution.</returns>
        ResolvePathResult GetSolutionLocation();
    }
}
