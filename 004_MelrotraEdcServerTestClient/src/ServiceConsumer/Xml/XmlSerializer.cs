/*
 * Converts contract objects to and from XML text with DataContractSerializer, using a UTF-8 memory
 * stream in both directions.
 */
namespace Melrotra.EdcServer.TestClient.ServiceConsumer.Xml
{
    using System.IO;
    using System.Runtime.Serialization;
    using System.Text;

    public static class XmlSerializer
    {
        public static string Serialize<T>(object objectToSerialize)
        {
            // The contract comes from T rather than the argument's runtime type, so the object
            // must be a T or a type that T's contract knows. The written bytes are decoded as
            // UTF-8.
            var serializer = new DataContractSerializer(typeof(T));
            using (var ms = new MemoryStream())
            {
                serializer.WriteObject(ms, objectToSerialize);
                return Encoding.UTF8.GetString(ms.ToArray());
            }
        }

        public static T Deserialize<T>(string xmlObject)
        {
            var serializer = new DataContractSerializer(typeof(T));
            using (var ms = new MemoryStream())
            {
                var bytes = Encoding.UTF8.GetBytes(xmlObject);
                ms.Write(bytes, 0, bytes.Length);
                // Rewind after writing so that ReadObject parses from the first byte.
                ms.Seek(0, SeekOrigin.Begin);

                return (T)serializer.ReadObject(ms);
            }
        }
    }
}
