/*
 * Produces the fields of one master property from an instruction, either copied from fields
 * written in the instruction or looked up in master property source data. For a lookup, the first
 * source whose IdNames lists the property is searched for records having a field whose name equals
 * Where and whose value equals Is. Only the first such record is used, and each of its field
 * values is swapped for a translation when one exists for the record's DataId, the field name and
 * the language's LCID. Zero or several matches are logged at debug level rather than treated as
 * errors.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Melrotra.Documents.Instruction;
using Melrotra.Languages;
using Melrotra.Logging;
using Melrotra.MasterProperties;

namespace Melrotra.Documents.MasterProperties.Instruction
{
	public class SelectionAwareMasterPropertyFieldReader
	{
		private readonly ILogger logger;

		public SelectionAwareMasterPropertyFieldReader(ILogger logger)
		{
			this.logger = logger;
		}

		/// <summary>
		/// Explicit fields take precedence over the selection criterion, so Where and Is are
		/// ignored when the instruction carries any field; with neither, the result is empty.
		/// </summary>
		public virtual IEnumerable<MasterPropertyField> ReadFor(InstructionMasterProperty instructionMasterProperty, IEnumerable<IMasterPropertySourceData> masterPropertyDatabasesData, Language language)
		{
			if (HasFields(instructionMasterProperty))
			{
				return GetFieldsFrom(instructionMasterProperty);
			}

			if (SelectionCriterionIsSet(instructionMasterProperty))
			{
				return GetFieldsFromSourceFor(instructionMasterProperty, masterPropertyDatabasesData, language);
			}

			return Enumerable.Empty<MasterPropertyField>();
		}

		private static IEnumerable<MasterPropertyField> GetFieldsFrom(InstructionMasterProperty instructionMasterProperty)
		{
			return instructionMasterProperty.Fields.Select(field => new MasterPropertyField(field.Name, field.Value)).ToList();
		}

		private IEnumerable<MasterPropertyField> GetFieldsFromSourceFor(InstructionMasterProperty instructionMasterProperty, IEnumerable<IMasterPropertySourceData> masterPropertyDatabasesData, Language language)
		{
			var fields = new List<MasterPropertyField>();

			// First throws InvalidOperationException when no source lists the property's IdName;
			// when several do, the earliest one in the sequence is used.
			IMasterPropertySourceData matchingMasterPropertySourceData = masterPropertyDatabasesData.First(x => x.IdNames.Contains(instructionMasterProperty.IdName));

			// Materialised into a list so that Any and the later Count do not enumerate the
			// records again.
			IReadOnlyCollection<MasterPropertyRecordSourceData> matchingFieldRecords = FindMatchingRecordsFromMasterPropertySource(instructionMasterProperty, matchingMasterPropertySourceData);
			if (matchingFieldRecords.Any())
			{
				// The translations are copied into a list once here instead of being re-enumerated
				// for every field of the record.
				ReadFirstMatchingRecords(instructionMasterProperty, matchingFieldRecords, fields, matchingMasterPropertySourceData.TranslatedValues.ToList(), language);
			}
			else
			{
				LogThatNoRecordMatches(instructionMasterProperty);
			}

			return fields;
		}

		private static IReadOnlyCollection<MasterPropertyRecordSourceData> FindMatchingRecordsFromMasterPropertySource(InstructionMasterProperty instructionMasterProperty, IMasterPropertySourceData matchingMasterPropertySourceData)
		{
			return matchingMasterPropertySourceData.RecordsWithDataId.Where(row => FieldSourceDataMatchesCriteria(row.Fields, instructionMasterProperty)).ToList();
		}

		private static bool FieldSourceDataMatchesCriteria(IEnumerable<NamedValue> row, InstructionMasterProperty instructionMasterProperty)
		{
			// Name and value must belong to the same field, compared case-insensitively: with
			// Where "Color" and Is "red", a record holding Color = RED matches, but one holding
			// Name = red and Color = blue does not.
			return row.Any(field => field.Name.EqualsIgnoringCaseCultureInvariant(instructionMasterProperty.Where) && field.Value.EqualsIgnoringCaseCultureInvariant(instructionMasterProperty.Is));
		}

		private void ReadFirstMatchingRecords(InstructionMasterProperty instructionMasterProperty, IReadOnlyCollection<MasterPropertyRecordSourceData> matchingFieldRecords, ICollection<MasterPropertyField> masterPropertyFields, IReadOnlyCollection<TranslatedMasterPropertyFieldSourceData> translatedValues, Language language)
		{
			// Later matches are dropped and only counted for the log message.
			MasterPropertyRecordSourceData firstMatchingFieldRecord = matchingFieldRecords.First();
			foreach (NamedValue row in firstMatchingFieldRecord.Fields)
			{
				string fieldName = row.Name;
				TranslatedMasterPropertyFieldSourceData translatedValue = GetTranslatedValueIfExists(translatedValues, language, firstMatchingFieldRecord, fieldName);
				// Falls back to the record's own value when no translation fits, so untranslated
				// fields still appear.
				var fieldValue = translatedValue != null ? translatedValue.TranslatedValue : row.Value;
				masterPropertyFields.Add(new MasterPropertyField(fieldName, fieldValue));
			}

			LogIfMoreThanOneRecordMatches(instructionMasterProperty, matchingFieldRecords.Count);
		}

		private static TranslatedMasterPropertyFieldSourceData GetTranslatedValueIfExists(IReadOnlyCollection<TranslatedMasterPropertyFieldSourceData> translatedValues, Language language, MasterPropertyRecordSourceData masterPropertyRecordSourceData, string name)
		{
			// Unlike the Where and Is match, the field name is compared case-sensitively; the LCID
			// is written with invariant digits, so en-US gives "1033".
			return translatedValues.FirstOrDefault(x => x.DataId == masterPropertyRecordSourceData.DataId 
			                                            && x.FieldName == name && x.Lcid == language.CultureInfo.LCID.ToString(CultureInfo.InvariantCulture));
		}

		private static bool HasFields(InstructionMasterProperty instructionMasterProperty)
		{
			return instructionMasterProperty.Fields.Any();
		}

		private static bool SelectionCriterionIsSet(InstructionMasterProperty instructionMasterProperty)
		{
			// Both parts are required: a Where without an Is, or the reverse, yields no fields.
			return !String.IsNullOrEmpty(instructionMasterProperty.Is) && !String.IsNullOrEmpty(instructionMasterProperty.Where);
		}

		private void LogIfMoreThanOneRecordMatches(InstructionMasterProperty instructionMasterProperty, int numberOfMatchingRecords)
		{
			if (numberOfMatchingRecords > 1)
			{
				this.logger.LogThatMoreThanOneRecordMatches(instructionMasterProperty, numberOfMatchingRecords);
			}
		}

		private void LogThatNoRecordMatches(InstructionMasterProperty instructionMasterProperty)
		{
			this.logger.LogThatNoRecordMatches(instructionMasterProperty);
		}
	}

	/// <summary>
	/// Logging helpers that put the property IdName and its Where and Is clauses into the debug
	/// messages.
	/// </summary>
	public static class SelectionAwareMasterPropertyLogExtensionMethods
	{
		public static void LogThatMoreThanOneRecordMatches(this ILogger logger, InstructionMasterProperty instructionMasterProperty, int numberOfMatchingRecords)
		{
			logger.Debug("`{0}` entries for master property `{1}` with where clause `{2}` and is clause `{3}` found.", numberOfMatchingRecords, instructionMasterProperty.IdName, instructionMasterProperty.Where, instructionMasterProperty.Is);
		}

		public static void LogThatNoRecordMatches(this ILogger logger, InstructionMasterProperty instructionMasterProperty)
		{
			logger.Debug("No entries for master property `{0}` with where clause `{1}` and is clause `{2}` found.", instructionMasterProperty.IdName, instructionMasterProperty.Where, instructionMasterProperty.Is);
		}
	}
}
