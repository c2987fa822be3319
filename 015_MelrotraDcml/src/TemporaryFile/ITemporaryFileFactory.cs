using Melrotra.Configuration;
using Melrotra.Dcml.TemporaryFile.Informing;
using Melrotra.Dcml.TemporaryFile.Saving;
using Melrotra.IO.PathResolving.Resolving;

namespace Melrotra.Dcml.TemporaryFile
{
    /// <summary>
    ///     Creates the input to the output download strategy
    /// </summary>
    public interface ITemporaryFileFactory
    {
        /// <summary>
        ///     Creates the temporary file informer.
        /// </summary>
        /// <param name="applicationConfigurationReader">The application configuration reader.</param>
        /// <param name="pathResolver"> The path resolver. </param>
        /// <returns>The temporary file informer.</returns>
        ITemporaryFileInformer CreateInformer(IApplicationConfigurationReader applicationConfigurationReader, IPathResolver pathResolver);

        /// <summary>
        ///     Creates the temporary file saver.
        /// </summary>
        /// <param name="dateTimeProvider">The application date time</param>
        /// <param name="applicationConfigurationReader">The application configuration reader.</param>
        /// <param name="pathResolver"> The path resolver. </param>
        /// <returns>The temporary file saver</returns>
        ITemporaryFileSaver CreateSaver(IDateTimeProvider dateTimeProvider, IApplicationConfigurationReader applicationConfigurationReader, IPathResolver pathResolver);
    }
}
