namespace Melrotra.Documents.Pictures.Updating
{
  public interface IPicturesUpdater
  {
    /// <summary>
    /// Updates the pictures in the document this updater was created for.
    /// </summary>
    void UpdatePictures();
  }
}
