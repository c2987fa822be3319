using Aspose.Words.Saving;

namespace Melrotra.Dcml.Delivering.Saving
{
    /// <summary>
    /// Applier to apply additional options to a save option
    /// </summary>
    public interface ISaveOptionsApplier
    {
        /// <summary>
        /// Applies additional options to save options.
        /// </summary>
        /// <param name="saveOptions">The save options.</param>
        /// <param name="fileFormatOptions">The file format options.</param>
        void ApplyAdditionalOptions(SaveOptions saveOptions, string fileFormatOptions);
    }
}
