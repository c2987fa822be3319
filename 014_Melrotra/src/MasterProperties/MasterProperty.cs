/*
 * A named property holding a list of fields. The constructor copies the given fields into its own
 * list, and AddField appends to that list, so later changes to the source sequence do not show up
 * here.
 */
using System.Collections.Generic;
using System.Linq;

namespace Melrotra.MasterProperties
{
	public class MasterProperty
	{
		private readonly List<MasterPropertyField> fields;

		public MasterProperty(string idName, IEnumerable<MasterPropertyField> masterPropertyFields)
		{
			this.IdName = idName;
			this.fields = masterPropertyFields.ToList();
		}

		public virtual string IdName { get; private set; }

		public virtual IEnumerable<MasterPropertyField> Fields
		{
			get { return this.fields; }
		}

		public virtual void AddField(MasterPropertyField field)
		{
			this.fields.Add(field);
		}
	}
}
