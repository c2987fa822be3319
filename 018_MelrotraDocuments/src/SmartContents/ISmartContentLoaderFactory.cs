/*
 * Offers two smart content loaders, Owc and Docx, one through each getter.
 */
namespace Melrotra.Documents.SmartContents
{
  public interface ISmartContentLoaderFactory
  {
    ISmartContentLoader GetOwcSmartContentLoader();

    ISmartContentLoader GetDocxSmartContentLoader();
  }
}
