/*
 * Decides whether a loaded license file is acceptable. First, its license number must equal one
 * recomputed from its other fields; then the current time from the injected date provider must
 * fall inside its validity range. The recomputed number is five groups of five digits joined by
 * hyphens, and each group weights the same character counts, text length, license count and dates
 * with a different coefficient table. Each failed check writes a warning through the logger that
 * names the file.
 */
using System;
using System.Linq;
using System.Globalization;
using System.Text;

using Appccelerate.IO;

using Melrotra.Logging;

namespace Melrotra.Licensing
{
	public class LicenseChecker
	{
		/// <summary>
		/// Dates are parsed with this fixed culture so the result does not depend on the machine's
		/// culture settings.
		/// </summary>
		private static readonly CultureInfo LicenseCulture = new CultureInfo("de-CH");
		private const string LicenseDateFormat = "yyyyMMdd";
		private readonly ILogger logger;
		private readonly IDateTimeProvider dateTimeProvider;

		public LicenseChecker(ILogger logger, IDateTimeProvider dateTimeProvider)
		{
			this.logger = logger;
			this.dateTimeProvider = dateTimeProvider;
		}

		public virtual bool CheckLicense(LicenseFile license)
		{
			// && short-circuits, so an incomplete or mismatched license is never date-checked and
			// logs only the invalid-license warning.
			return CheckLicenseIntegrity(license) && CheckExpirationDate(license.ValidFrom, license.ValidTo, license.FilePath);
		}

		/// <summary>
		/// Every field that feeds the checksum or is compared with it must be non-empty; ValidFrom
		/// and ValidTo are not required, since an empty date means an open bound.
		/// </summary>
		private static bool IsLicenseComplete(LicenseFile license)
		{
			return
				!string.IsNullOrEmpty(license.ClientId) &&
				!string.IsNullOrEmpty(license.ClientName1) &&
				!string.IsNullOrEmpty(license.ClientName2) &&
				!string.IsNullOrEmpty(license.LicenseNumber) &&
				!string.IsNullOrEmpty(license.ModuleFunctions) &&
				!string.IsNullOrEmpty(license.ModuleUid) &&
				!string.IsNullOrEmpty(license.NumberOfLicenses) &&
				!string.IsNullOrEmpty(license.Uid);
		}

		private static string LicenseNumberPart(LicenseFile license, int[] calcNumbers)
		{
			// Coefficients are picked with index % modulo, so they repeat in a cycle; with a
			// five-entry table modulo is 4, and 'a', 'e' and 'i' all use entry 0.
			var modulo = calcNumbers.Count() - 1;
			// NumberOfLicenses, the dates and LicenseNumber are left out of this text. The first
			// two are added separately below, and the last is what the result is compared with.
			var allValues = license.ClientId + license.ClientName1 + license.ClientName2 + license.ModuleFunctions + license.ModuleUid + license.Uid;

			// Each letter a–z and digit 0–9 is counted case-insensitively and multiplied by its
			// coefficient. The text length and the license count are weighted the same way, and
			// the two date parts are added unweighted. Convert.ToInt64 throws FormatException if
			// NumberOfLicenses is not an integer.
			return Make5Digits(
				(CharacterCount(allValues, 'a') * calcNumbers[0 % modulo]) +
				(CharacterCount(allValues, 'b') * calcNumbers[1 % modulo]) +
				(CharacterCount(allValues, 'c') * calcNumbers[2 % modulo]) +
				(CharacterCount(allValues, 'd') * calcNumbers[3 % modulo]) +
				(CharacterCount(allValues, 'e') * calcNumbers[4 % modulo]) +
				(CharacterCount(allValues, 'f') * calcNumbers[5 % modulo]) +
				(CharacterCount(allValues, 'g') * calcNumbers[6 % modulo]) +
				(CharacterCount(allValues, 'h') * calcNumbers[7 % modulo]) +
				(CharacterCount(allValues, 'i') * calcNumbers[8 % modulo]) +
				(CharacterCount(allValues, 'j') * calcNumbers[9 % modulo]) +
				(CharacterCount(allValues, 'k') * calcNumbers[10 % modulo]) +
				(CharacterCount(allValues, 'l') * calcNumbers[11 % modulo]) +
				(CharacterCount(allValues, 'm') * calcNumbers[12 % modulo]) +
				(CharacterCount(allValues, 'n') * calcNumbers[13 % modulo]) +
				(CharacterCount(allValues, 'o') * calcNumbers[14 % modulo]) +
				(CharacterCount(allValues, 'p') * calcNumbers[15 % modulo]) +
				(CharacterCount(allValues, 'q') * calcNumbers[16 % modulo]) +
				(CharacterCount(allValues, 'r') * calcNumbers[17 % modulo]) +
				(CharacterCount(allValues, 's') * calcNumbers[18 % modulo]) +
				(CharacterCount(allValues, 't') * calcNumbers[19 % modulo]) +
				(CharacterCount(allValues, 'u') * calcNumbers[20 % modulo]) +
				(CharacterCount(allValues, 'v') * calcNumbers[21 % modulo]) +
				(CharacterCount(allValues, 'w') * calcNumbers[22 % modulo]) +
				(CharacterCount(allValues, 'x') * calcNumbers[23 % modulo]) +
				(CharacterCount(allValues, 'y') * calcNumbers[24 % modulo]) +
				(CharacterCount(allValues, 'z') * calcNumbers[25 % modulo]) +
				(CharacterCount(allValues, '0') * calcNumbers[26 % modulo]) +
				(CharacterCount(allValues, '1') * calcNumbers[27 % modulo]) +
				(CharacterCount(allValues, '2') * calcNumbers[28 % modulo]) +
				(CharacterCount(allValues, '3') * calcNumbers[29 % modulo]) +
				(CharacterCount(allValues, '4') * calcNumbers[30 % modulo]) +
				(CharacterCount(allValues, '5') * calcNumbers[31 % modulo]) +
				(CharacterCount(allValues, '6') * calcNumbers[32 % modulo]) +
				(CharacterCount(allValues, '7') * calcNumbers[33 % modulo]) +
				(CharacterCount(allValues, '8') * calcNumbers[34 % modulo]) +
				(CharacterCount(allValues, '9') * calcNumbers[35 % modulo]) +
				(allValues.Length * calcNumbers[36 % modulo]) +
				(Convert.ToInt64(license.NumberOfLicenses) * calcNumbers[37 % modulo]) +
				DateToLicenseNumberPart(license.ValidFrom) +
				DateToLicenseNumberPart(license.ValidTo));
		}

		/// <summary>
		/// Sums the year, month and day parts of an eight-character yyyyMMdd string, e.g.
		/// "00010203" gives 1 + 2 + 3 = 6. Any other length contributes 0, and non-digits in an
		/// eight-character string throw FormatException.
		/// </summary>
		private static long DateToLicenseNumberPart(string date)
		{
			if (date.Length == 8)
			{
				return Convert.ToInt64(date.Substring(0, 4)) + Convert.ToInt64(date.Substring(4, 2)) + Convert.ToInt64(date.Substring(6, 2));
			}
			return 0;
		}

		/// <summary>
		/// Pads short values with leading zeros and cuts long ones to their last five digits, e.g.
		/// 42 becomes "00042" and 1234567 becomes "34567".
		/// </summary>
		private static string Make5Digits(long number)
		{
			var numberAsString = number.ToString(CultureInfo.InvariantCulture);
			if (numberAsString.Length < 5)
			{
				return numberAsString.PadLeft(5, '0');
			}
			return numberAsString.Substring(numberAsString.Length - 5);
		}

		private static long CharacterCount(string text, char characterToCount)
		{
			// Lowercasing both the text and the character makes 'A' and 'a' count alike.
			text = text.ToLower();
			characterToCount = characterToCount.ToString(CultureInfo.InvariantCulture).ToLower().First();
			return text.Count(c => c == characterToCount);
		}
		
		/// <summary>
		/// Builds the expected number only for a complete license and reuses licenseIsComplete as
		/// the overall result, which turns false when the built string differs from LicenseNumber.
		/// Either failure logs the same invalid-license warning.
		/// </summary>
		private bool CheckLicenseIntegrity(LicenseFile license)
		{
			#region Calculation Numbers

			var calcNumbers1 = new[] { 1793, 3539, 1371, 1555, 0 };
			var calcNumbers2 = new[] { 5139, 3977, 7315, 1159, 0 };
			var calcNumbers3 = new[] { 1995, 3733, 1119, 3557, 3715, 0 };
			var calcNumbers4 = new[] { 1357, 1537, 3999, 0 };
			var calcNumbers5 = new[] { 1975, 3391, 5711, 1533, 1771, 0 };

			#endregion

			var licenseNumberBuilder = new StringBuilder();

			var licenseIsComplete = IsLicenseComplete(license);
			if (licenseIsComplete)
			{
				licenseNumberBuilder.Append(LicenseNumberPart(license, calcNumbers1));
				licenseNumberBuilder.Append("-");
				licenseNumberBuilder.Append(LicenseNumberPart(license, calcNumbers2));
				licenseNumberBuilder.Append("-");
				licenseNumberBuilder.Append(LicenseNumberPart(license, calcNumbers3));
				licenseNumberBuilder.Append("-");
				licenseNumberBuilder.Append(LicenseNumberPart(license, calcNumbers4));
				licenseNumberBuilder.Append("-");
				licenseNumberBuilder.Append(LicenseNumberPart(license, calcNumbers5));
				// The comparison is exact and case-sensitive, so the stored number needs the same
				// hyphens and digits with no surrounding whitespace.
				licenseIsComplete = licenseNumberBuilder.ToString() == license.LicenseNumber;
			}

			if (!licenseIsComplete)
			{
				this.logger.LogLicenseIsInvalid(license.FilePath);
			}

			return licenseIsComplete;
		}

		private bool CheckExpirationDate(string validFrom, string validTo, AbsoluteFilePath licenseFilePath)
		{
			var now = dateTimeProvider.Now;
			var from = ParseFromDate(validFrom, licenseFilePath);
			var to = ParseToDate(validTo, licenseFilePath);
			// Both bounds are inclusive. now carries a time of day, while parsed bounds are at
			// midnight, so each comparison is against the start of the bound's day.
			var dateIsValid = now >= from && now <= to;

			if (!dateIsValid)
			{
				this.logger.LogLicenseIsExpired(licenseFilePath);
			}
			return dateIsValid;
		}

		/// <summary>
		/// An empty start means no lower bound (MinValue). An unparsable start logs a warning and
		/// returns MaxValue, which the current time cannot reach, so the check fails.
		/// </summary>
		private DateTime ParseFromDate(string validFrom, AbsoluteFilePath licenseFilePath)
		{
			var hasValidFrom = validFrom.Length > 0;
			if (!hasValidFrom)
			{
				return DateTime.MinValue;
			}

			DateTime validFromDate;
			var fromDateValid = DateTime.TryParseExact(validFrom, LicenseDateFormat, LicenseCulture, DateTimeStyles.None, out validFromDate);
			if (fromDateValid)
			{
				return validFromDate;
			}
			
			this.logger.LogLicenseStartOfValidityDateCouldNotBeParsed(validFrom, licenseFilePath);
			return DateTime.MaxValue;
		}

		/// <summary>
		/// Mirrors ParseFromDate: an empty end means no upper bound (MaxValue), and an unparsable
		/// end logs a warning and returns MinValue, so now &lt;= to fails.
		/// </summary>
		private DateTime ParseToDate(string validTo, AbsoluteFilePath licenseFilePath)
		{
			var hasValidTo = validTo.Length > 0;
			if (!hasValidTo)
			{
				return DateTime.MaxValue;
			}

			DateTime validToDate;
			var toDateValid = DateTime.TryParseExact(validTo, LicenseDateFormat, LicenseCulture, DateTimeStyles.None, out validToDate);
			if (toDateValid)
			{
				return validToDate;
			}

			this.logger.LogLicenseExpirationDateCouldNotBeParsed(validTo, licenseFilePath);
			return DateTime.MinValue;
		}
	}
}
