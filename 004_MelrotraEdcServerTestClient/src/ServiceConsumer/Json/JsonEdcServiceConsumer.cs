/*
 * Talks to the service in JSON. Each operation builds a request location from an inherited format
 * string and the given tokens, sends it through the base class's GET or POST with the JSON
 * subaddress, and turns the reply into a contract object with the JSON serializer. Template and
 * master-property lookups are flagged as wizard-service requests and come back as indented JSON
 * text for display, not as objects. Upload and clean-up send data and ignore the reply.
 */
namespace Melrotra.EdcServer.TestClient.ServiceConsumer.Json
{
    using System.Globalization;
    using System.IO;

    using Melrotra.EdcServer.Contract;
    using Melrotra.EdcServer.TestClient.ServiceClient.Configuration;
    using Melrotra.EdcServer.WizardService.Contract;
    using Melrotra.Logging;

    public class JsonEdcServiceConsumer : EdcServiceConsumerBase, IEdcServiceConsumer
    {
        /// <summary>
        /// Passed to the base GetData and PostData on every call from this class.
        /// </summary>
        private const string ServiceJsonSubaddress = "json";

        public JsonEdcServiceConsumer(IConfigurationProvider configurationProvider, ILogger logger)
            : base(configurationProvider, logger)
        {
        }

        public PublicCreateOrderResponse CreateOrder(PublicCreateOrderRequest createOrderRequest)
        {
            // The order is sent as a JSON object body, and the raw reply is parsed straight into
            // the response type. A reply that does not fit the contract makes
            // DataContractJsonSerializer throw.
            var formattedRequest = JsonSerializer.Serialize<PublicCreateOrderRequest>(createOrderRequest);
            return JsonSerializer.Deserialize<PublicCreateOrderResponse>(this.PostData(NewOrderRequestLocation, formattedRequest, ContentType.JsonObject));
        }

        public PublicCreateInstructionResponse CreateInstruction(string orderToken, string instruction)
        {
            // Invariant culture keeps token formatting independent of the user's locale. The order
            // token fills placeholder 0 of the inherited location.
            var formattedRequestLocation = string.Format(CultureInfo.InvariantCulture, NewInstructionRequestLocation, orderToken);
            
            // Unlike orders, the instruction is sent as plain text without changes, so the caller
            // must supply it already in the form the server expects.
            string response = this.PostData(formattedRequestLocation, instruction, ContentType.PlainText);
            return JsonSerializer.Deserialize<PublicCreateInstructionResponse>(response);
        }

        public PublicInstructionStateResponse GetInstructionState(string orderToken, string instructionToken)
        {
            // The order token fills the first placeholder and the instruction token the second.
            // Swapping the arguments produces a different location.
            var formattedRequestLocation = string.Format(CultureInfo.InvariantCulture, InstructionStateRequestLocation, orderToken, instructionToken);

            string response = this.GetData(formattedRequestLocation);
            return JsonSerializer.Deserialize<PublicInstructionStateResponse>(response);
        }

        public PublicFileDownloadResponse DownloadReport(string orderToken, string instructionToken)
        {
            var formattedRequestLocation = string.Format(CultureInfo.InvariantCulture, ReportDownloadRequestLocation, orderToken, instructionToken);

            string response = this.GetData(formattedRequestLocation);
            return JsonSerializer.Deserialize<PublicFileDownloadResponse>(response);
        }

        public PublicFileDownloadResponse DownloadFile(string orderToken, string fileToken)
        {
            var formattedRequestLocation = string.Format(CultureInfo.InvariantCulture, FileDownloadRequestLocation, orderToken, fileToken);

            string response = this.GetData(formattedRequestLocation);
            return JsonSerializer.Deserialize<PublicFileDownloadResponse>(response);
        }

        public PublicFileDownloadResponse DownloadTemplate(PublicDownloadTemplateRequest downloadTemplateRequest)
        {
            string serializedRequest = JsonSerializer.Serialize<PublicDownloadTemplateRequest>(downloadTemplateRequest);

            // True marks this as a wizard-service request. The body is JSON, as it is for orders.
            string response = this.PostData(TemplateDownloadRequestLocation, serializedRequest, ContentType.JsonObject, true);
            return JsonSerializer.Deserialize<PublicFileDownloadResponse>(response);
        }

        public string GetTemplates(string languageId)
        {
            string formattedRequestLocation = this.GetTemplatesRequest(languageId);
            // The location goes through AddTemporaryParamToAvoidCaching before the GET. The reply
            // is deserialized to the contract type and serialized again with Json.NET indentation,
            // so the caller gets readable multi-line JSON text rather than an object.
            formattedRequestLocation = this.AddTemporaryParamToAvoidCaching(formattedRequestLocation);

            var getTemplatesResponse = JsonSerializer.Deserialize<PublicTemplatesListReponse>(this.GetData(formattedRequestLocation, true));

            return JsonSerializer.SerializeObjectPreservingLineBreaks<PublicTemplatesListReponse>(getTemplatesResponse);
        }

        public string GetMasterProperty(string id, string languageId, string fieldValues)
        {
            string formattedRequestLocation = this.GetMasterPropertyRequest(id, languageId, fieldValues);
            // Same sequence as GetTemplates: the id, language and field values shape the location,
            // and the typed reply is turned back into indented text.
            formattedRequestLocation = this.AddTemporaryParamToAvoidCaching(formattedRequestLocation);

            var getMasterPropertyResponse = JsonSerializer.Deserialize<PublicMasterPropertiesListResponse>(this.GetData(formattedRequestLocation, true));

            return JsonSerializer.SerializeObjectPreservingLineBreaks<PublicMasterPropertiesListResponse>(getMasterPropertyResponse);
        }

        public void UploadFile(string orderToken, string fileId, string filePath)
        {
            // ReadAllBytes loads the entire file into memory and throws if the path is missing or
            // unreadable. The whole request, bytes included, is then serialized into a single JSON
            // string.
            var request = new PublicUploadFileRequest { Id = fileId, Content = File.ReadAllBytes(filePath) };
            string serializedFileUploadRequest = JsonSerializer.Serialize<PublicUploadFileRequest>(request);

            var formattedRequestLocation = string.Format(CultureInfo.InvariantCulture, FileUploadRequestLocation, orderToken);

            // Whatever PostData returns is discarded.
            this.PostData(formattedRequestLocation, serializedFileUploadRequest, ContentType.JsonObject);
        }

        public void CleanUp(string orderToken)
        {
            var formattedRequestLocation = string.Format(CultureInfo.InvariantCulture, CleanUpOrderRequestLocation, orderToken);

            // The order token in the location names the target, and the body is empty.
            this.PostData(formattedRequestLocation, string.Empty, ContentType.PlainText);
        }

        /// <summary>
        /// Supplies the JSON subaddress and sets the wizard flag to false by default. Only the
        /// template download, template list and master-property calls pass true.
        /// </summary>
        private string GetData(string requestMethod, bool requestToWizardService = false)
        {
            return this.GetData(requestMethod, ServiceJsonSubaddress, requestToWizardService);
        }
        
        private string PostData(string requestLocation, string request, ContentType contentType, bool requestToWizardService = false)
        {
            return this.PostData(requestLocation, request, contentType, ServiceJsonSubaddress, requestToWizardService);
        }
    }
}
