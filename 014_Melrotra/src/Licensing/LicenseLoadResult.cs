/*
 * Wraps the outcome of loading a license: CreateSuccessful carries a License and
 * CreateUnsuccessful carries none. Reading License on an unsuccessful result throws
 * InvalidOperationException, so callers must check Loaded first.
 */
using System;

namespace Melrotra.Licensing
{
	public class LicenseLoadResult
	{
		private readonly License license;

		private LicenseLoadResult(License license, bool loaded)
		{
			this.license = license;
			this.Loaded = loaded;
		}

		public virtual bool Loaded { get; private set; }

		public virtual License License
		{
			get
			{
				if (!this.Loaded)
				{
					throw new InvalidOperationException("Cannot access `License` when license was not loaded");
				}
				return this.license;
			}
		}

		public static LicenseLoadResult CreateSuccessful(License license)
		{
			return new LicenseLoadResult(license, true);
		}

		public static LicenseLoadResult CreateUnsuccessful()
		{
			return new LicenseLoadResult(null, false);
		}
	}
}
