// Stand-in for Aspose.Words (paid licence): only the members this project calls, working on .docx through DocumentFormat.OpenXml.
namespace Aspose.Words.Properties
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using DocumentFormat.OpenXml;
    using AP = DocumentFormat.OpenXml.ExtendedProperties;

    /// <summary>The built-in properties: docProps/core.xml (package properties) and docProps/app.xml.</summary>
    public class BuiltInDocumentProperties : DocumentPropertyCollection
    {
        private readonly Document document;
        private readonly Dictionary<string, Tuple<Func<object>, Action<object>>> properties;

        internal BuiltInDocumentProperties(Document document)
        {
            this.document = document;
            var core = document.package.PackageProperties;
            properties = new Dictionary<string, Tuple<Func<object>, Action<object>>>(StringComparer.OrdinalIgnoreCase)
            {
                { "Title", Text(() => core.Title, v => core.Title = v) },
                { "Subject", Text(() => core.Subject, v => core.Subject = v) },
                { "Author", Text(() => core.Creator, v => core.Creator = v) },
                { "Keywords", Text(() => core.Keywords, v => core.Keywords = v) },
                { "Comments", Text(() => core.Description, v => core.Description = v) },
                { "Category", Text(() => core.Category, v => core.Category = v) },
                { "ContentStatus", Text(() => core.ContentStatus, v => core.ContentStatus = v) },
                { "ContentType", Text(() => core.ContentType, v => core.ContentType = v) },
                { "Language", Text(() => core.Language, v => core.Language = v) },
                { "Version", Text(() => core.Version, v => core.Version = v) },
                { "DocumentVersion", Text(() => core.Version, v => core.Version = v) },
                { "LastSavedBy", Text(() => core.LastModifiedBy, v => core.LastModifiedBy = v) },
                { "RevisionNumber", Tuple.Create<Func<object>, Action<object>>(() => int.TryParse(core.Revision, out var r) ? r : 0, v => core.Revision = Convert.ToString(v, CultureInfo.InvariantCulture)) },
                { "CreatedTime", Date(() => core.Created, v => core.Created = v) },
                { "CreateTime", Date(() => core.Created, v => core.Created = v) },
                { "LastSavedTime", Date(() => core.Modified, v => core.Modified = v) },
                { "LastPrinted", Date(() => core.LastPrinted, v => core.LastPrinted = v) },
                { "Manager", App<AP.Manager>() },
                { "Company", App<AP.Company>() },
                { "Template", App<AP.Template>() },
                { "HyperlinkBase", App<AP.HyperlinkBase>() },
                { "NameOfApplication", App<AP.Application>() },
            };
        }

        /// <summary>
        /// Aspose.Words offers typed members such as Title and Author on this class; here only
        /// CreatedTime is typed, and every other property is reached through the name indexer.
        /// </summary>
        public DateTime CreatedTime
        {
            get => document.package.PackageProperties.Created ?? DateTime.MinValue;
            set => document.package.PackageProperties.Created = value;
        }

        /// <summary>
        /// Only the names in the table built in the constructor are known, so names such as Pages
        /// or Words give null here, while Aspose.Words has them.
        /// </summary>
        public override DocumentProperty this[string name]
            => name != null && properties.TryGetValue(name, out var accessors) ? new DocumentProperty(name, accessors.Item1, accessors.Item2) : null;

        private static Tuple<Func<object>, Action<object>> Text(Func<string> get, Action<string> set)
            => Tuple.Create<Func<object>, Action<object>>(() => get() ?? string.Empty, v => set(Convert.ToString(v, CultureInfo.InvariantCulture) ?? string.Empty));

        private static Tuple<Func<object>, Action<object>> Date(Func<DateTime?> get, Action<DateTime?> set)
            => Tuple.Create<Func<object>, Action<object>>(
                () => get() ?? DateTime.MinValue,
                v => set(v is DateTime d ? d : DateTime.Parse(Convert.ToString(v, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture)));

        private Tuple<Func<object>, Action<object>> App<T>()
            where T : OpenXmlLeafTextElement, new()
            => Tuple.Create<Func<object>, Action<object>>(
                () => AppProperties(false)?.GetFirstChild<T>()?.Text ?? string.Empty,
                v =>
                {
                    var root = AppProperties(true);
                    var element = root.GetFirstChild<T>() ?? root.AppendChild(new T());
                    element.Text = Convert.ToString(v, CultureInfo.InvariantCulture) ?? string.Empty;
                });

        private AP.Properties AppProperties(bool create)
        {
            var part = document.package.ExtendedFilePropertiesPart;
            if (part == null)
            {
                if (!create)
                {
                    return null;
                }

                part = document.package.AddExtendedFilePropertiesPart();
            }

            return part.Properties ??= new AP.Properties();
        }
    }
}
