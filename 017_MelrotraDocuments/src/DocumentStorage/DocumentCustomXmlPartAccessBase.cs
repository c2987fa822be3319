using System.Xml.Linq;

namespace Melrotra.Documents.DocumentStorage
{
  public abstract class DocumentCustomXmlPartAccessBase : IDocumentCustomXmlPartWriter, IDocumentCustomXmlPartReader
  {
    /// <summary>
    /// Must stay equal to the closing tag written literally in CreateXmlElement.
    /// </summary>
    public const string MelrotraDocumentDataElementTag = "melrotra";
    private readonly ZipXElementCompressor elementCompressor;

    protected DocumentCustomXmlPartAccessBase(ZipXElementCompressor elementCompressor)
    {
      this.elementCompressor = elementCompressor;
    }

    protected abstract string GetData(XNamespace customXmlPartNamespace);

    protected abstract void SetData(string compressedData, XNamespace customXmlPartNamespace);

    public void Store(XElement data, XNamespace customXmlPartNamespace)
    {
      var compressedData = elementCompressor.Compress(data);
      SetData(compressedData, customXmlPartNamespace);
    }

    /// <summary>
    /// Null from GetData means no part. A part that exists but does not parse makes XElement.Parse
    /// throw instead of returning not-loaded.
    /// </summary>
    public LoadCustomXmlPartResult Load(XNamespace customXmlPartNamespace)
    {
      var data = GetData(customXmlPartNamespace);
      if (data == null)
      {
        return LoadCustomXmlPartResult.CreateNotLoaded();
      }
      
      var element = DecompressData(data);

      return LoadCustomXmlPartResult.CreateLoaded(element);
    }

    /// <summary>
    /// Wraps the compressed text in a root element in the given namespace. For example, namespace
    /// "urn:x" with data "abc" gives &lt;melrotra xmlns="urn:x"&gt;abc&lt;/melrotra&gt;. The data
    /// is not escaped, so it must contain no '&lt;' or '&amp;'.
    /// </summary>
    protected static string CreateXmlElement(string compressedData, XNamespace customXmlPartNamespace)
    {
      return "<?xml version=\"1.0\" encoding=\"utf-8\"?>" +
             "<" + MelrotraDocumentDataElementTag + " xmlns=\"" + customXmlPartNamespace.NamespaceName + "\">" +
             compressedData +
             "</melrotra>";
    }

    private XElement DecompressData(string elementContainingCompressedData)
    {
      var data = XElement.Parse(elementContainingCompressedData);
      // Value joins all text inside the root and ignores its namespace, so the root must hold only
      // the compressed payload.
      return elementCompressor.Decompress(data.Value);
    }
  }
}
