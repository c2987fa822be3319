/*
 * A name and value pair; the name is fixed after construction, while the value may change.
 */
namespace Melrotra.MasterProperties
{
	public class MasterPropertyField
	{
		public MasterPropertyField(string name, string value)
		{
			this.Name = name;
			this.Value = value;
		}

		public string Name { get; private set; }

		public string Value { get; set; }
	}
}
