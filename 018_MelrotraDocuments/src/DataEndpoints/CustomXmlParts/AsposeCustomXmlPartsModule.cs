/*
 * Keeps the base module's bindings and adds a transient binding of ICustomXmlPartValueReader to
 * AsposeCustomXmlPartValueReader.
 */
namespace Melrotra.Documents.DataEndpoints.CustomXmlParts;

public class AsposeCustomXmlPartsModule : CustomXmlPartsModuleBase
{
	public override void Load()
	{
		base.Load();

		Bind<ICustomXmlPartValueReader>().To<AsposeCustomXmlPartValueReader>().InTransientScope();
	}
}
