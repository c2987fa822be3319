/*
 * Binds IDocumentConfigurationVariableReader to the Aspose-based reader, creating a new instance
 * on each resolve.
 */
using Ninject.Modules;

namespace Melrotra.Documents.Pictures.DocumentConfigurations
{
	public class AsposeDocumentConfigurationVariableReaderModule : NinjectModule
	{
		public override void Load()
		{
			this.Bind<IDocumentConfigurationVariableReader>().To<AsposeDocumentConfigurationVariableReader>().InTransientScope();
		}
	}
}
