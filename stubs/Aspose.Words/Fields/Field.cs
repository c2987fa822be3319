// Stand-in for Aspose.Words (paid licence): only the members this project calls, working on .docx through DocumentFormat.OpenXml.
namespace Aspose.Words.Fields
{
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;

    /// <summary>A field: its start, separator (may be missing) and end, and its code.</summary>
    public class Field
    {
        private Field(FieldStart start, FieldSeparator separator, FieldEnd end, string code, bool hasNestedFieldInCode)
        {
            Start = start;
            Separator = separator;
            End = end;
            Code = code;
            HasNestedFieldInCode = hasNestedFieldInCode;
        }

        public FieldStart Start { get; }

        public FieldEnd End { get; }

        internal FieldSeparator Separator { get; }

        internal string Code { get; }

        internal bool HasNestedFieldInCode { get; }

        /// <summary>Finds the separator and end of the field that begins at start; null when it is not closed.</summary>
        internal static Field FromStart(FieldStart start)
        {
            var depth = 0;
            var nested = false;
            FieldSeparator separator = null;
            var code = new StringBuilder();
            for (var node = start.NextInDocument(); node != null; node = node.NextInDocument())
            {
                if (node is FieldStart)
                {
                    depth++;
                    nested |= separator == null;
                }
                else if (node is FieldEnd end)
                {
                    if (depth == 0)
                    {
                        return new Field(start, separator, end, code.ToString(), nested);
                    }

                    depth--;
                }
                else if (node is FieldSeparator fieldSeparator && depth == 0)
                {
                    separator ??= fieldSeparator;
                }
                else if (node is Run run && depth == 0 && separator == null)
                {
                    code.Append(run.Text);
                }
            }

            return null;
        }
    }

    public class FieldCollection : IEnumerable<Field>
    {
        private readonly Node node;

        internal FieldCollection(Node node)
        {
            this.node = node;
        }

        public int Count => Items().Count();

        public IEnumerator<Field> GetEnumerator() => Items().ToList().GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

        private IEnumerable<Field> Items()
        {
            var starts = node is CompositeNode c ? c.Descendants().OfType<FieldStart>() : new[] { node as FieldStart }.Where(s => s != null);
            return starts.Select(Field.FromStart).Where(f => f != null);
        }
    }
}
