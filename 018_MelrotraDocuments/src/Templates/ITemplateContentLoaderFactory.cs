/*
 * Offers two template content loaders, master and smart, one through each getter.
 */
namespace Melrotra.Documents.Templates
{
  public interface ITemplateContentLoaderFactory
  {
    ITemplateContentLoader GetMasterTemplateContentLoader();
    ITemplateContentLoader GetSmartTemplateContentLoader();
  }
}
