/*
 * Describes one entry of a document property profile and renders it as a self-closing element
 * named after ItemType, with name and field attributes followed by the trimmed format tag.
 */
namespace Melrotra.Documents.DocumentDefinition
{
    public class DocumentPropertyProfileItem
    {
        public DocumentPropertyProfileItem(string itemType, string name, string field, string formatTag)
        {
            ItemType = itemType;
            Name = name;
            Field = field;
            FormatTag = formatTag;
        }

        private const string KeyPattern = "{0}.{1}";
        private const string XmlPattern = "<{0} name=\"{1}\" field=\"{2}\" {3}/>";

        public virtual string ItemType { get; private set; }
        public virtual string Name { get; private set; }
        public virtual string Field { get; private set; }
        public virtual string FormatTag { get; private set; }

        public virtual string Key { get { return string.Format(KeyPattern, ItemType, Name); } }

        public virtual string Xml { get { return string.Format(XmlPattern, ItemType, Name, Field, FormatTagPlain()); } }

        public virtual string FormatTagPlain()
        {
            if (string.IsNullOrWhiteSpace(FormatTag))
            {
                return string.Empty;
            }
            // Keeps the text after the first space minus the last three characters, so "<f a=1 />"
            // gives "a=1"; with no space IndexOf gives -1, so only the last three characters are
            // cut.
            var pos = FormatTag.IndexOf(" ") + 1;
            var leng = FormatTag.Length - pos - 3;
            return FormatTag.Substring(pos, leng);
        }

        public virtual bool HasSameKey(string itemType, string name)
        {
            return string.Format(KeyPattern, itemType, name) == Key;
        }
    }
}
