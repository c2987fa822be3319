/*
 * Reads a custom XML part value located by its namespace and XPath.
 */
namespace Melrotra.Documents.DataEndpoints.CustomXmlParts
{
    public interface ICustomXmlPartValueReader
    {
        string ReadCustomXmlPartValue(string namespaceOfValue, string xpathOfValue);
    }
}
