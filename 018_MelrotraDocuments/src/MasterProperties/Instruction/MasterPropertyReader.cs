/*
 * Turns the master property sets listed in a statement into MasterPropertySet objects, keeping
 * each set's IdName, Active and SelectedForOutput values and the statement's order. The fields of
 * every property come from SelectionAwareMasterPropertyFieldReader, which receives the same source
 * data and language for each property it is asked about.
 */
using System.Collections.Generic;
using Melrotra.Documents.Instruction;
using Melrotra.Languages;
using Melrotra.MasterProperties;

namespace Melrotra.Documents.MasterProperties.Instruction
{
	public class MasterPropertyReader
	{
		private readonly SelectionAwareMasterPropertyFieldReader selectionAwareMasterPropertyFieldReader;

		public MasterPropertyReader(SelectionAwareMasterPropertyFieldReader selectionAwareMasterPropertyFieldReader)
		{
			this.selectionAwareMasterPropertyFieldReader = selectionAwareMasterPropertyFieldReader;
		}

		/// <summary>
		/// The result is built into a list during the call, not lazily, so the field reader runs
		/// once for each property on every call; a statement with no sets yields an empty list.
		/// </summary>
		public virtual IEnumerable<MasterPropertySet> Read(IStatement statement, IEnumerable<IMasterPropertySourceData> masterPropertyDatabasesData, Language language)
		{
			var readMasterPropertySets = new List<MasterPropertySet>();
			foreach (InstructionMasterPropertySet instructionMasterPropertySet in statement.MasterPropertySets)
			{
				var masterPropertySet = new MasterPropertySet(
					instructionMasterPropertySet.IdName,
					instructionMasterPropertySet.Active,
					instructionMasterPropertySet.SelectedForOutput,
					GetMasterPropertiesFrom(instructionMasterPropertySet, masterPropertyDatabasesData, language));

				readMasterPropertySets.Add(masterPropertySet);
			}

			return readMasterPropertySets;
		}

		/// <summary>
		/// Keeps the property order of the instruction set, and a set with no properties yields an
		/// empty list.
		/// </summary>
		private IEnumerable<MasterProperty> GetMasterPropertiesFrom(InstructionMasterPropertySet instructionMasterPropertySet, IEnumerable<IMasterPropertySourceData> masterPropertyDatabasesData, Language language)
		{
			var readMasterProperties = new List<MasterProperty>();
			foreach (InstructionMasterProperty instructionMasterProperty in instructionMasterPropertySet.MasterProperties)
			{
				var masterProperty = new MasterProperty(
					instructionMasterProperty.IdName,
					this.selectionAwareMasterPropertyFieldReader.ReadFor(instructionMasterProperty, masterPropertyDatabasesData, language));

				readMasterProperties.Add(masterProperty);
			}

			return readMasterProperties;
		}
	}
}
