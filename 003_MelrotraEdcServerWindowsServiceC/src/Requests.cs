using System.Runtime.Serialization;
using System.ServiceModel.Web;

namespace Melrotra.EdcServer.WindowsService.Contract
{
    /// <summary>
    /// Provides the information in a request for a file download of a template .xlsm file.
    /// </summary>
    [DataContract]
    public class DownloadTemplateRequest
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DownloadTemplateRequest"/> class.
        /// </summary>
        public DownloadTemplateRequest()
        {
            // These defaults apply only to instances built in code. The DataContract serializer
            // does not run constructors, so a received request that omits a member leaves it null,
            // not empty.
            TemplateFileName = string.Empty;
            // Solution and project ids go together on every template request here, to scope the
            // lookup.
            SolutionId = string.Empty;
            ProjectId = string.Empty;
        }

        /// <summary>
        /// Gets or sets the template file name.
        /// </summary>
        [DataMember]
        public string TemplateFileName { get; set; }
        
        /// <summary>
        /// Gets or sets the solution id.
        /// </summary>
        [DataMember]
        public string SolutionId { get; set; }

        /// <summary>
        /// Gets or sets the project id.
        /// </summary>
        [DataMember]
        public string ProjectId { get; set; }
    }

    /// <summary>
    /// Provides the information in a request to clear the template list cache.
    /// </summary>
    [DataContract]
    public class ClearTemplateListCacheRequest
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ClearTemplateListCacheRequest"/> class.
        /// </summary>
        public ClearTemplateListCacheRequest()
        {
            // As with the other requests, a deserialized instance skips this constructor, so an
            // omitted id arrives as null.
            SolutionId = string.Empty;
            ProjectId = string.Empty;
        }

        /// <summary>
        /// Gets or sets the id of the solution the cache should be cleared for.
        /// </summary>
        [DataMember]
        public string SolutionId { get; set; }
        
        /// <summary>
        /// Gets or sets the id of the project the cache should be cleared for.
        /// </summary>
        [DataMember]
        public string ProjectId { get; set; }
    }

    /// <summary>
    /// Provides the information in a request for a list of templates .xlsm files.
    /// </summary>
    [DataContract]
    public class GetTemplatesListRequest
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="GetTemplatesListRequest"/> class.
        /// </summary>
        public GetTemplatesListRequest()
        {
            // The language code defaults to empty only when the client builds the request itself.
            // Over the wire, a missing value stays null.
            LanguageCode = string.Empty;
            SolutionId = string.Empty;
            ProjectId = string.Empty;
        }

        /// <summary>
        /// Gets or sets the IANA language code.
        /// </summary>
        [DataMember]
        public string LanguageCode { get; set; }
        
        /// <summary>
        /// Gets or sets the solution id.
        /// </summary>
        [DataMember]
        public string SolutionId { get; set; }

        /// <summary>
        /// Gets or sets the project id.
        /// </summary>
        [DataMember]
        public string ProjectId { get; set; }
    }

    /// <summary>
    /// Provides the information in a request for a list of master properties.
    /// </summary>
    [DataContract]
    public class GetMasterPropertiesListRequest
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="GetMasterPropertiesListRequest"/> class.
        /// </summary>
        public GetMasterPropertiesListRequest()
        {
            // ResponseFormat is not set here, so it keeps the enum default, WebMessageFormat.Xml,
            // unless the caller assigns Json.
            Id = string.Empty;
            LanguageCode = string.Empty;
            // FieldValues is carried as one string, and its format is left to the server.
            FieldValues = string.Empty;
            SolutionId = string.Empty;
            ProjectId = string.Empty;
        }

        /// <summary>
        /// Gets or sets the id.
        /// </summary>
        [DataMember]
        public string Id { get; set; }
        
        /// <summary>
        /// Gets or sets the IANA language code.
        /// </summary>
        [DataMember]
        public string LanguageCode { get; set; }
        
        /// <summary>
        /// Gets or sets the field values.
        /// </summary>
        [DataMember]
        public string FieldValues { get; set; }
        
        /// <summary>
        /// Gets or sets the solution id.
        /// </summary>
        [DataMember]
        public string SolutionId { get; set; }

        /// <summary>
        /// Gets or sets the project id.
        /// </summary>
        [DataMember]
        public string ProjectId { get; set; }
        
        /// <summary>
        /// Gets or sets the response format.
        /// </summary>
        [DataMember]
        public WebMessageFormat ResponseFormat { get; set; }
    }
}
