/*
 * A named set of master properties with an Active flag that can change later and a
 * SelectedForOutput flag fixed at construction. The properties are copied into the set's own list
 * when it is built, and that list only grows through AddMasterProperty.
 */
using System.Collections.Generic;
using System.Linq;

namespace Melrotra.MasterProperties
{
	public class MasterPropertySet
	{
		private readonly List<MasterProperty> masterProperties;

		public MasterPropertySet(string idName, bool active, bool selectedForOutput, IEnumerable<MasterProperty> masterProperties)
		{
			this.IdName = idName;
			this.Active = active;
			this.SelectedForOutput = selectedForOutput;
			this.masterProperties = masterProperties.ToList();
		}

		public virtual string IdName { get; private set; }

		public virtual bool Active { get; set; }

		public virtual bool SelectedForOutput { get; private set; }

		public virtual IEnumerable<MasterProperty> MasterProperties
		{
			get { return this.masterProperties; }
		}

		public virtual void AddMasterProperty(MasterProperty masterProperty)
		{
			this.masterProperties.Add(masterProperty);
		}
	}
}
