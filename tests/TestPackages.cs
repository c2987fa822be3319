// Shared by the test projects that make zip packages (solutions, templates, smart contents): compiled into each of them.
namespace Melrotra.Tests
{
    using System.IO;
    using System.Linq;
    using System.Text;
    using Ionic.Zip;

    internal static class TestPackages
    {
        public static byte[] Package(params (string Name, byte[] Content)[] entries)
        {
            using (var zip = new ZipFile())
            using (var stream = new MemoryStream())
            {
                foreach (var entry in entries)
                {
                    zip.AddEntry(entry.Name, entry.Content);
                }

                zip.Save(stream);
                return stream.ToArray();
            }
        }

        public static byte[] Package(params (string Name, string Content)[] entries) =>
            Package(entries.Select(entry => (entry.Name, Encoding.UTF8.GetBytes(entry.Content))).ToArray());
    }
}
