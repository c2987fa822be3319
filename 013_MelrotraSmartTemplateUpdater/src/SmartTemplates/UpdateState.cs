namespace Melrotra.SmartTemplateUpdater.SmartTemplates
{
    using System.Windows.Controls;

    using Commands;
    using Caliburn.Micro;

    #region Enumerations

    /// <summary>
    /// The enumeration for the update state of the smart template.
    /// </summary>
    public enum UpdateState
    {
        /// <summary>
        /// Smart template is not updated.
        /// </summary>
        None, 

        /// <summary>
        /// Smart template is being processed.
        /// </summary>
        Processing, 

        /// <summary>
        /// Smart template is updated.
        /// </summary>
        Finished, 

        /// <summary>
        /// An error has occurred updating the smart template.
        /// </summary>
        Error
    }

    #endregion
}
