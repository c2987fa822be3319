/*
 * Routes every service operation to either the XML or the JSON consumer, choosing on each call
 * from the configured request format. Each public method gets the consumer, passes its arguments
 * on unchanged and returns whatever that consumer returns. Both consumers are used through
 * IEdcServiceConsumer, so they must accept the same calls.
 */
namespace Melrotra.EdcServer.TestClient.ServiceConsumer
{
    using Melrotra.EdcServer.Contract;
    using Melrotra.EdcServer.TestClient.ServiceClient.Configuration;
    using Melrotra.EdcServer.TestClient.ServiceConsumer.Json;
    using Melrotra.EdcServer.TestClient.ServiceConsumer.Xml;

    public class GenericEdcServerConsumer : IEdcServiceConsumer
    {
        /// <summary>
        /// Public so that other code can use the same format names. Selection below tests only the
        /// XML one.
        /// </summary>
        public const string XmlFormatIdentifier = "xml";
        public const string JsonFormatIdentifier = "json";

        private readonly IConfigurationProvider configurationProvider;
        private readonly XmlEdcServiceConsumer xmlEdcServiceConsumer;
        private readonly JsonEdcServiceConsumer jsonEdcServiceConsumer;
        
        /// <summary>
        /// Both consumers are created up front and kept for the life of this object. Switching
        /// format only changes which of them the next call reaches.
        /// </summary>
        public GenericEdcServerConsumer(
            IConfigurationProvider configurationProvider, XmlEdcServiceConsumer xmlEdcServiceConsumer, JsonEdcServiceConsumer jsonEdcServiceConsumer)
        {
            this.configurationProvider = configurationProvider;
            this.xmlEdcServiceConsumer = xmlEdcServiceConsumer;
            this.jsonEdcServiceConsumer = jsonEdcServiceConsumer;
        }

        public PublicCreateOrderResponse CreateOrder(PublicCreateOrderRequest createOrderRequest)
        {
            // The format is read again on each call, so a changed setting takes effect on the next
            // operation without recreating this object.
            var consumer = this.GetSpecificConsumer();
            return consumer.CreateOrder(createOrderRequest);
        }

        public PublicCreateInstructionResponse CreateInstruction(string orderToken, string instruction)
        {
            var consumer = this.GetSpecificConsumer();
            return consumer.CreateInstruction(orderToken, instruction);
        }

        public PublicInstructionStateResponse GetInstructionState(string orderToken, string instructionToken)
        {
            var consumer = this.GetSpecificConsumer();
            return consumer.GetInstructionState(orderToken, instructionToken);
        }

        public PublicFileDownloadResponse DownloadReport(string orderToken, string instructionToken)
        {
            var consumer = this.GetSpecificConsumer();
            return consumer.DownloadReport(orderToken, instructionToken);
        }

        public PublicFileDownloadResponse DownloadFile(string orderToken, string fileToken)
        {
            var consumer = this.GetSpecificConsumer();
            return consumer.DownloadFile(orderToken, fileToken);
        }

        public PublicFileDownloadResponse DownloadTemplate(PublicDownloadTemplateRequest downloadTemplateRequest)
        {
            var consumer = this.GetSpecificConsumer();
            return consumer.DownloadTemplate(downloadTemplateRequest);
        }

        public string GetTemplates(string languageId)
        {
            var consumer = this.GetSpecificConsumer();
            return consumer.GetTemplates(languageId);
        }

        public string GetMasterProperty(string id, string languageId, string fieldValues)
        {
            var consumer = this.GetSpecificConsumer();
            return consumer.GetMasterProperty(id, languageId, fieldValues);
        }

        /// <summary>
        /// Returns nothing, so the caller sees only whether the chosen consumer throws.
        /// </summary>
        public void UploadFile(string orderToken, string fileId, string filePath)
        {
            var consumer = this.GetSpecificConsumer();
            consumer.UploadFile(orderToken, fileId, filePath);
        }

        public void CleanUp(string orderToken)
        {
            var consumer = this.GetSpecificConsumer();
            consumer.CleanUp(orderToken);
        }

        /// <summary>
        /// Exact, case-sensitive match: "xml" picks the XML consumer. "XML", "json", an empty
        /// string, null or any other value falls through to JSON.
        /// </summary>
        private IEdcServiceConsumer GetSpecificConsumer()
        {
            if (this.configurationProvider.RequestFormat == XmlFormatIdentifier)
            {
                return this.xmlEdcServiceConsumer;
            }

            return this.jsonEdcServiceConsumer;
        }
    }
}
