/*
 * Declares the wizard operations the service offers: listing templates and master properties,
 * downloading a template file and clearing the template list cache. Each takes a request object
 * from the contract.
 */
using Melrotra.EdcServer.WindowsService.Contract;

namespace Melrotra.EdcServer.WindowsService.Wizard
{
    public interface IWizardLoader
    {
        TemplatesListReponse GetTemplatesList(GetTemplatesListRequest getTemplatesListRequest);

        MasterPropertiesListResponse GetMasterPropertiesList(
            GetMasterPropertiesListRequest getMasterPropertiesListRequest);

        FileDownloadResponse DownloadTemplate(DownloadTemplateRequest downloadTemplateRequest);
        /// <summary>
        /// Returns nothing, so callers get no result telling what was cleared.
        /// </summary>
        void ClearTemplateListCache(ClearTemplateListCacheRequest clearTemplateListCacheRequest);
    }
}
