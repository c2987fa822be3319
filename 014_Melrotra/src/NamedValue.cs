/*
 * Pairs a name with a string value; both are set by the constructor and have private setters.
 */
namespace Melrotra
{
    public class NamedValue
    {
        public NamedValue(string name, string value)
        {
            this.Name = name;
            this.Value = value;
        }

        public string Name { get; private set; }

        public string Value { get; private set; }
    }
}
