/*
 * Copies master property sets down to the field level: every set, property and field is rebuilt as
 * a new object carrying the same ids, flags, names and values. Changes made to the copies
 * afterwards, such as field values replaced by MasterPropertyMerger or properties added to a set,
 * therefore leave the source objects unchanged.
 */
using System.Collections.Generic;
using Melrotra.MasterProperties;

namespace Melrotra.Documents.MasterProperties
{
	public class MasterPropertySetCloner
	{
		/// <summary>
		/// Keeps the input order; an empty input gives an empty collection.
		/// </summary>
		public virtual IReadOnlyCollection<MasterPropertySet> DeepClone(IEnumerable<MasterPropertySet> sourceSets)
		{
			var clonedSets = new List<MasterPropertySet>();
			foreach (var masterPropertySet in sourceSets)
			{
				MasterPropertySet clonedMasterPropertySet = CloneMasterPropertySet(masterPropertySet);
				clonedSets.Add(clonedMasterPropertySet);
			}

			return clonedSets;
		}

		private static MasterPropertySet CloneMasterPropertySet(MasterPropertySet set)
		{
			var clonedProperties = new List<MasterProperty>();
			foreach (var masterProperty in set.MasterProperties)
			{
				MasterProperty clonedMasterProperty = CloneMasterProperty(masterProperty);
				clonedProperties.Add(clonedMasterProperty);
			}

			return new MasterPropertySet(set.IdName, set.Active, set.SelectedForOutput, clonedProperties);
		}

		private static MasterProperty CloneMasterProperty(MasterProperty property)
		{
			var clonedFields = new List<MasterPropertyField>();
			foreach (var masterPropertyField in property.Fields)
			{
				var clonedMasterPropertyField = new MasterPropertyField(masterPropertyField.Name, masterPropertyField.Value);
				clonedFields.Add(clonedMasterPropertyField);
			}

			return new MasterProperty(property.IdName, clonedFields);
		}
	}
}
