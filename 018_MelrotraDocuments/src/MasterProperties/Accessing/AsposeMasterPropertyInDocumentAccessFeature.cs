/*
 * Groups two Ninject modules into one feature: the bindings for loading and saving master property
 * sets inside documents, and the document storage bindings they work with.
 */
using Ninject;
using Ninject.Features;
using Ninject.Modules;
using System.Collections.Generic;
using Melrotra.Documents.DocumentStorage;

namespace Melrotra.Documents.MasterProperties.Accessing
{
	public class AsposeMasterPropertyInDocumentAccessFeature : Feature
	{
		public override IEnumerable<INinjectModule> Modules
		{
			get
			{
				yield return new AsposeMasterPropertySetsInDocumentAccessModule();
				yield return new AsposeDocumentStorageModule();
			}
		}
	}
}
