// Stand-in for Aspose.Words (paid licence): only the members this project calls, working on .docx through DocumentFormat.OpenXml.
namespace Aspose.Words.Fields
{
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;
    using W = DocumentFormat.OpenXml.Wordprocessing;

    public enum FieldType
    {
        /// <summary>
        /// This stub's FieldType has only the three form field types, numbered from zero in order.
        /// In Aspose.Words the enum covers all field types, and these three have other numeric
        /// values, so code that stores or compares the numbers behaves differently.
        /// </summary>
        FieldFormTextInput,
        FieldFormDropDown,
        FieldFormCheckBox,
    }

    /// <summary>A legacy form field: a field whose start carries w:ffData.</summary>
    public class FormField
    {
        private readonly W.FormFieldData data;

        internal FormField(W.FormFieldData data)
        {
            this.data = data;
        }

        public FieldType Type => data.GetFirstChild<W.DropDownListFormField>() != null ? FieldType.FieldFormDropDown
            : data.GetFirstChild<W.CheckBox>() != null ? FieldType.FieldFormCheckBox
            : FieldType.FieldFormTextInput;

        public string TextInputDefault => data.GetFirstChild<W.TextInput>()?.GetFirstChild<W.DefaultTextBoxFormFieldString>()?.Val?.Value ?? string.Empty;

        public IEnumerable<string> DropDownItems
            => data.GetFirstChild<W.DropDownListFormField>()?.Elements<W.ListEntryFormField>().Select(e => e.Val?.Value ?? string.Empty).ToList()
               ?? new List<string>();
    }

    public class FormFieldCollection : IEnumerable<FormField>
    {
        private readonly Node node;

        internal FormFieldCollection(Node node)
        {
            this.node = node;
        }

        public IEnumerator<FormField> GetEnumerator()
        {
            var starts = node is CompositeNode c ? c.Descendants().OfType<FieldStart>() : new[] { node as FieldStart }.Where(s => s != null);
            return starts.Select(s => s.fldChar.GetFirstChild<W.FormFieldData>()).Where(d => d != null)
                .Select(d => new FormField(d)).ToList().GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
