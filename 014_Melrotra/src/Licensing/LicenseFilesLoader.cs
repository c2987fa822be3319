/*
 * Reads every *.lcf file in a folder as XML and turns the first License element under a Licenses
 * root into a LicenseFile, copying its attributes as strings. A missing folder yields nothing.
 * Files that are not XML or have no License element still yield an empty LicenseFile, so the
 * checker later reports them. Files that cannot be read are only logged and left out.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Linq;

using Appccelerate.IO;

using Melrotra.IO;
using Melrotra.Logging;

namespace Melrotra.Licensing
{
	public class LicenseFilesLoader
	{
		public const string LicensesElement = "Licenses";
		public const string LicenseElement = "License";
		public const string UidAttribute = "UID";
		public const string ValidFromAttribute = "ValidFrom";
		public const string ValidToAttribute = "ValidTo";
		public const string ModuleUidAttribute = "ModuleUID";
		public const string ModuleFunctionsAttribute = "ModuleFunctions";
		public const string ClientIdAttribute = "ClientID";
		public const string ClientName1Attribute = "ClientName1";
		public const string ClientName2Attribute = "ClientName2";
		public const string NumberOfLicensesAttribute = "NOL";
		public const string LicenseNumberAttribute = "LicenseNumber";
		public const string LicenseFileSearchPattern = "*.lcf";

		private readonly IFileSystem fileSystem;
		private readonly ILogger logger;

		public LicenseFilesLoader(IFileSystem fileSystem, ILogger logger)
		{
			this.fileSystem = fileSystem;
			this.logger = logger;
		}

		/// <summary>
		/// Results are collected into a list eagerly, so each file is read once even if the caller
		/// enumerates the result repeatedly.
		/// </summary>
		public virtual IEnumerable<LicenseFile> LoadAllFrom(AbsoluteFolderPath licensesFolder)
		{
			var licenseFilesPaths = FindFiles(licensesFolder);
			var licenseFiles = new List<LicenseFile>();
			foreach (var licenseFilePath in licenseFilesPaths)
			{
				try
				{
					var licenseFile = ParseLicense(this.fileSystem.LoadAsXDocumentFrom(licenseFilePath), licenseFilePath);
					licenseFiles.Add(licenseFile);
				}
				catch (XmlException e)
				{
					// An empty entry is kept so the file still passes through the checker and gets
					// its invalid-license warning in addition to this debug message.
					licenseFiles.Add(LicenseFile.Empty(licenseFilePath));
					this.logger.LogFileIsNotXml(e, licenseFilePath);
				}
				catch (System.UnauthorizedAccessException e)
				{
					// An unreadable file adds no entry at all; other exception types propagate out
					// of LoadAllFrom.
					this.logger.LogAccessDeniedOnLicenseFile(e, licenseFilePath);
				}
			}
			return licenseFiles;
		}

		private static LicenseFile ParseLicense(XDocument licenseFile, AbsoluteFilePath licenseFilePath)
		{
			// Elements on the document matches only a root named Licenses, and only the first
			// License child is read; any further ones are ignored.
			var licenseElement = licenseFile.Elements(LicensesElement).Elements(LicenseElement).FirstOrDefault();
			if (licenseElement != null)
			{
				return new LicenseFile(
					licenseFilePath,
					licenseElement.GetAttributeValueAsString(UidAttribute),
					licenseElement.GetAttributeValueAsString(ValidFromAttribute),
					licenseElement.GetAttributeValueAsString(ValidToAttribute),
					licenseElement.GetAttributeValueAsString(ModuleUidAttribute),
					licenseElement.GetAttributeValueAsString(ModuleFunctionsAttribute),
					licenseElement.GetAttributeValueAsString(ClientIdAttribute),
					licenseElement.GetAttributeValueAsString(ClientName1Attribute),
					licenseElement.GetAttributeValueAsString(ClientName2Attribute),
					licenseElement.GetAttributeValueAsString(NumberOfLicensesAttribute),
					licenseElement.GetAttributeValueAsString(LicenseNumberAttribute));
			}
			return LicenseFile.Empty(licenseFilePath);
		}

		private IEnumerable<AbsoluteFilePath> FindFiles(AbsoluteFolderPath licensesFolder)
		{
			// Checking existence first returns an empty sequence instead of passing a missing
			// folder to GetFilesOf.
			return !this.fileSystem.DirectoryExists(licensesFolder)
				? Enumerable.Empty<AbsoluteFilePath>()
				: this.fileSystem.GetFilesOf(licensesFolder, LicenseFileSearchPattern);
		}
	}
}
