/*
 * Models a document property profile and renders it as XML text. Key builds the opening profile
 * tag from type, UID and sameAsDefault. Xml appends an optional extra tag, each item's Xml and the
 * closing tag, and GetFieldList joins the items' fields. Values are inserted into the patterns as
 * given.
 */
namespace Melrotra.Documents.DocumentDefinition
{
    using System.Collections.Generic;

    public class DocumentPropertyProfile
    {
        public DocumentPropertyProfile(string type, string uid, string sameAsDefault)
        {
            Type = type;
            UID = uid;
            SameAsDefault = sameAsDefault;
            Items = new List<DocumentPropertyProfileItem>();
        }

        private const string KeyPattern = "<profile type=\"{0}\" UID=\"{1}\" sameAsDefault=\"{2}\">";
        private const string EndTag = "</profile>";
        private const string FieldListSeparatorCharacter = "|";

        public virtual string Type { get; private set; }
        public virtual string UID { get; private set; }
        public virtual string SameAsDefault { get; private set; }

        /// <summary>
        /// For type "A", UID "7" and sameAsDefault "true" the key is &lt;profile type="A" UID="7"
        /// sameAsDefault="true"&gt;.
        /// </summary>
        public virtual string Key { get { return string.Format(KeyPattern, Type, UID, SameAsDefault); } }

        public virtual IList<DocumentPropertyProfileItem> Items { get; private set; }

        public virtual bool HasSameKey(string type, string uid, string sameAsDefault)
        {
            // Two profiles match when they produce the same opening tag, which compares all three
            // values at once.
            return string.Format(KeyPattern, type, uid, sameAsDefault) == Key;
        }

        public virtual string Xml(string additionalTag = "")
        {
            string items = string.Empty;
            foreach (DocumentPropertyProfileItem item in Items)
            {
                items = items + item.Xml;
            }
            // With no items the result is just the opening tag, the extra tag and the closing tag.
            return Key + additionalTag + items + EndTag;
        }

        public virtual void AddItem(string itemType, string name, string field, string formatTag)
        {
            Items.Add(new DocumentPropertyProfileItem(itemType, name, field, formatTag));
        }

        public virtual string GetFieldList()
        {
            string fieldList = string.Empty;
            foreach (DocumentPropertyProfileItem item in Items)
            {
                // The list is wrapped in separators so that only a whole listed field matches,
                // for example "Na" after "Name|x" is kept because "|Name|x|" contains no "|Na|".
                if ((FieldListSeparatorCharacter + fieldList + FieldListSeparatorCharacter)
                    .IndexOf(FieldListSeparatorCharacter + item.Field + FieldListSeparatorCharacter) >= 0)
                {
                    continue;
                }
                // Fields keep the order of their first appearance, with no separator before the
                // first one; items Name, Date, Name give "Name|Date".
                if (string.IsNullOrEmpty(fieldList)) fieldList = fieldList + item.Field;
                else fieldList = fieldList + FieldListSeparatorCharacter + item.Field;
            }
            return fieldList;
        }
    }
}
