using System.ServiceModel;
using System.ServiceModel.Web;
using Melrotra.EdcServer.Contract;
using Melrotra.EdcServer.WindowsService.Contract;
using Melrotra.EdcServer.WizardService.Contract;
using Melrotra.Logging;

namespace Melrotra.EdcServer
{
  /// <summary>
  ///   Defines Generic Help WCF Service Interface
  /// </summary>
  [ServiceContract]
  public interface IWizardServerService
  {
    /// <summary>
    ///   Returns all available templates
    /// </summary>
    /// <returns>An instance of <see cref="PublicTemplatesListReponse" /> or null for bad request cases</returns>
    PublicTemplatesListReponse GetTemplatesList(string languageCode);

    /// <summary>
    ///   Gets the master properties list for a template
    /// </summary>
    /// <param name="id">The file id</param>
    /// <param name="languageCode">
    ///   The expected language of the returned master property list, if applicable as per the template's
    ///   settings
    /// </param>
    /// <param name="fieldValues">Field values for the fields the template has in designer
    ///   (them sometimes been functions of other fields)
    /// </param>
    /// <returns>An instance of <see cref="PublicMasterPropertiesListResponse" /> or null for bad request cases</returns>
    PublicMasterPropertiesListResponse GetMasterPropertiesList(string id, string languageCode, string fieldValues);

    /// <summary>
    ///   Downloads a template
    /// </summary>
    /// <returns>An instance of <see cref="PublicFileDownloadResponse" /> or null for bad request cases</returns>
    PublicFileDownloadResponse DownloadTemplate(PublicDownloadTemplateRequest downloadTemplateRequest);

    /// <summary>
    ///  Clear the Cache of the processors
    /// </summary>
    /// <returns>An instance of PublicClearTemplateListCacheResponse with a message</returns>
    PublicClearTemplateListCacheResponse ClearTemplateListCache();
  }
}
