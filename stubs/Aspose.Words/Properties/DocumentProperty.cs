// Stand-in for Aspose.Words (paid licence): only the members this project calls, working on .docx through DocumentFormat.OpenXml.
namespace Aspose.Words.Properties
{
    using System;
    using System.Globalization;

    public class DocumentProperty
    {
        private readonly Func<object> getter;
        private readonly Action<object> setter;

        internal DocumentProperty(string name, Func<object> getter, Action<object> setter)
        {
            Name = name;
            this.getter = getter;
            this.setter = setter;
        }

        public string Name { get; }

        public object Value
        {
            get => getter();
            set => setter(value);
        }

        /// <summary>The value as text.</summary>
        public override string ToString() => Convert.ToString(getter(), CultureInfo.CurrentCulture) ?? string.Empty;
    }

    public abstract class DocumentPropertyCollection
    {
        internal DocumentPropertyCollection()
        {
        }

        /// <summary>The property with this name (compared without case), or null.</summary>
        public abstract DocumentProperty this[string name] { get; }

        public bool Contains(string name) => this[name] != null;
    }
}
