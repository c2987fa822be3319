/*
 * Merges source master property sets into target sets on three levels, matching sets and
 * properties by IdName and fields by Name, adding whatever the target lacks and overwriting field
 * values it already has. Matched target objects are changed in place and only the outer list is
 * new, so callers that need the target untouched must pass copies. Unmatched source objects are
 * added by reference, not copied.
 */
using System.Collections.Generic;
using System.Linq;
using Melrotra.MasterProperties;

namespace Melrotra.Documents.MasterProperties.Merging
{
	public class MasterPropertyMerger : IMasterPropertyMerger
	{
		public IEnumerable<MasterPropertySet> Merge(IEnumerable<MasterPropertySet> mergeSource, IEnumerable<MasterPropertySet> mergeTarget)
		{
			// Copying the target into a list lets new sets be appended without changing the
			// caller's sequence, although the sets inside it are shared.
			List<MasterPropertySet> currentMasterPropertySets = mergeTarget.ToList();
			foreach (MasterPropertySet masterPropertySetToMerge in mergeSource)
			{
				AddOrMergeMasterPropertySet(masterPropertySetToMerge, currentMasterPropertySets);
			}

			return currentMasterPropertySets;
		}

		private static void AddOrMergeMasterPropertySet(MasterPropertySet masterPropertySetToMerge, IList<MasterPropertySet> currentMasterPropertySets)
		{
			// SingleOrDefault throws InvalidOperationException if the current list holds two sets
			// with this IdName, and the comparison is case-sensitive. Because added sets join the
			// list, a second source set with the same IdName merges into the first one added,
			// mutating that source object.
			MasterPropertySet matchingMasterPropertySet = currentMasterPropertySets.SingleOrDefault(x => x.IdName == masterPropertySetToMerge.IdName);
			if (matchingMasterPropertySet != null)
			{
				foreach (MasterProperty masterPropertyToMerge in masterPropertySetToMerge.MasterProperties)
				{
					AddOrMergeMasterProperty(masterPropertyToMerge, matchingMasterPropertySet);
				}
			}
			else
			{
				currentMasterPropertySets.Add(masterPropertySetToMerge);
			}			
		}

		private static void AddOrMergeMasterProperty(MasterProperty masterPropertyToMerge, MasterPropertySet masterPropertySet)
		{
			MasterProperty matchingMasterProperty = masterPropertySet.MasterProperties.SingleOrDefault(x => x.IdName == masterPropertyToMerge.IdName);
			if (matchingMasterProperty != null)
			{
				foreach (MasterPropertyField masterPropertyFieldToMerge in masterPropertyToMerge.Fields)
				{
					AddOrMergeMasterPropertyField(masterPropertyFieldToMerge, matchingMasterProperty);
				}
			}
			else
			{
				masterPropertySet.AddMasterProperty(masterPropertyToMerge);
			}
		}

		private static void AddOrMergeMasterPropertyField(MasterPropertyField masterPropertyFieldToMerge, MasterProperty matchingMasterProperty)
		{
			MasterPropertyField matchingMasterPropertyField = matchingMasterProperty.Fields.SingleOrDefault(x => x.Name == masterPropertyFieldToMerge.Name);
			if (matchingMasterPropertyField != null)
			{
				// The source wins: a target field Color = red merged with a source field Color =
				// blue ends as blue.
				matchingMasterPropertyField.Value = masterPropertyFieldToMerge.Value;
			}
			else
			{
				matchingMasterProperty.AddField(masterPropertyFieldToMerge);
			}
		}
	}
}
