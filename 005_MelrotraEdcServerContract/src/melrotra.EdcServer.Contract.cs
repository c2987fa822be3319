namespace Melrotra.EdcServer.Contract {
    using System.Collections.ObjectModel;
    using System.Runtime.Serialization;
    using System.Xml.Serialization;

    /// <summary>
    /// The download template request.
    /// </summary>
    [DataContract(Name = "templateDownload", Namespace = "")]
    public class PublicDownloadTemplateRequest {
        /// <summary>
        /// Initializes a new instance of the <see cref="PublicDownloadTemplateRequest"/> class.
        /// </summary>
        public PublicDownloadTemplateRequest() {
            // This default is not applied on deserialization, since the data contract serializer
            // skips constructors. A request without templateFileName arrives with a null
            // TemplateFileName, not an empty one.
            TemplateFileName = string.Empty;
        }

        /// <summary>
        /// Gets or sets the name of the template file.
        /// </summary>
        /// <value>The name of the template file.</value>
        [DataMember(Name = "templateFileName")]
        public string TemplateFileName { get; set; }
    }

    /// <summary>
    /// The upload file request.
    /// </summary>
    [XmlRoot("file")]
    [DataContract(Name = "file", Namespace = "")]
    public class PublicUploadFileRequest {	
        /// <summary>
        /// Gets or sets the id.
        /// </summary>
        /// <value>The id.</value>
        [XmlElement("id")]
        [DataMember(Name = "id")]
        public string Id { get; set; }

        /// <summary>
        /// Gets or sets the content.
        /// </summary>
        /// <value>The content.</value>
        [XmlElement("content")]
        [DataMember(Name = "content")]
        public byte[] Content { get; set; }
    }

    /// <summary>
    /// Create Instruction Response.
    /// </summary>
    [DataContract(Name = "instructionsNewResult", Namespace = "")]
    public class PublicCreateInstructionResponse {
        /// <summary>
        /// Initializes a new instance of the <see cref="PublicCreateInstructionResponse"/> class.
        /// </summary>		
        public PublicCreateInstructionResponse() {
            // The empty default holds only for responses built in code. A deserialized response
            // lacking instructionToken has a null InstructionToken.
            InstructionToken = string.Empty;
        }

        /// <summary>
        /// Gets or sets the instruction token.
        /// </summary>
        /// <value>The instruction token.</value>
        [DataMember(Name = "instructionToken")]
        public string InstructionToken { get; set; }
    }

    /// <summary>
    /// Order specification.
    /// </summary>
    [DataContract(Name = "orderSpecification", Namespace = "")]
    public class PublicCreateOrderRequest {
        /// <summary>
        /// Initializes a new instance of the <see cref="PublicCreateOrderRequest"/> class.
        /// </summary>		
        public PublicCreateOrderRequest() {
            // The empty default holds only for requests built in code. A deserialized request
            // without instructionsFormat leaves Format null.
            Format = string.Empty;
        }

        /// <summary>
        /// Gets or sets the format.
        /// </summary>
        /// <value>The format.</value>
        [DataMember(Name = "instructionsFormat")]
        public string Format { get; set; }
    }

    /// <summary>
    /// Order response.
    /// </summary>
    [DataContract(Name = "ordersNewResult", Namespace = "")]
    public class PublicCreateOrderResponse {
        /// <summary>
        /// Initializes a new instance of the <see cref="PublicCreateOrderResponse"/> class.
        /// </summary>		
        public PublicCreateOrderResponse() {
            // The empty default holds only for responses built in code. A deserialized response
            // missing orderToken leaves OrderToken null.
            OrderToken = string.Empty;
        }

        /// <summary>
        /// Gets or sets the order token.
        /// </summary>
        /// <value>The order token.</value>
        [DataMember(Name = "orderToken")]
        public string OrderToken { get; set; }
    }

    /// <summary>
    /// The file download respond.
    /// </summary>
    [DataContract(Name = "file", Namespace = "")]
    public class PublicFileDownloadResponse {
        /// <summary>
        /// Initializes a new instance of the <see cref="PublicFileDownloadResponse"/> class.
        /// </summary>
        public PublicFileDownloadResponse() {
            // The Order values put "name" before "content". Alphabetical ordering would reverse
            // them, and DataContractSerializer reads members in order. Defaults set here apply
            // only to instances built in code, because deserialization skips this constructor.
            Name = string.Empty;
            // An empty array serializes as an empty base64 content element instead of a nil one.
            Content = new byte[0];
        }

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>The name.</value>
        [DataMember(Name = "name", Order = 0)]
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the content.
        /// </summary>
        /// <value>The content.</value>
        [DataMember(Name = "content", Order = 1)]
        public byte[] Content { get; set; }
    }

    /// <summary>
    /// The file token list.
    /// </summary>
    [CollectionDataContract(Name = "fileTokens", ItemName = "fileToken", Namespace = "")]
    public class PublicFileTokenList : Collection<string> {
    }

    /// <summary>
    /// The instruction state response.
    /// </summary>
    [DataContract(Name = "instructionState", Namespace = "")]
    public class PublicInstructionStateResponse {
        /// <summary>
        /// The unknown state.
        /// </summary>
        public const string UnknownState = "unknown";

        /// <summary>
        /// The processing state.
        /// </summary>
        public const string ProcessingState = "processing";

        /// <summary>
        /// The finished state.
        /// </summary>
        public const string FinishedState = "finished";

        /// <summary>
        /// The error state.
        /// </summary>
        public const string ErrorState = "error";

        /// <summary>
        /// Initializes a new instance of the <see cref="PublicInstructionStateResponse"/> class.
        /// </summary>
        public PublicInstructionStateResponse() {
            // State is written before FileTokens because of the Order values. Without them, the
            // data contract serializer would sort the members alphabetically and emit "fileTokens"
            // first. The default "unknown" applies only to instances created in code. The data
            // contract serializer does not run constructors when it deserializes, so a reply
            // missing "state" leaves State null rather than UnknownState.
            State = UnknownState;
            // Starts with an empty list so a new response serializes as an empty fileTokens
            // element and callers can add tokens without a null check. A deserialized instance
            // that lacks the element keeps FileTokens null.
            FileTokens = new PublicFileTokenList();
        }

        /// <summary>
        /// Gets or sets the state.
        /// </summary>
        /// <value>The state.</value>
        [DataMember(Name = "state", Order = 0)]
        public string State { get; set; }

        /// <summary>
        /// Gets or sets the file tokens.
        /// </summary>
        /// <value>The file tokens.</value>
        [DataMember(Name = "fileTokens", Order = 1)]
        public PublicFileTokenList FileTokens { get; set; }
    }
}
