// Stand-in for Aspose.Words (paid licence): only the members this project calls, working on .docx through DocumentFormat.OpenXml.
namespace Aspose.Words.Properties
{
    using System;
    using System.Globalization;
    using System.Linq;
    using DocumentFormat.OpenXml;
    using CP = DocumentFormat.OpenXml.CustomProperties;
    using VT = DocumentFormat.OpenXml.VariantTypes;

    /// <summary>The custom properties: docProps/custom.xml.</summary>
    public class CustomDocumentProperties : DocumentPropertyCollection
    {
        private const string FormatId = "{D5CDD505-2E9C-101B-9397-08002B2CF9AE}";
        private readonly Document document;

        internal CustomDocumentProperties(Document document)
        {
            this.document = document;
        }

        public override DocumentProperty this[string name]
        {
            get
            {
                var element = Root(false)?.Elements<CP.CustomDocumentProperty>()
                    .FirstOrDefault(p => string.Equals(p.Name?.Value, name, StringComparison.OrdinalIgnoreCase));
                return element == null ? null : new DocumentProperty(element.Name.Value, () => Read(element), v => Write(element, v));
            }
        }

        /// <summary>
        /// Aspose.Words also has Add overloads for int, bool, double and DateTime values; here Add
        /// takes only a string, though Write stores those types when Value is set later.
        /// </summary>
        public DocumentProperty Add(string name, string value)
        {
            var root = Root(true);
            var ids = root.Elements<CP.CustomDocumentProperty>().Select(p => p.PropertyId?.Value ?? 1).ToList();
            var element = new CP.CustomDocumentProperty { FormatId = FormatId, PropertyId = Math.Max(1, ids.Count == 0 ? 1 : ids.Max()) + 1, Name = name };
            Write(element, value);
            root.AppendChild(element);
            return this[name];
        }

        private static object Read(CP.CustomDocumentProperty element)
        {
            var value = element.FirstChild;
            switch (value)
            {
                case VT.VTBool b: return b.Text == "true" || b.Text == "1";
                case VT.VTInt32 i: return int.Parse(i.Text, CultureInfo.InvariantCulture);
                case VT.VTInteger i: return int.Parse(i.Text, CultureInfo.InvariantCulture);
                case VT.VTDouble d: return double.Parse(d.Text, CultureInfo.InvariantCulture);
                case VT.VTFloat f: return double.Parse(f.Text, CultureInfo.InvariantCulture);
                case VT.VTFileTime t: return DateTime.Parse(t.Text, CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal);
                case VT.VTDate t: return DateTime.Parse(t.Text, CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal);
                default: return value?.InnerText ?? string.Empty;
            }
        }

        private static void Write(CP.CustomDocumentProperty element, object value)
        {
            OpenXmlElement typed;
            switch (value)
            {
                case bool b:
                    typed = new VT.VTBool(b ? "true" : "false");
                    break;
                case int i:
                    typed = new VT.VTInt32(i.ToString(CultureInfo.InvariantCulture));
                    break;
                case double d:
                    typed = new VT.VTDouble(d.ToString("R", CultureInfo.InvariantCulture));
                    break;
                case DateTime t:
                    typed = new VT.VTFileTime(t.ToUniversalTime().ToString("yyyy-MM-dd'T'HH:mm:ss'Z'", CultureInfo.InvariantCulture));
                    break;
                default:
                    typed = new VT.VTLPWSTR(Convert.ToString(value, CultureInfo.InvariantCulture) ?? string.Empty);
                    break;
            }

            element.RemoveAllChildren();
            element.AppendChild(typed);
        }

        private CP.Properties Root(bool create)
        {
            var part = document.package.CustomFilePropertiesPart;
            if (part == null)
            {
                if (!create)
                {
                    return null;
                }

                part = document.package.AddCustomFilePropertiesPart();
            }

            return part.Properties ??= new CP.Properties();
        }
    }
}
