/*
 * Bundles what picture updating needs: FileSystemFeature is declared as a prerequisite, and the
 * feature supplies the updater bindings, the Aspose configuration variable reader and the logger
 * module.
 */
using System.Collections.Generic;
using Ninject;
using Ninject.Features;
using Ninject.Modules;
using Melrotra.Documents.Pictures.DocumentConfigurations;
using Melrotra.IO;
using Melrotra.Logging;

namespace Melrotra.Documents.Pictures.Updating
{
	public class PicturesUpdaterFeature : Feature
	{
		public override IEnumerable<Feature> NeededFeatures
		{
			get
			{
				yield return new FileSystemFeature();
			}
		}

		public override IEnumerable<INinjectModule> Modules
		{
			get
			{
				yield return new PicturesUpdaterModule();
				yield return new AsposeDocumentConfigurationVariableReaderModule();
				yield return new LoggerModule();
			}
		}
	}
}
