/*
 * Talks to the service in XML and checks the XML against schemas embedded in the assembly. Request
 * bodies built here are validated before sending, and replies are validated before the data
 * contract serializer reads them. Any reported schema message stops the call with an XmlException.
 * Template and master-property lookups are wizard-service requests whose replies come back as
 * reformatted XML text, without validation or deserialization. Request locations come from
 * inherited format strings filled with the tokens under invariant culture.
 */
namespace Melrotra.EdcServer.TestClient.ServiceConsumer.Xml
{
    using System.Globalization;
    using System.IO;
    using System.Text;
    using System.Xml;
    using System.Xml.Linq;
    using System.Xml.Schema;

    using Appccelerate.IO.Resources;

    using Melrotra.Documents;
    using Melrotra.EdcServer.Contract;
    using Melrotra.EdcServer.TestClient.ServiceClient.Configuration;
    using Melrotra.Logging;

    public class XmlEdcServiceConsumer : EdcServiceConsumerBase, IEdcServiceConsumer
    {
        /// <summary>
        /// Passed to the base GetData and PostData by the two wrappers near the end of this class.
        /// </summary>
        private const string ServiceXmlSubaddress = "xml";

        public XmlEdcServiceConsumer(IConfigurationProvider configurationProvider, ILogger logger)
            : base(configurationProvider, logger)
        {
        }
        
        public PublicCreateOrderResponse CreateOrder(PublicCreateOrderRequest createOrderRequest)
        {
            string serializedOrderRequest = XmlSerializer.Serialize<PublicCreateOrderRequest>(createOrderRequest);
            // Validating first means a request the schema rejects is never sent. The reply is then
            // checked against its own schema before it becomes an object.
            this.ValidateAgainstSchema(serializedOrderRequest, "OrdersNewRequest.xsd");

            string orderResponseXml = this.PostData(NewOrderRequestLocation, serializedOrderRequest, ContentType.XmlObject);
            this.ValidateAgainstSchema(orderResponseXml, "OrdersNewResponse.xsd");

            return XmlSerializer.Deserialize<PublicCreateOrderResponse>(orderResponseXml);
        }

        public PublicCreateInstructionResponse CreateInstruction(string orderToken, string instruction)
        {
            var formattedRequestLocation = string.Format(CultureInfo.InvariantCulture, NewInstructionRequestLocation, orderToken);

            // The instruction is sent as plain text and is not checked; only the reply is
            // validated.
            string response = this.PostData(formattedRequestLocation, instruction, ContentType.PlainText);
            this.ValidateAgainstSchema(response, "InstructionNewResponse.xsd");

            return XmlSerializer.Deserialize<PublicCreateInstructionResponse>(response);
        }

        public PublicInstructionStateResponse GetInstructionState(string orderToken, string instructionToken)
        {
            var formattedRequestLocation = string.Format(CultureInfo.InvariantCulture, InstructionStateRequestLocation, orderToken, instructionToken);

            // Validation runs before deserialization, so a reply that breaks the schema surfaces
            // as an XmlException and never reaches the serializer.
            string response = this.GetData(formattedRequestLocation);
            this.ValidateAgainstSchema(response, "InstructionStateResponse.xsd");
            
            return XmlSerializer.Deserialize<PublicInstructionStateResponse>(response);
        }

        public PublicFileDownloadResponse DownloadReport(string orderToken, string instructionToken)
        {
            var formattedRequestLocation = string.Format(CultureInfo.InvariantCulture, ReportDownloadRequestLocation, orderToken, instructionToken);

            string response = this.GetData(formattedRequestLocation);
            this.ValidateAgainstSchema(response, "DownloadReportResponse.xsd");

            return XmlSerializer.Deserialize<PublicFileDownloadResponse>(response);
        }

        public PublicFileDownloadResponse DownloadFile(string orderToken, string fileToken)
        {
            // The order token fills placeholder 0 and the file token placeholder 1 of the
            // inherited location.
            var formattedRequestLocation = string.Format(CultureInfo.InvariantCulture, FileDownloadRequestLocation, orderToken, fileToken);

            string response = this.GetData(formattedRequestLocation);
            this.ValidateAgainstSchema(response, "DownloadFileResponse.xsd");

            return XmlSerializer.Deserialize<PublicFileDownloadResponse>(response);
        }

        public PublicFileDownloadResponse DownloadTemplate(PublicDownloadTemplateRequest downloadTemplateRequest)
        {
            string serializedRequest = XmlSerializer.Serialize<PublicDownloadTemplateRequest>(downloadTemplateRequest);

            string downloadTemplateResponse = this.PostData(TemplateDownloadRequestLocation, serializedRequest, ContentType.XmlObject, true);
            // Template downloads reuse the file download response schema, and the reply
            // deserializes to the same type.
            this.ValidateAgainstSchema(downloadTemplateResponse, "DownloadFileResponse.xsd");

            return XmlSerializer.Deserialize<PublicFileDownloadResponse>(downloadTemplateResponse);
        }

        public string GetTemplates(string languageId)
        {
            string formattedRequestLocation = this.GetTemplatesRequest(languageId);
            formattedRequestLocation = this.AddTemporaryParamToAvoidCaching(formattedRequestLocation);

            // The reply is neither validated nor deserialized. It is reparsed through
            // ConvertToXElementPreservingLineBreaks and written back out with XElement.ToString,
            // which indents the XML for display.
            string templatesXml = this.GetData(formattedRequestLocation, true);

            return templatesXml.ConvertToXElementPreservingLineBreaks().ToString();
        }

        public string GetMasterProperty(string id, string languageId, string fieldValues)
        {
              string formattedRequestLocation = this.GetMasterPropertyRequest(id, languageId, fieldValues);
              // Same sequence as GetTemplates, with the id, language and field values shaping the
              // location.
              formattedRequestLocation = this.AddTemporaryParamToAvoidCaching(formattedRequestLocation);

              string masterPropertyXml = this.GetData(formattedRequestLocation, true);

              return masterPropertyXml.ConvertToXElementPreservingLineBreaks().ToString();
        }

        public void UploadFile(string orderToken, string fileId, string filePath)
        {
            string serializedFileUploadRequest = XmlSerializer.Serialize<PublicUploadFileRequest>(
                new PublicUploadFileRequest { Id = fileId, Content = File.ReadAllBytes(filePath) });
            this.ValidateAgainstSchema(serializedFileUploadRequest, "UploadFileRequest.xsd");

            string formattedRequestLocation = string.Format(CultureInfo.InvariantCulture, FileUploadRequestLocation, orderToken);

            // The reply is discarded, and no response schema is applied.
            this.PostData(formattedRequestLocation, serializedFileUploadRequest, ContentType.XmlObject);
        }

        public void CleanUp(string orderToken)
        {
            var formattedRequestLocation = string.Format(CultureInfo.InvariantCulture, CleanUpOrderRequestLocation, orderToken);

            // Empty plain-text body; the order token in the location names the target.
            this.PostData(formattedRequestLocation, string.Empty, ContentType.PlainText);
        }

        private string GetData(string requestMethod, bool requestToWizardService = false)
        {
            return this.GetData(requestMethod, ServiceXmlSubaddress, requestToWizardService);
        }
        
        private string PostData(string requestLocation, string request, ContentType contentType, bool requestToWizardService = false)
        {
            return this.PostData(requestLocation, request, contentType, ServiceXmlSubaddress, requestToWizardService);
        }
        
        private void ValidateAgainstSchema(string serialized, string schemaResourceName)
        {
            // Parse throws XmlException on text that is not well formed, before schema checking
            // starts.
            XDocument xmlDocument = XDocument.Parse(serialized);
            // The schema name gets a WebServiceXsd prefix, so "OrdersNewRequest.xsd" is looked up
            // as "WebServiceXsd.OrdersNewRequest.xsd" relative to this type.
            MemoryStream resource = new EmbeddedResourceLoader().LoadResourceAsStream(typeof(XmlEdcServiceConsumer), "WebServiceXsd." + schemaResourceName);

            XmlSchemaSet schema = new XmlSchemaSet();
            schema.Add(string.Empty, new XmlTextReader(resource));
            StringBuilder validationErrorMessages = new StringBuilder();
            // Because a handler is supplied, Validate reports problems through it instead of
            // throwing. Each report adds a line giving its severity, line number and message.
            xmlDocument.Validate(schema, (sender, args) => validationErrorMessages.AppendLine(args.Severity + " on line " + args.Exception.LineNumber + ": " + args.Message));

            // Any reported message, whatever its severity, fails the call.
            if (validationErrorMessages.Length > 0)
            {
                throw new XmlException("Invalid Xml.");
            }
        }
    }
}
