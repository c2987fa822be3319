/*
 * Offers three template file loaders, master, smart and Word, one through each getter.
 */
namespace Melrotra.Documents.Templates
{
  public interface ITemplateFileLoaderFactory
  {
    ITemplateFileLoader GetMasterTemplateFileLoader();
    ITemplateFileLoader GetSmartTemplateFileLoader();
    ITemplateFileLoader GetWordTemplateFileLoader();
  }
}
