/*
 * Determines which function ids are licensed. It resolves the %melrotra%\Licenses shortcut, loads
 * all license files there and keeps those that pass the checker. Only licenses of the first valid
 * license's client count, compared case-insensitively, and their pipe-separated ModuleFunctions
 * are merged into one list without duplicates. An unresolvable folder or no valid license gives an
 * empty sequence.
 */
using System.Collections.Generic;
using System.Linq;

using Melrotra.IO.PathResolving;
using Melrotra.IO.PathResolving.Resolving;

namespace Melrotra.Licensing
{
	public class LicensedFunctionsDeterminer
	{
		public const string LicensesShortcutPath = @"%melrotra%\Licenses";

		private readonly IPathResolverFactory pathResolverFactory;
		private readonly IEnvironmentFolder environmentFolder;
		private readonly LicenseChecker licenseChecker;
		private readonly LicenseFilesLoader licenseFilesLoader;

		public LicensedFunctionsDeterminer(
			IPathResolverFactory pathResolverFactory,
			IEnvironmentFolder environmentFolder,
			LicenseChecker licenseChecker,
			LicenseFilesLoader licenseFilesLoader)
		{
			this.pathResolverFactory = pathResolverFactory;
			this.environmentFolder = environmentFolder;
			this.licenseChecker = licenseChecker;
			this.licenseFilesLoader = licenseFilesLoader;
		}

		public virtual IEnumerable<string> Determine()
		{
			var resolvingResult = this.pathResolverFactory.Create(this.environmentFolder, CustomShortcuts.Empty)
				.Resolve(LicensesShortcutPath);
			if (!resolvingResult.Resolved)
			{
				return Enumerable.Empty<string>();
			}

			var allLicenses = this.licenseFilesLoader.LoadAllFrom(resolvingResult.ResolvedPath.AsAbsoluteFolderPath);
			var validLicenses = RemoveInvalidLicenses(allLicenses).ToList();
			var functions = new List<string>();
			if (validLicenses.Any())
			{
				// The first valid license, in the order the loader returned the files, picks the
				// client; valid licenses of other clients are ignored.
				var clientId = FindClientIdOfFirstValidLicense(validLicenses);
				foreach (var license in validLicenses.Where(x => x.ClientId.EqualsIgnoringCaseCultureInvariant(clientId)))
				{
					functions.AddRange(GetFunctionIds(license.ModuleFunctions));
				}
			}
			return functions.Distinct();
		}

		private static string FindClientIdOfFirstValidLicense(IEnumerable<LicenseFile> validLicenses)
		{
			return validLicenses.First().ClientId;
		}

		private static IEnumerable<string> GetFunctionIds(string moduleFunctions)
		{
			// Split keeps empty entries, so "A||B" yields A, an empty id and B.
			return moduleFunctions.Split('|');
		}

		private IEnumerable<LicenseFile> RemoveInvalidLicenses(IEnumerable<LicenseFile> licenses)
		{
			// Where is deferred; the ToList in Determine runs each license check once.
			return licenses.Where(x => this.licenseChecker.CheckLicense(x));
		}
	}
}
