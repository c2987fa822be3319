// Stand-in for Aspose.Words (paid licence): only the members this project calls, working on .docx through DocumentFormat.OpenXml.
namespace Aspose.Words.Internal
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using System.Text;
    using Aspose.Words.Fields;
    using W = DocumentFormat.OpenXml.Wordprocessing;

    /// <summary>
    /// Evaluates DOCPROPERTY and DOCVARIABLE fields: the field result becomes the value of the
    /// document property or variable (Word's error text when it is missing). Other fields keep
    /// their results.
    /// </summary>
    internal static class FieldUpdater
    {
        /// <summary>
        /// In this stub only DOCPROPERTY and DOCVARIABLE fields get new results, whereas
        /// Aspose.Words also updates most other field types, such as dates, page references and
        /// formulas, which keep their old results here.
        /// </summary>
        public static void Update(Document document)
        {
            foreach (var start in document.Descendants().OfType<FieldStart>().ToList())
            {
                var field = Field.FromStart(start);
                // A field with another field nested in its code is skipped here, while
                // Aspose.Words evaluates the inner field first.
                if (field == null || field.HasNestedFieldInCode)
                {
                    continue;
                }

                var arguments = Tokenize(field.Code);
                if (arguments.Count == 0)
                {
                    continue;
                }

                var kind = arguments[0].ToUpperInvariant();
                string value;
                if (kind == "DOCPROPERTY")
                {
                    value = Property(document, arguments.Count > 1 ? arguments[1] : string.Empty);
                }
                else if (kind == "DOCVARIABLE")
                {
                    value = arguments.Count > 1 ? document.Variables[arguments[1]] ?? "Error! No document variable supplied." : "Error! No document variable supplied.";
                }
                else
                {
                    continue;
                }

                Format(arguments, ref value);
                SetResult(document, field, value);
            }
        }

        private static string Property(Document document, string name)
        {
            var property = document.BuiltInDocumentProperties[name] ?? document.CustomDocumentProperties[name];
            if (property == null)
            {
                return "Error! Unknown document property name.";
            }

            var value = property.Value;
            return value is DateTime date ? date.ToString(CultureInfo.CurrentCulture) : property.ToString();
        }

        /// <summary>
        /// Only the \* Upper and \* Lower switches are applied, whereas Aspose.Words also honours
        /// other switches such as \* Caps and numeric or date pictures.
        /// </summary>
        private static void Format(List<string> arguments, ref string value)
        {
            for (var i = 2; i + 1 < arguments.Count; i++)
            {
                if (arguments[i] == "\\*")
                {
                    var format = arguments[i + 1].ToUpperInvariant();
                    if (format == "UPPER")
                    {
                        value = value.ToUpper(CultureInfo.CurrentCulture);
                    }
                    else if (format == "LOWER")
                    {
                        value = value.ToLower(CultureInfo.CurrentCulture);
                    }
                }
            }
        }

        private static void SetResult(Document document, Field field, string value)
        {
            var codeRun = NodesAfter(field.Start).TakeWhile(n => n != field.Separator && n != field.End).OfType<Run>().FirstOrDefault();
            var separator = field.Separator;
            if (separator == null)
            {
                separator = new FieldSeparator(document) { rPr = (W.RunProperties)field.End.rPr?.CloneNode(true) };
                field.End.parent.InsertBefore(separator, field.End);
            }

            Bookmark.ReplaceBetween(separator, field.End, value, codeRun?.rPr);
        }

        private static IEnumerable<Node> NodesAfter(Node node)
        {
            for (var n = node.NextInDocument(); n != null; n = n.NextInDocument())
            {
                yield return n;
            }
        }

        /// <summary>Splits a field code into words; quoted parts are one word without the quotes.</summary>
        private static List<string> Tokenize(string code)
        {
            var tokens = new List<string>();
            var current = new StringBuilder();
            var quoted = false;
            var hasToken = false;
            foreach (var c in code)
            {
                if (c == '"')
                {
                    quoted = !quoted;
                    hasToken = true;
                }
                else if (char.IsWhiteSpace(c) && !quoted)
                {
                    if (hasToken)
                    {
                        tokens.Add(current.ToString());
                        current.Clear();
                        hasToken = false;
                    }
                }
                else
                {
                    current.Append(c);
                    hasToken = true;
                }
            }

            if (hasToken)
            {
                tokens.Add(current.ToString());
            }

            return tokens;
        }
    }
}
