// Stand-in for Aspose.Words (paid licence): only the members this project calls, working on .docx through DocumentFormat.OpenXml.
namespace Aspose.Words
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using W = DocumentFormat.OpenXml.Wordprocessing;

    public enum StyleType
    {
        Paragraph,
        Character,
        Table,
        List,
    }

    /// <summary>A style of the styles part (w:style).</summary>
    public class Style
    {
        internal readonly W.Style element;
        internal readonly Document document;

        internal Style(Document document, W.Style element)
        {
            this.document = document;
            this.element = element;
        }

        /// <summary>
        /// Name is read-only here; Aspose.Words lets a style's name be set.
        /// </summary>
        public string Name => element.StyleName?.Val?.Value ?? element.StyleId?.Value;

        public StyleType Type
        {
            get
            {
                var type = element.Type;
                if (type == null || !type.HasValue)
                {
                    return StyleType.Paragraph;
                }

                return type.Value == W.StyleValues.Character ? StyleType.Character
                    : type.Value == W.StyleValues.Table ? StyleType.Table
                    : type.Value == W.StyleValues.Numbering ? StyleType.List
                    : StyleType.Paragraph;
            }
        }

        public Font Font => Font.ForStyle(this);

        internal string Id => element.StyleId?.Value;

        internal bool IsDefault => element.Default != null && element.Default.Value;
    }

    public class StyleCollection : IEnumerable<Style>
    {
        private readonly Document document;

        internal StyleCollection(Document document)
        {
            this.document = document;
        }

        /// <summary>The style with this name (compared without case, as Word does), or null.</summary>
        public Style this[string name]
        {
            get
            {
                // This stub matches names without regard to case and never creates a style, while
                // Aspose.Words matches with case and creates a built-in style that is asked for by
                // its English name but not yet present.
                var element = Elements.FirstOrDefault(s => string.Equals(s.StyleName?.Val?.Value, name, StringComparison.OrdinalIgnoreCase));
                return element == null ? null : Wrap(element);
            }
        }

        public Style Add(StyleType type, string name)
        {
            if (this[name] != null)
            {
                throw new ArgumentException($"A style named '{name}' already exists.");
            }

            var element = new W.Style(new W.StyleName { Val = name })
            {
                Type = type == StyleType.Character ? W.StyleValues.Character
                    : type == StyleType.Table ? W.StyleValues.Table
                    : type == StyleType.List ? W.StyleValues.Numbering
                    : W.StyleValues.Paragraph,
                StyleId = UniqueId(name),
                CustomStyle = true,
            };
            if (type == StyleType.Character)
            {
                var defaultFont = Default(StyleType.Character);
                if (defaultFont != null)
                {
                    element.AppendChild(new W.BasedOn { Val = defaultFont.Id });
                }
            }

            document.StylesRoot().AppendChild(element);
            return Wrap(element);
        }

        public IEnumerator<Style> GetEnumerator() => Elements.Select(Wrap).ToList().GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

        internal IEnumerable<W.Style> Elements => document.StylesRoot().Elements<W.Style>();

        internal Style ById(string id)
        {
            var element = ElementById(id);
            return element == null ? null : Wrap(element);
        }

        internal W.Style ElementById(string id) => id == null ? null : Elements.FirstOrDefault(s => s.StyleId?.Value == id);

        /// <summary>The default style of a type (w:default="1"), created for paragraphs and characters when missing.</summary>
        internal Style Default(StyleType type)
        {
            var xmlType = type == StyleType.Character ? W.StyleValues.Character : W.StyleValues.Paragraph;
            var element = Elements.FirstOrDefault(s => s.Type != null && s.Type.Value == xmlType && s.Default != null && s.Default.Value);
            if (element == null && (type == StyleType.Paragraph || type == StyleType.Character))
            {
                var name = type == StyleType.Paragraph ? "Normal" : "Default Paragraph Font";
                element = new W.Style(new W.StyleName { Val = name }) { Type = xmlType, Default = true, StyleId = UniqueId(name) };
                document.StylesRoot().AppendChild(element);
            }

            return element == null ? null : Wrap(element);
        }

        /// <summary>The style with this id and the styles it is based on, nearest first.</summary>
        internal IEnumerable<W.Style> Chain(string id)
        {
            for (var depth = 0; id != null && depth < 20; depth++)
            {
                var element = ElementById(id);
                if (element == null)
                {
                    yield break;
                }

                yield return element;
                id = element.BasedOn?.Val?.Value;
            }
        }

        internal string UniqueId(string name)
        {
            var baseId = new string((name ?? "Style").Where(char.IsLetterOrDigit).ToArray());
            if (baseId.Length == 0)
            {
                baseId = "Style";
            }

            var id = baseId;
            for (var i = 1; ElementById(id) != null; i++)
            {
                id = baseId + i.ToString(CultureInfo.InvariantCulture);
            }

            return id;
        }

        internal Style Wrap(W.Style element)
        {
            if (!document.styleCache.TryGetValue(element, out var style))
            {
                style = new Style(document, element);
                document.styleCache[element] = style;
            }

            return style;
        }
    }
}
