// Stand-in for Aspose.Words (paid licence): only the members this project calls, working on .docx through DocumentFormat.OpenXml.
namespace Aspose.Words
{
    using System;
    using System.Collections;
    using System.Linq;
    using Aspose.Words.Internal;
    using W = DocumentFormat.OpenXml.Wordprocessing;

    /// <summary>The document variables (w:docVars in the settings part); enumerates DictionaryEntry(name, value).</summary>
    public class VariableCollection : IEnumerable
    {
        private readonly Document document;

        internal VariableCollection(Document document)
        {
            this.document = document;
        }

        public int Count => Variables(false)?.Elements<W.DocumentVariable>().Count() ?? 0;

        /// <summary>The value of the variable, null when there is none; setting adds or replaces it.</summary>
        public string this[string name]
        {
            get => Find(name)?.Val?.Value;
            set
            {
                var variable = Find(name);
                if (variable == null)
                {
                    Variables(true).AppendChild(new W.DocumentVariable { Name = name, Val = value ?? string.Empty });
                }
                else
                {
                    variable.Val = value ?? string.Empty;
                }
            }
        }

        public bool Contains(string name) => Find(name) != null;

        public void Remove(string name)
        {
            var variable = Find(name);
            if (variable == null)
            {
                return;
            }

            var parent = variable.Parent;
            variable.Remove();
            if (parent != null && !parent.HasChildren)
            {
                parent.Remove();
            }
        }

        public IEnumerator GetEnumerator()
            => (Variables(false)?.Elements<W.DocumentVariable>() ?? Enumerable.Empty<W.DocumentVariable>())
                .Select(v => new DictionaryEntry(v.Name?.Value, v.Val?.Value)).ToList().GetEnumerator();

        private W.DocumentVariable Find(string name)
            => Variables(false)?.Elements<W.DocumentVariable>().FirstOrDefault(v => string.Equals(v.Name?.Value, name, StringComparison.OrdinalIgnoreCase));

        private W.DocumentVariables Variables(bool create)
        {
            var settings = document.Settings(create);
            var variables = settings?.GetFirstChild<W.DocumentVariables>();
            if (variables == null && create)
            {
                variables = new W.DocumentVariables();
                XmlOrder.Insert(settings, variables, XmlOrder.Settings);
            }

            return variables;
        }
    }
}
