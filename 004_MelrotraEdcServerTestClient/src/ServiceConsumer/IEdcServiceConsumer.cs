/*
 * Synchronous client for the server's operations: creating orders and instructions, reading
 * instruction state, downloading reports, files and templates, listing templates and master
 * properties, uploading files and cleaning up orders. Most calls that act on an order take its
 * order token.
 */
using Melrotra.EdcServer.Contract;

namespace Melrotra.EdcServer.TestClient.ServiceConsumer
{
  public interface IEdcServiceConsumer
  {
    PublicCreateOrderResponse CreateOrder(PublicCreateOrderRequest createOrderRequest);
    /// <summary>
    /// The batch passes the whole text of an instruction file here, read with the selected
    /// encoding.
    /// </summary>
    PublicCreateInstructionResponse CreateInstruction(string orderToken, string instruction);
    PublicInstructionStateResponse GetInstructionState(string orderToken, string instructionToken);
    PublicFileDownloadResponse DownloadReport(string orderToken, string instructionToken);
    PublicFileDownloadResponse DownloadFile(string orderToken, string fileToken);
    PublicFileDownloadResponse DownloadTemplate(PublicDownloadTemplateRequest downloadTemplateRequest);
    string GetTemplates(string languageId);
    string GetMasterProperty(string id, string languageId, string fieldValues);
    void UploadFile(string orderToken, string fileId, string filePath);
    void CleanUp(string orderToken);
  }
}
