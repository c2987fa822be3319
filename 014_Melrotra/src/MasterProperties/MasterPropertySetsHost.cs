/*
 * Holds the master property sets and picks the one in effect. Assigning MasterPropertySets marks a
 * set active when any of its fields says so. ActiveSet then prefers an active set selected for
 * output, then any active set, then the first set.
 */
using System.Collections.Generic;
using System.Linq;

namespace Melrotra.MasterProperties
{
	public class MasterPropertySetsHost : IActiveMasterProperties, IMasterPropertySetsHost, IActiveMasterPropertySet
	{
		private IEnumerable<MasterPropertySet> masterPropertySets;

		public MasterPropertySetsHost()
		{
			this.MasterPropertySets = new List<MasterPropertySet>();
		}

		public IEnumerable<MasterPropertySet> MasterPropertySets
		{
			get { return this.masterPropertySets; }
			set
			{
				this.masterPropertySets = value;
				foreach (var masterPropertySet in value)
				{
					// A field named RECIPIENTACTIVE in any casing with the exact value "-1" marks
					// its set active. Sets without such a field keep their current Active flag,
					// which this setter does not reset to false.
					if (masterPropertySet.MasterProperties.Any(x => x.Fields.Any(y => y.Name.ToUpper() == "RECIPIENTACTIVE" && y.Value == @"-1")))
					{
						{
							masterPropertySet.Active = true;
						}
					}
				}
			}
		}

		public MasterPropertySet ActiveSet
		{
			get { return this.GetActiveOrFirstMasterPropertySet(); }
		}

		public IEnumerable<MasterProperty> MasterPropertyValues
		{
			get
			{
				var masterPropertySet = this.ActiveSet;
				// ActiveSet is null when there are no sets, and that case gives an empty sequence.
				return masterPropertySet == null ? Enumerable.Empty<MasterProperty>() : masterPropertySet.MasterProperties;
			}
		}

		private MasterPropertySet GetActiveOrFirstMasterPropertySet()
		{
			var activeMasterPropertySets = this.MasterPropertySets.Where(x => x.Active);
			var selectedForOutput = activeMasterPropertySets.FirstOrDefault(s => s.SelectedForOutput)
				?? activeMasterPropertySets.FirstOrDefault();
			return selectedForOutput ?? this.MasterPropertySets.FirstOrDefault();
		}
	}
}
