// Stand-in for Aspose.Words (paid licence): only the members this project calls, working on .docx through DocumentFormat.OpenXml.
namespace Aspose.Words
{
    using System.IO;

    /// <summary>
    /// The stand-in needs no licence. SetLicense accepts whatever the caller passes (also a missing
    /// licence file) and checks nothing.
    /// </summary>
    public class License
    {
        public void SetLicense(Stream stream)
        {
        }
    }
}
