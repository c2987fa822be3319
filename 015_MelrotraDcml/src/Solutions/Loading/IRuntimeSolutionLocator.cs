using Melrotra.IO;
using Melrotra.RuntimeSolutionLoading;
using Melrotra.UserProperties;

namespace Melrotra.Dcml.Solutions.Loading
{
    /// <summary>
    /// Locates a solution.
    /// </summary>
    public interface IRuntimeSolutionLocator
    {
        /// <summary>
        /// Locates the solution.
        /// </summary>
        /// <param name="isForcedToUsePrimaryPath">if set to <c>true</c> [is forced to use primary path].</param>
        /// <returns>The <see cref="Melrotra.RuntimeSolutionLoading.FindRuntimeSolutionResult" /> form the locate operation.</returns>
        FindRuntimeSolutionResult Locate(bool isForcedToUsePrimaryPath);

        /// <summary>
        /// Loads the user properties.
        /// </summary>
        /// <returns>The result of the loading the user properties.</returns>
        LoadResult<IUserProperties> LoadUserProperties();
    }
}
