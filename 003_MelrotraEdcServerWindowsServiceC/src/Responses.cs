using Melrotra.EdcServer.WizardService.Contract;
using System.Runtime.Serialization;

namespace Melrotra.EdcServer.WindowsService.Contract
{
    /// <summary>
    /// Provides the information in response to a request for a list of master properties.
    /// </summary>
    [DataContract]
    public class MasterPropertiesListResponse
    {
        /// <summary>
        /// Gets or sets the available master properties.
        /// </summary>
        [DataMember]
        public MasterPropertyList MasterPropertyList { get; set; }
        
        /// <summary>
        /// Gets or sets the available data lists matching the fields of the master properties.
        /// </summary>
        [DataMember]
        public DataList DataList { get; set; }
    }

    /// <summary>
    /// Provides the information in response to a request for a list of templates .xlsm files.
    /// </summary>
    [DataContract]
    public class TemplatesListReponse
    {
        /// <summary>
        /// Gets or sets the templates structure.
        /// </summary>
        [DataMember]
        public Structure Structure { get; set; }
    }
}
