/*
 * Reads the embedded resource "Aspose.Words.lic", located relative to this type, and passes its
 * stream to a new Aspose.Words License on each LoadLicense call.
 */
using Appccelerate.IO.Resources;
using Aspose.Words;

namespace Melrotra.Documents.AsposeLicense
{
	public class AsposeLicenseLoader
	{
	    public virtual void LoadLicense()
	    {
            var stream = new EmbeddedResourceLoader().LoadResourceAsStream(typeof(AsposeLicenseLoader), "Aspose.Words.lic");

            var license = new License();
            license.SetLicense(stream);
        }
	}
}
