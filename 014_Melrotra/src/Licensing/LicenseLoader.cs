/*
 * Builds a dedicated Ninject kernel in Initialize, and on Load resolves a
 * LicensedFunctionsDeterminer from it to collect licensed function ids. Initialize must run before
 * Load, because the kernel field stays null until then. Any function id gives a successful result;
 * an empty list gives an unsuccessful one.
 */
using System.Linq;

using Ninject;
using Ninject.Extensions.Interception;

using Melrotra.IO;
using Melrotra.IO.PathResolving;
using Melrotra.IO.PathResolving.Resolving;
using Melrotra.Licensing;
using Melrotra.Logging;

namespace Melrotra.Licensing
{
	public class LicenseLoader : ILicenseLoader
	{
		private IKernel kernel;
		
		public void Initialize()
		{
			this.kernel = this.LoadKernel();
		}

		public LicenseLoadResult Load()
		{
			var determiner = this.kernel.Get<LicensedFunctionsDeterminer>();
			var licensedFunctions = determiner.Determine().ToList();
			
			return licensedFunctions.Any()
				? LicenseLoadResult.CreateSuccessful(new License(licensedFunctions))
				: LicenseLoadResult.CreateUnsuccessful();
		}

		/// <summary>
		/// Virtual so a subclass can supply another kernel; LoadKernel still loads the same modules
		/// and date provider binding into it.
		/// </summary>
		protected virtual IKernel CreateKernel()
		{
			return new MelrotraKernel();
		}
		
		private IKernel LoadKernel()
		{
			var kernel = this.CreateKernel();
			kernel.Load<LinFuModule>();
			kernel.Load<LoggerModule>();
			kernel.Load<FileSystemModule>();
			kernel.Load<PathResolvingModule>();
			kernel.Load<EnvironmentFolderModule>();

			kernel.Bind<IDateTimeProvider>().To<DateTimeProvider>().InTransientScope();

			return kernel;
		}
	}
}
