/*
 * Converts contract objects to and from JSON text. The two round-trip methods use
 * DataContractJsonSerializer over a UTF-8 memory stream, and the third produces indented Json.NET
 * output for display.
 */
namespace Melrotra.EdcServer.TestClient.ServiceConsumer.Json
{
    using System.IO;
    using System.Runtime.Serialization.Json;
    using System.Text;

    using Newtonsoft.Json;

    public static class JsonSerializer
    {
        public static string Serialize<T>(object objectToSerialize)
        {
            // The contract is taken from T, not from the argument's runtime type, so the object
            // must be a T or a type that T's contract knows.
            var serializer = new DataContractJsonSerializer(typeof(T));
            using (var ms = new MemoryStream())
            {
                serializer.WriteObject(ms, objectToSerialize);
                return Encoding.UTF8.GetString(ms.ToArray());
            }
        }

        public static string SerializeObjectPreservingLineBreaks<T>(object objectToSerialize)
        {
            // Json.NET works from the object's runtime type, and indented formatting puts each
            // member on its own line.
            return JsonConvert.SerializeObject(objectToSerialize, Formatting.Indented);
        }

        public static T Deserialize<T>(string jsonObject)
        {
            var serializer = new DataContractJsonSerializer(typeof(T));
            using (var ms = new MemoryStream())
            {
                var bytes = Encoding.UTF8.GetBytes(jsonObject);
                ms.Write(bytes, 0, bytes.Length);
                // Rewind after writing; otherwise ReadObject starts at the end of the stream and
                // finds nothing to parse.
                ms.Seek(0, SeekOrigin.Begin);

                return (T)serializer.ReadObject(ms);
            }
        }
    }
}
