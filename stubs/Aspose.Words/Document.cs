// Stand-in for Aspose.Words (paid licence): only the members this project calls, working on .docx through DocumentFormat.OpenXml.
namespace Aspose.Words
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using Aspose.Words.Internal;
    using Aspose.Words.Markup;
    using Aspose.Words.Properties;
    using Aspose.Words.Saving;
    using DocumentFormat.OpenXml;
    using DocumentFormat.OpenXml.Packaging;
    using W = DocumentFormat.OpenXml.Wordprocessing;

    /// <summary>
    /// A Word document: one OpenXml package held in memory for the parts (styles, lists, settings,
    /// properties, images), and a node tree for the main story that is written back on save.
    /// </summary>
    public class Document : DocumentBase
    {
        internal WordprocessingDocument package;
        internal readonly Dictionary<Document, ImportMaps> importMaps = new Dictionary<Document, ImportMaps>();
        internal readonly Dictionary<W.Style, Style> styleCache = new Dictionary<W.Style, Style>(ReferenceComparer<W.Style>.Instance);
        private VariableCollection variables;
        private BuiltInDocumentProperties builtInDocumentProperties;
        private CustomDocumentProperties customDocumentProperties;
        private CustomXmlPartCollection customXmlParts;

        /// <summary>A blank document: one section whose body holds one empty paragraph.</summary>
        public Document()
        {
            package = WordprocessingDocument.Create(new MemoryStream(), WordprocessingDocumentType.Document);
            var main = package.AddMainDocumentPart();
            main.Document = new W.Document(new W.Body());
            main.AddNewPart<StyleDefinitionsPart>().Styles = BlankStyles();
            main.AddNewPart<DocumentSettingsPart>().Settings = new W.Settings();
            var section = new Section(this)
            {
                sectPr = new W.SectionProperties(
                    new W.PageSize { Width = 12240U, Height = 15840U },
                    new W.PageMargin { Top = 1440, Right = 1440U, Bottom = 1440, Left = 1440U, Header = 720U, Footer = 720U, Gutter = 0U }),
            };
            section.AppendInternal(new Body(this));
            section.Body.AppendInternal(new Paragraph(this));
            AppendInternal(section);
            customXmlParts = new CustomXmlPartCollection();
        }

        /// <summary>Loads a document; the format is taken from the content (Office Open XML only).</summary>
        public Document(Stream stream)
            : this(stream, null)
        {
        }

        /// <summary>
        /// The loadOptions argument is never read, so a password, base URI or any other load
        /// setting has no effect here, whereas Aspose.Words applies these options while loading,
        /// for instance using the password to open an encrypted document.
        /// </summary>
        public Document(Stream stream, LoadOptions loadOptions)
        {
            if (stream == null)
            {
                throw new ArgumentNullException(nameof(stream));
            }

            var packageStream = new MemoryStream();
            stream.CopyTo(packageStream);
            var bytes = packageStream.GetBuffer();
            // Any content that does not start with the zip signature is rejected, whereas
            // Aspose.Words detects the format from the content and also loads binary .doc and .dot
            // files, RTF, HTML and other formats.
            if (packageStream.Length < 4 || bytes[0] != (byte)'P' || bytes[1] != (byte)'K')
            {
                throw new NotSupportedException(
                    "The Aspose.Words stand-in reads Office Open XML documents only (.docx, .docm, .dotx, .dotm); " +
                    "this content is not a zip package (perhaps a binary Word 97-2003 .doc/.dot file).");
            }

            packageStream.Position = 0;
            package = WordprocessingDocument.Open(packageStream, true, new OpenSettings { AutoSave = false });
            if (package.MainDocumentPart?.Document?.Body == null)
            {
                throw new InvalidDataException("The package has no Word main document part.");
            }

            DocxReader.Read(this);
            customXmlParts = CustomXmlPartCollection.Load(MainPart);
        }

        private Document(WordprocessingDocument package)
        {
            this.package = package;
        }

        public override NodeType NodeType => NodeType.Document;

        internal override NodeLevel Placement => NodeLevel.Other;

        public SectionCollection Sections => new SectionCollection(this);

        public Section FirstSection => (Section)first;

        public VariableCollection Variables => variables ??= new VariableCollection(this);

        public BuiltInDocumentProperties BuiltInDocumentProperties => builtInDocumentProperties ??= new BuiltInDocumentProperties(this);

        public CustomDocumentProperties CustomDocumentProperties => customDocumentProperties ??= new CustomDocumentProperties(this);

        public CustomXmlPartCollection CustomXmlParts => customXmlParts;

        public bool HasMacros => MainPart.VbaProjectPart != null;

        public ProtectionType ProtectionType
        {
            get
            {
                var protection = Settings(false)?.GetFirstChild<W.DocumentProtection>();
                if (protection == null || protection.Enforcement == null || !protection.Enforcement.Value || protection.Edit == null)
                {
                    return ProtectionType.NoProtection;
                }

                var edit = protection.Edit.Value;
                if (edit == W.DocumentProtectionValues.ReadOnly)
                {
                    return ProtectionType.ReadOnly;
                }

                if (edit == W.DocumentProtectionValues.Comments)
                {
                    return ProtectionType.AllowOnlyComments;
                }

                if (edit == W.DocumentProtectionValues.TrackedChanges)
                {
                    return ProtectionType.AllowOnlyRevisions;
                }

                return edit == W.DocumentProtectionValues.Forms ? ProtectionType.AllowOnlyFormFields : ProtectionType.NoProtection;
            }
        }

        internal MainDocumentPart MainPart => package.MainDocumentPart;

        internal override IEnumerable<OpenXmlElement> Payload => Enumerable.Empty<OpenXmlElement>();

        public void RemoveMacros()
        {
            if (MainPart.VbaProjectPart != null)
            {
                MainPart.DeletePart(MainPart.VbaProjectPart);
            }
        }

        /// <summary>
        /// Turns on editing restrictions (w:documentProtection). The password is not hashed into the
        /// document, so Word lifts the restriction without asking for it.
        /// </summary>
        public void Protect(ProtectionType type, string password)
        {
            var settings = Settings(true);
            settings.RemoveAllChildren<W.DocumentProtection>();
            if (type == ProtectionType.NoProtection)
            {
                return;
            }

            var edit = type == ProtectionType.ReadOnly ? W.DocumentProtectionValues.ReadOnly
                : type == ProtectionType.AllowOnlyComments ? W.DocumentProtectionValues.Comments
                : type == ProtectionType.AllowOnlyRevisions ? W.DocumentProtectionValues.TrackedChanges
                : W.DocumentProtectionValues.Forms;
            XmlOrder.Insert(settings, new W.DocumentProtection { Edit = edit, Enforcement = true }, XmlOrder.Settings);
        }

        public bool Unprotect(string password)
        {
            // The password is never checked, so any protection is removed and the result is always
            // true, whereas Aspose.Words removes it only when the password matches and otherwise
            // returns false.
            var settings = Settings(false);
            settings?.RemoveAllChildren<W.DocumentProtection>();
            return true;
        }

        /// <summary>A full deep copy: package parts and node tree.</summary>
        public Document Clone()
        {
            var copy = new Document(ClonePackage(new MemoryStream(), new OpenSettings { AutoSave = false }));
            CloneChildrenTo(copy, copy);
            copy.customXmlParts = customXmlParts.CloneParts();
            return copy;
        }

        internal override Node CloneTo(DocumentBase target, bool deep)
            => throw new NotSupportedException("A document cannot be cloned into another document; use Document.Clone().");

        internal override bool CanHold(Node child) => child is Section;

        /// <summary>Calls the visitor for every paragraph start and run, in document order.</summary>
        public bool Accept(DocumentVisitor visitor)
        {
            // The visitor's return values are ignored, so the walk always covers the whole tree
            // and the result is always true, whereas in Aspose.Words returning VisitorAction.Stop
            // ends the walk early and the result reports it.
            Visit(this, visitor);
            return true;
        }

        /// <summary>Merges neighbouring runs whose run properties are equal; returns the number of joins.</summary>
        public int JoinRunsWithSameFormatting()
        {
            var joins = 0;
            var probe = new Run(this);
            foreach (var container in Descendants().OfType<CompositeNode>().Where(c => c.CanHold(probe)).ToList())
            {
                var node = container.first;
                while (node != null)
                {
                    if (node is Run run && run.next is Run following && Xml.SameProperties(run.rPr, following.rPr))
                    {
                        run.Text += following.Text;
                        following.Remove();
                        joins++;
                        continue;
                    }

                    node = node.next;
                }
            }

            return joins;
        }

        /// <summary>Recomputes the results of DOCPROPERTY and DOCVARIABLE fields.</summary>
        public void UpdateFields() => FieldUpdater.Update(this);

        public void Save(Stream stream, SaveFormat saveFormat) => DocxWriter.Save(this, stream, saveFormat, null);

        public void Save(Stream stream, SaveOptions saveOptions)
            => DocxWriter.Save(this, stream, saveOptions?.SaveFormat ?? SaveFormat.Docx, saveOptions);

        /// <summary>A copy of the package with the core properties (which a package clone leaves behind until the package is saved).</summary>
        internal WordprocessingDocument ClonePackage(Stream stream, OpenSettings settings)
        {
            var copy = (WordprocessingDocument)package.Clone(stream, true, settings);
            foreach (var property in typeof(IPackageProperties).GetProperties())
            {
                property.SetValue(copy.PackageProperties, property.GetValue(package.PackageProperties));
            }

            return copy;
        }

        internal W.Settings Settings(bool create)
        {
            var part = MainPart.DocumentSettingsPart;
            if (part == null)
            {
                if (!create)
                {
                    return null;
                }

                part = MainPart.AddNewPart<DocumentSettingsPart>();
                part.Settings = new W.Settings();
            }

            return part.Settings ??= new W.Settings();
        }

        internal W.Styles StylesRoot()
        {
            var part = MainPart.StyleDefinitionsPart ?? MainPart.AddNewPart<StyleDefinitionsPart>();
            return part.Styles ??= BlankStyles();
        }

        internal W.Numbering NumberingRoot(bool create)
        {
            var part = MainPart.NumberingDefinitionsPart;
            if (part == null)
            {
                if (!create)
                {
                    return null;
                }

                part = MainPart.AddNewPart<NumberingDefinitionsPart>();
                part.Numbering = new W.Numbering();
            }

            return part.Numbering ??= new W.Numbering();
        }

        private static void Visit(Node node, DocumentVisitor visitor)
        {
            if (node is Paragraph paragraph)
            {
                visitor.VisitParagraphStart(paragraph);
            }
            else if (node is Run run)
            {
                visitor.VisitRun(run);
            }

            if (node is CompositeNode composite)
            {
                var child = composite.first;
                while (child != null)
                {
                    var following = child.next;
                    Visit(child, visitor);
                    child = following;
                }
            }
        }

        private static W.Styles BlankStyles() => new W.Styles(
            new W.DocDefaults(
                new W.RunPropertiesDefault(new W.RunPropertiesBaseStyle(
                    new W.RunFonts { Ascii = "Calibri", HighAnsi = "Calibri", EastAsia = "Calibri", ComplexScript = "Times New Roman" },
                    new W.FontSize { Val = "22" },
                    new W.FontSizeComplexScript { Val = "22" })),
                new W.ParagraphPropertiesDefault(new W.ParagraphPropertiesBaseStyle(
                    new W.SpacingBetweenLines { After = "160", Line = "259", LineRule = W.LineSpacingRuleValues.Auto }))),
            new W.Style(new W.StyleName { Val = "Normal" }, new W.PrimaryStyle()) { Type = W.StyleValues.Paragraph, Default = true, StyleId = "Normal" },
            new W.Style(new W.StyleName { Val = "Default Paragraph Font" }, new W.UIPriority { Val = 1 }, new W.SemiHidden(), new W.UnhideWhenUsed())
            {
                Type = W.StyleValues.Character,
                Default = true,
                StyleId = "DefaultParagraphFont",
            });
    }
}
