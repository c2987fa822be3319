/*
 * Holds the raw attribute strings of one license file together with the path it came from; it does
 * no validation or parsing of its own, and LicenseChecker interprets the values. Properties have
 * private setters, so values are fixed after construction, but they are virtual and can be
 * overridden in subclasses. Empty builds an instance whose text fields are all empty strings. The
 * loader uses it for files without a License element or with invalid XML, so such files fail the
 * completeness check.
 */
using Appccelerate.IO;

namespace Melrotra.Licensing
{
	public class LicenseFile
	{
		public LicenseFile(AbsoluteFilePath filePath, string uid, string validFrom, string validTo, string moduleUid, string moduleFunctions, string clientId, string clientName1, string clientName2, string numberOfLicenses, string licenseNumber)
		{
			this.FilePath = filePath;
			this.Uid = uid;
			this.ValidFrom = validFrom;
			this.ValidTo = validTo;
			this.ModuleUid = moduleUid;
			this.ModuleFunctions = moduleFunctions;
			this.ClientId = clientId;
			this.ClientName1 = clientName1;
			this.ClientName2 = clientName2;
			this.NumberOfLicenses = numberOfLicenses;
			this.LicenseNumber = licenseNumber;
		}

		private LicenseFile(AbsoluteFilePath licenseFilePath)
			: this(licenseFilePath, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty)
		{
		}

		public virtual AbsoluteFilePath FilePath { get; private set; }

		public virtual string Uid { get; private set; }

		public virtual string ValidFrom { get; private set; }

		public virtual string ValidTo { get; private set; }

		public virtual string ModuleUid { get; private set; }

		public virtual string ModuleFunctions { get; private set; }

		public virtual string ClientId { get; private set; }

		public virtual string ClientName1 { get; private set; }

		public virtual string ClientName2 { get; private set; }

		public virtual string NumberOfLicenses { get; private set; }

		public virtual string LicenseNumber { get; private set; }

		public static LicenseFile Empty(AbsoluteFilePath licenseFilePath)
		{
			return new LicenseFile(licenseFilePath);
		}
	}
}
