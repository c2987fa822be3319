/*
 * Packages the merger bindings as a feature: a generated IMasterPropertySetsMergerFactory, and
 * MasterPropertyMerger supplying IMasterPropertyMerger.
 */
using Ninject;
using Ninject.Extensions.Factory;
using Ninject.Features;
using Ninject.Modules;
using System.Collections.Generic;

namespace Melrotra.Documents.MasterProperties.Merging
{
	public class MasterPropertySetsMergerFeature : Feature
	{
		public override IEnumerable<INinjectModule> Modules
		{
			get
			{
				yield return new MasterPropertySetsMergerModule();
			}
		}
	}

	public class MasterPropertySetsMergerModule : NinjectModule
	{
		public override void Load()
		{
			// Transient scope gives each resolve a new factory or merger; the merger keeps no
			// fields, so instances carry no state between merges.
			Bind<IMasterPropertySetsMergerFactory>().ToFactory(() => new TypeMatchingArgumentInheritanceInstanceProvider()).InTransientScope();
			Bind<IMasterPropertyMerger>().To<MasterPropertyMerger>().InTransientScope();
		}
	}
}
