/*
 * Runs the document processor on small Word templates and checks the saved results with the Open
 * XML SDK. Each test builds a template with the TestDocuments helpers, often with a Formulas,
 * MasterProperties or configuration part, and a statement naming outputs, data endpoints, contents
 * or master properties. Process writes the template into a per-instance temporary folder, loads it
 * through the %solution% shortcut, processes it on the kernel the constructor fills and returns
 * one validated .docx per output target. The assertions then read paragraphs, properties,
 * variables, custom XML, pictures or published events from those bytes.
 */
namespace Melrotra.Documents.Tests
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Xml.Linq;
    using Appccelerate.IO;
    using DocumentFormat.OpenXml.Packaging;
    using Melrotra.Documents.DataEndpoints.Mappings;
    using Melrotra.Documents.DocumentProcessing;
    using Melrotra.Documents.Instruction;
    using Melrotra.Documents.Instruction.OutputInstructions;
    using Melrotra.Documents.Loading;
    using Melrotra.Documents.Views;
    using Melrotra.IO.PathResolving;
    using Melrotra.IO.PathResolving.Resolving;
    using Melrotra.Languages;
    using Melrotra.Tests;
    using Melrotra.Translations;
    using Ninject;
    using Ninject.Features;
    using Xunit;
    using static TestDocuments;
    using File = System.IO.File;
    using W = DocumentFormat.OpenXml.Wordprocessing;

    public class DocumentProcessingTests
    {
        /// <summary>
        /// xUnit builds a new instance per test, so every test gets its own folder and kernel.
        /// </summary>
        private readonly string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
        private readonly IKernel kernel = new MelrotraKernel();

        public DocumentProcessingTests()
        {
            // Loads the processor and loader features plus the environment folder module; the
            // translator is bound as a singleton under both interfaces so texts added through
            // ITranslatorModifier are the ones ITranslator later returns.
            new FeatureModuleLoader(kernel).Load(new DocumentProcessorFeature(), new DocumentLoaderFeature());
            kernel.Load(new EnvironmentFolderModule());
            kernel.Bind<ITranslator, ITranslatorModifier>().To<Translator>().InSingletonScope();
            // Registers the de-CH long date format and the Greeting text; several tests expect
            // Translation('Greeting') to give Grüezi.
            kernel.Get<ITranslatorModifier>().Add("Date.Format.Long", new Language("de-CH"), "dd.mm.yyyy");
            kernel.Get<ITranslatorModifier>().Add("Greeting", new Language("de-CH"), "Grüezi");
        }

        /// <summary>
        /// The template is always saved as Template.docx in the test folder and loaded as
        /// %solution%\Template.docx, so files other tests write beside it (Logo.png, Rich.docx,
        /// Letter.owc) resolve through the same shortcut. The language context holds de-CH for the
        /// whole run.
        /// </summary>
        private byte[][] Process(Statement statement, byte[] template, Optional<DocumentState> state)
        {
            File.WriteAllBytes(Path.Combine(folder, "Template.docx"), template);
            var shortcuts = new CustomShortcuts();
            shortcuts.Add(new CustomShortcut("solution", folder));
            var pathResolver = kernel.Get<IPathResolverFactory>().Create(kernel.Get<IEnvironmentFolder>(), shortcuts);
            var document = kernel.Get<IDocumentLoaderFactory>().Create(pathResolver, StatementMetadata.Ignored).Load(new ShortcutPath(@"%solution%\Template.docx"));
            var languageContext = new LanguageContext();
            languageContext.PushLanguage(new Language("de-CH"));

            // The folder is also passed as the only search folder, and "Solution" and an empty
            // string as the last two arguments; the edit test later finds "Solution" stored in the
            // Document part.
            var result = kernel.Get<IDocumentProcessorFactory>().Create(kernel.Get<ITranslator>()).Process(
                document, state, statement, StatementMetadata.Ignored, Enumerable.Empty<Melrotra.Documents.MasterProperties.IMasterPropertySourceData>(), languageContext,
                kernel.Get<IEnvironmentFolder>(), new List<AbsoluteFolderPath> { folder }, shortcuts, "Solution", string.Empty);

            // Each output target's document is saved as .docx and run through OpenXmlValidator;
            // any schema error fails the test with its description, XPath and part URI before the
            // bytes are returned.
            return result.DocumentWithOutputTargets.Select(output =>
            {
                using (var stream = new MemoryStream())
                {
                    output.Document.Save(stream, Aspose.Words.SaveFormat.Docx);
                    Assert.Empty(Read(stream.ToArray(), d => new DocumentFormat.OpenXml.Validation.OpenXmlValidator().Validate(d).Select(e => e.Description + " @ " + e.Path?.XPath + " " + e.Part?.Uri).ToList()));
                    return stream.ToArray();
                }
            }).ToArray();
        }

        /// <summary>
        /// Shorthand for a new document with exactly one output; Single throws if the statement
        /// yields more.
        /// </summary>
        private byte[] Process(Statement statement, byte[] template) => Process(statement, template, DocumentState.New).Single();

        /// <summary>
        /// A de-CH statement with one output named Result for the built-in view, which makes View()
        /// give an empty text in the tests that use it.
        /// </summary>
        private static Statement CreateStatement()
        {
            var outputs = new OutputStatements();
            outputs.AddOutputTargetForView(View.BuiltIn, new OutputTarget("Result", "docx", string.Empty));
            return new Statement { Outputs = outputs, Language = new Language("de-CH") };
        }

        [Fact]
        public void EvaluatesTheDocumentFunctionsInTheBody()
        {
            // One paragraph per group of functions; the expected texts at the end follow this
            // paragraph order.
            var template = Create(
                P("Dear [[If('a'='A','Madam','Sir')]],") + P("[[Unknown('x')]]end")
                + P("[[Value('Name','Nobody')]]|[[Date('2024-03-01')]]|[[Today('yyyy')]]|[[Translation('Greeting')]]|[[View()]]")
                + P("[[If('a'<>'b','ne','')]][[If('1'<'2','lt','')]][[If('2'>'1','gt','')]][[If('1'<='1','le','')]][[If('1'>='1','ge','')]][[If(And('1'='1','1'='2'),'and','')]][[If(Or('1'='1','1'='2'),'or','')]][['a'&'b']]")
                + P("[[SectionOrientation()]]|[[SectionPageSize()]]")
                + P("[[Style('Styled','Heading1')]]") + P("before[[InsertBreak(PageBreak)]]after")
                + P(Bookmark("Subject", "Offer", 1)) + P("[[Bookmark('Subject')]]|[[CustomDocumentProperty('Client')]]|[[CustomXmlPart('urn:test','/ns:data/ns:city')]]|[[SharePointMetadata('Department')]]")
                + P("[[Style('Say \"hi\"','Heading1')]]"),
                document =>
                {
                    AddStyle(document, "Heading1");
                    AddCustomProperty(document, "Client", "ACME");
                    AddCustomXml(document, "urn:test", "<data xmlns='urn:test'><city>Bern</city></data>");
                    AddCustomXml(document, "http://schemas.microsoft.com/office/2006/metadata/properties", "<p:properties xmlns:p='http://schemas.microsoft.com/office/2006/metadata/properties'><documentManagement><Department>Sales</Department></documentManagement></p:properties>");
                });

            var log = new NLog.Targets.MemoryTarget { Layout = "${message}" };
            // Captures warnings so the unknown function's log line can be checked; the
            // configuration is global and is not reset here.
            NLog.Config.SimpleConfigurator.ConfigureForTargetLogging(log, NLog.LogLevel.Warn);

            var saved = Process(CreateStatement(), template);

            Assert.Contains("Unknown function `Unknown('x')` found. Replacing with empty string", log.Logs);
            var paragraphs = Read(saved, ReadParagraphs);
            // Worked through: Date('2024-03-01') gives 01.03.2024, Today('yyyy') the current year,
            // View() nothing; the comparison paragraph drops only the failing And and ends with
            // 'a'&'b' as ab; with no section page set, orientation is empty and the size is
            // Unknown; the quoted "hi" survives the escaped quotes.
            Assert.Equal(
                new[] { "Dear Madam,", "end", $"Nobody|01.03.2024|{DateTime.Now.Year}|Grüezi|", "neltgtlegeorab", "|Unknown", "Styled", "beforeafter", "Offer", "Offer|ACME|Bern|Sales", "Say \"hi\"" },
                paragraphs);
            // Index 5 is the Styled paragraph and index 6 the one with the page break, counting
            // from Dear Madam at index 0.
            Assert.Equal("Heading1", Read(saved, d => d.MainDocumentPart.Document.Body.Elements<W.Paragraph>().ElementAt(5).ParagraphProperties?.ParagraphStyleId?.Val?.Value));
            Assert.True(Read(saved, d => d.MainDocumentPart.Document.Body.Elements<W.Paragraph>().ElementAt(6).Descendants<W.Break>().Any(b => b.Type?.Value == W.BreakValues.Page)));
        }

        [Fact]
        public void UpdatesTheDataEndpointsAndContentControlsOfTheStatement()
        {
            var template = Create(
                P(Bookmark("Recipient", "nobody", 1), "<w:fldSimple w:instr=\" DOCPROPERTY Client \">" + R("old") + "</w:fldSimple>", "<w:fldSimple w:instr=\" DOCVARIABLE Number \">" + R("old") + "</w:fldSimple>") + Sdt("Name", "text", P("placeholder")) + Sdt("Logo", "picture", "<w:p>" + Picture("rIdLogo", "Logo") + "</w:p>"),
                document =>
                {
                    AddImage(document, "rIdLogo");
                    AddCustomProperty(document, "Client", "nobody");
                    AddVariable(document, "Number", "0");
                    AddCustomXml(document, "urn:test", "<data xmlns='urn:test'><city>Bern</city></data>");
                });
            var statement = CreateStatement();
            // One call per kind of data endpoint; Region names a custom property the template
            // lacks, and the test expects it to be added after Client.
            statement.SetDataEndpoints(new[] { new DataEndpoints.Bookmarks.Bookmark("Recipient", "Jane") });
            statement.SetDataEndpoints(new[] { new DataEndpoints.BuiltInDocumentProperties.BuiltInDocumentProperty("Title", "Offer") });
            statement.SetDataEndpoints(new[] { new DataEndpoints.CustomDocumentProperties.CustomDocumentProperty("Client", "ACME"), new DataEndpoints.CustomDocumentProperties.CustomDocumentProperty("Region", "West") });
            statement.SetDataEndpoints(new[] { new DataEndpoints.DocumentVariables.DocumentVariable("Number", "42") });
            statement.SetDataEndpoints(new[] { new DataEndpoints.CustomXmlParts.CustomXmlPart("urn:test", "/ns:data/ns:city", "Zürich") });
            // The plain text holds a CRLF, which the test expects to become one line break inside
            // the content control.
            statement.SetContentControls(new[] { new ContentPlainText("Name", "Jane\r\nDoe") });
            statement.SetContentControls(new[] { new ContentPicture("Logo", null, Convert.ToBase64String(RedBar), "50%", null) });

            var saved = Process(statement, template);

            // The field instructions are stripped so only results remain: bookmark Jane,
            // DOCPROPERTY ACME and DOCVARIABLE 42 join in one paragraph; the picture paragraph has
            // no text.
            Assert.Equal(new[] { "JaneACME42", "JaneDoe", "" }, Read(saved, ReadParagraphs).Select(p => p.Replace(" DOCPROPERTY Client ", "").Replace(" DOCVARIABLE Number ", "")));
            Assert.Equal("Offer", Read(saved, d => d.PackageProperties.Title));
            Assert.Equal(new[] { "Client=ACME", "Region=West" }, Read(saved, d => d.CustomFilePropertiesPart.Properties.Elements<DocumentFormat.OpenXml.CustomProperties.CustomDocumentProperty>().Select(p => p.Name + "=" + p.InnerText).ToArray()));
            Assert.Equal("42", Read(saved, d => d.MainDocumentPart.DocumentSettingsPart.Settings.Descendants<W.DocumentVariable>().Single(v => v.Name == "Number").Val.Value));
            Assert.Contains("<city>Zürich</city>", Read(saved, d => CustomXml(d, "urn:test")));
            Assert.Equal(1, Read(saved, d => d.MainDocumentPart.Document.Body.Elements<W.SdtBlock>().First().Descendants<W.Break>().Count()));
            var picture = Read(saved, Pictures).Single();
            Assert.Equal(RedBar, picture.Bytes);
            // In English Metric Units, 9525 make one pixel at 96 dpi, so the 50% scale is expected
            // to give a picture 2 by 1 pixels.
            Assert.Equal((19050L, 9525L), (picture.Width, picture.Height));
        }

        [Fact]
        public void RunsTheMappingsOfTheFormulasPartInTheirPasses()
        {
            File.WriteAllBytes(Path.Combine(folder, "Logo.png"), RedBar);
            File.WriteAllBytes(Path.Combine(folder, "Rich.docx"), Create(Sdt("Content", "richText", P("Rich [[Translation('Greeting')]]"))));
            File.WriteAllBytes(Path.Combine(folder, "Inline.docx"), Create(P("ignored ", Sdt("Content", "richText", R("Inline [[Translation('Greeting')]]")))));
            // Each mapping carries a condition naming the pass it runs in: on a new document, when
            // data is provided or received, or on output; the View mapping sets the view that the
            // later output pass reads with View().
            const string Formulas = @"<Formulas>
  <Bookmark TargetName='B'><Formula>[[SectionOrientation()]] [[SectionPageSize()]]</Formula><Condition>[[OnNew()]]</Condition></Bookmark>
  <BuiltInDocumentProperty TargetName='Subject'><Formula>provided</Formula><Condition>[[OnProvideData()]]</Condition></BuiltInDocumentProperty>
  <CustomDocumentProperty TargetName='Client'><Formula>received</Formula><Condition>[[OnReceiveData()]]</Condition></CustomDocumentProperty>
  <View><Formula>Internal</Formula><Condition>[[OnReceiveData()]]</Condition></View>
  <DocumentVariable TargetName='Stage'><Formula>output [[View()]]</Formula><Condition>[[OnOutput('Export')]]</Condition></DocumentVariable>
  <DocumentVariable TargetName='Skipped'><Formula>never</Formula><Condition>[[OnOutput('Print')]]</Condition></DocumentVariable>
  <CustomXmlPart Namespace='urn:test' XPath='/ns:data/ns:city'><Formula>Basel</Formula><Condition>[[OnNew()]]</Condition></CustomXmlPart>
  <Media TargetName='Logo'><Formula>%solution%\Logo.png</Formula><Condition>[[OnNew()]]</Condition></Media>
  <PictureContentControl TargetName='Logo'><Formula>Logo</Formula><Condition>[[OnOutput()]]</Condition></PictureContentControl>
  <RichTextContentControl TargetName='Rich'><Formula>%solution%\Rich.docx</Formula><Condition>[[OnProvideData()]]</Condition></RichTextContentControl>
  <RichTextContentControl TargetName='Inline'><Formula>%solution%\Inline.docx</Formula><Condition>[[OnProvideData()]]</Condition></RichTextContentControl>
  <ContentControlTitle TargetName='Rich'><Formula>Rich title</Formula></ContentControlTitle>
</Formulas>";
            // The section's 11906 by 16838 twip page is A4 with its width below its height, hence
            // Portrait A4 in the bookmark.
            var template = Create(
                P(Bookmark("B", "x", 1)) + Sdt("Logo", "picture", "<w:p>" + Picture("rIdLogo", "Logo") + "</w:p>") + Sdt("Inline", "richText", P("old")) + Sdt("Rich", "richText", P("old"))
                + "<w:sectPr><w:pgSz w:w=\"11906\" w:h=\"16838\"/></w:sectPr>",
                document =>
                {
                    AddImage(document, "rIdLogo");
                    AddCustomProperty(document, "Client", "nobody");
                    AddCustomXml(document, "urn:test", "<data xmlns='urn:test'><city>Bern</city></data>");
                    AddStored(document, "http://schemas.melrotra.com/Formulas", Formulas);
                });

            var saved = Process(CreateStatement(), template);

            // The rich text controls take the content of the referenced files with formulas
            // resolved; for Inline only the control's run is taken, not the ignored text beside
            // it.
            Assert.Equal(new[] { "Portrait A4", "", "Inline Grüezi", "Rich Grüezi" }, Read(saved, ReadParagraphs));
            Assert.Equal("provided", Read(saved, d => d.PackageProperties.Subject));
            Assert.Equal("received", Read(saved, d => d.CustomFilePropertiesPart.Properties.Elements<DocumentFormat.OpenXml.CustomProperties.CustomDocumentProperty>().Single().InnerText));
            // Only Stage is written, as output Internal: its OnOutput('Export') condition holds in
            // this run while Skipped's OnOutput('Print') does not.
            Assert.Equal(new[] { "Stage=output Internal" }, Read(saved, d => d.MainDocumentPart.DocumentSettingsPart.Settings.Descendants<W.DocumentVariable>().Select(v => v.Name + "=" + v.Val).ToArray()));
            Assert.Contains("<city>Basel</city>", Read(saved, d => CustomXml(d, "urn:test")));
            Assert.Equal(RedBar, Read(saved, Pictures).Single().Bytes);
            Assert.Equal("Rich title", Read(saved, d => d.MainDocumentPart.Document.Body.Descendants<W.SdtAlias>().Last().Val.Value));
            // The Formulas part is kept in the saved document with every mapping, so a later edit
            // can run them again.
            Assert.Equal(XElement.Parse(Formulas).Elements().Count(), Read(saved, d => Stored(d, "http://schemas.melrotra.com/Formulas")).Elements().Count());
        }

        [Fact]
        public void MergesTheMasterPropertySetsOfTheDocumentWithThoseOfTheStatement()
        {
            // The document's stored set gives Author a Name and Phone and Sender a City; the
            // statement's set of the same name overrides Author.Name and adds Extra, and the
            // formula adds Author.Mail.
            const string Sets = @"<MasterPropertySets><MasterPropertySet IDName='Client' Active='true' SelectedForOutput='false'><MasterProperties>
  <MasterProperty IDName='Author'><Fields><Field Name='Name'>Doc</Field><Field Name='Phone'>111</Field></Fields></MasterProperty>
  <MasterProperty IDName='Sender'><Fields><Field Name='City'>Bern</Field></Fields></MasterProperty>
</MasterProperties></MasterPropertySet></MasterPropertySets>";
            const string Formulas = "<Formulas><MasterProperty TargetName='Author' TargetField='Mail'><Formula>doc@example.com</Formula><Condition>[[OnNew()]]</Condition></MasterProperty></Formulas>";
            var template = Create(
                P("[[MasterProperty('Author','Name')]]|[[MasterProperty('Author','Phone')]]|[[MasterProperty('Author','Mail')]]|[[MasterProperty('Sender','City')]]|[[MasterProperty('Extra','X')]]"),
                document =>
                {
                    AddStored(document, "http://schemas.melrotra.com/MasterProperties", Sets);
                    AddStored(document, "http://schemas.melrotra.com/Formulas", Formulas);
                });
            var statement = CreateStatement();
            var set = new InstructionMasterPropertySet("Client", true, false);
            set.AddMasterProperty(new InstructionMasterProperty("Author", new[] { new NamedValue("Name", "Statement") }, null, null));
            set.AddMasterProperty(new InstructionMasterProperty("Extra", new[] { new NamedValue("X", "1") }, null, null));
            statement.AddMasterPropertySet(set);

            var saved = Process(statement, template);

            // Merged result: Name from the statement, Phone from the document, Mail from the
            // formula, City kept and X from the statement's extra property.
            Assert.Equal(new[] { "Statement|111|doc@example.com|Bern|1" }, Read(saved, ReadParagraphs));
            var stored = Read(saved, d => Stored(d, "http://schemas.melrotra.com/MasterProperties"));
            // The stored part keeps the merged fields in this order, read as property.field=value
            // from each Field's grandparent.
            Assert.Equal(
                new[] { "Author.Name=Statement", "Author.Phone=111", "Author.Mail=doc@example.com", "Sender.City=Bern", "Extra.X=1" },
                stored.Descendants("Field").Select(f => f.Parent.Parent.Attribute("IDName").Value + "." + f.Attribute("Name").Value + "=" + f.Value));
        }

        [Fact]
        public void InsertsTheSmartContentsAtTheirBookmarks()
        {
            var letter = Create(P("Dear [[Value('Name','nobody')]]") + Sdt("Sign", "picture", "<w:p>" + Picture("rIdSign", "Sign") + "</w:p>"), document =>
            {
                AddImage(document, "rIdSign");
                AddStored(document, "http://schemas.melrotra.com/Formulas", "<Formulas><DocumentVariable TargetName='Content'><Formula>Letter</Formula><Condition>[[OnOutput()]]</Condition></DocumentVariable></Formulas>");
            });
            // The content package pairs insertion settings for the Text bookmark with a Word file
            // holding a plain text formula, a picture control and a Formulas part of its own.
            File.WriteAllBytes(Path.Combine(folder, "Letter.owc"), TestPackages.Package(
                ("Props_2.xml", System.Text.Encoding.UTF8.GetBytes("<ContentProps><Insertion Bookmark='Text' Position='2' Formatting='1' Method='0'/></ContentProps>")),
                (@"Content\2055.doc", letter)));
            File.WriteAllBytes(Path.Combine(folder, "Nested.docx"), Create(P("Nested [[Translation('Greeting')]]")));
            // The bookmark's paragraph has a bold style, which the inserted paragraphs take without changing their own style.
            var template = Create(P("Intro") + P("<w:pPr><w:pStyle w:val=\"Strong\"/></w:pPr>", Bookmark("Text", "", 1)) + P("[[InsertContent('Nested')]]") + P("Outro"), document =>
            {
                AddStyle(document, "Strong");
                document.MainDocumentPart.StyleDefinitionsPart.Styles.GetFirstChild<W.Style>().StyleRunProperties = new W.StyleRunProperties(new W.Bold());
            });
            var statement = CreateStatement();
            // The content named Letter brings the picture for Sign and the plain text Jane for
            // Name; it has no bookmark or language of its own set.
            statement.AddContent(new Content("Letter", Optional<string>.CreateNotSet(), Optional<Language>.CreateNotSet(), new[] { new ContentPicture("Sign", null, Convert.ToBase64String(RedBar)) }, new[] { new ContentPlainText("Name", "Jane") }));

            var saved = Process(statement, template);

            // The bookmark's paragraph is replaced by the content's two paragraphs, Dear Jane and
            // the empty picture paragraph, while InsertContent('Nested') pulls in Nested.docx with
            // its greeting translated.
            Assert.Equal(new[] { "Intro", "Dear Jane", "", "Nested Grüezi", "Outro" }, Read(saved, ReadParagraphs));
            // Only the template's Strong style is bold afterwards, yet the first inserted
            // paragraph's runs carry bold directly, so the bookmark's formatting is applied to
            // runs and not to styles.
            Assert.Equal(new[] { "Strong" }, Read(saved, d => d.MainDocumentPart.StyleDefinitionsPart.Styles.Elements<W.Style>().Where(s => s.StyleRunProperties?.Bold != null).Select(s => s.StyleId.Value)));
            Assert.True(Read(saved, d => d.MainDocumentPart.Document.Body.Elements<W.Paragraph>().ElementAt(1).Elements<W.Run>().All(r => r.RunProperties?.Bold != null)));
            Assert.Equal(RedBar, Read(saved, Pictures).Single().Bytes);
            // The content's own Formulas part ran too, leaving exactly one document variable.
            Assert.Equal("Letter", Read(saved, d => d.MainDocumentPart.DocumentSettingsPart.Settings.Descendants<W.DocumentVariable>().Single().Val.Value));
        }

        [Fact]
        public void ReplacesThePicturesOfThePictureConfiguration()
        {
            File.WriteAllBytes(Path.Combine(folder, "Logo.200.300.png"), RedBar);
            const string Configuration = @"<WordMasterTemplateConfiguration><Pictures><Picture Id='Logo'><PageSetupSpecifics><PageSetupSpecific>
  <Source Value='%solution%\Logo.200.300.png'/><HorizontalPosition Alignment='Left' Relative='Page' Unit='mm'>10</HorizontalPosition><VerticalPosition Alignment='Top' Relative='Page' Unit='cm'>2</VerticalPosition>
</PageSetupSpecific></PageSetupSpecifics></Picture></Pictures></WordMasterTemplateConfiguration>";
            var template = Create(P("Letter", Picture("rIdLogo", "Logo")), document =>
            {
                AddImage(document, "rIdLogo");
                // The configuration is stored as a document variable under this name, encoded with
                // XmlConvert.EncodeName.
                AddVariable(document, "melrotraWordMasterTemplateConfiguration", System.Xml.XmlConvert.EncodeName(Configuration));
            });

            var saved = Process(CreateStatement(), template);

            var picture = Read(saved, Pictures).Single();
            Assert.Equal(RedBar, picture.Bytes);
            // At 36000 EMU per millimetre the picture is expected at 30 by 20 mm.
            Assert.Equal((1080000L, 720000L), (picture.Width, picture.Height));
            var anchor = Read(saved, d => d.MainDocumentPart.Document.Body.Descendants<DocumentFormat.OpenXml.Drawing.Wordprocessing.Anchor>().Single().CloneNode(true));
            // The 10 mm horizontal offset gives 360000 EMU and the 2 cm vertical one 720000 EMU;
            // the anchor is cloned so it stays usable after Read closes the package.
            Assert.Equal(new[] { "360000", "720000" }, anchor.Descendants<DocumentFormat.OpenXml.Drawing.Wordprocessing.PositionOffset>().Select(o => o.Text));
            Assert.Equal("Logo", anchor.GetFirstChild<DocumentFormat.OpenXml.Drawing.Wordprocessing.DocProperties>().Name.Value);
        }

        [Fact]
        public void MakesOneDocumentPerOutputView()
        {
            var template = Create(P(Bookmark("View", "", 1)), document => AddStored(document, "http://schemas.melrotra.com/Formulas", "<Formulas><Bookmark TargetName='View'><Formula>view [[View()]]</Formula><Condition>[[OnOutput()]]</Condition></Bookmark></Formulas>"));
            var statement = CreateStatement();
            ((OutputStatements)statement.Outputs).AddOutputTargetForView("Internal", new OutputTarget("Internal", "docx", string.Empty));

            // One document comes out per output view: the built-in one, where View() is empty, and
            // Internal.
            var saved = Process(statement, template, DocumentState.New);

            Assert.Equal(new[] { "view ", "view Internal" }, saved.Select(document => Read(document, ReadParagraphs).Single()));
        }

        [Fact]
        public void SavesTheSettingsMasterPropertiesAndMappingsAndReadsThemWhenTheDocumentIsEdited()
        {
            // The variable records the author's name and the view when data is provided, so its
            // value shows what each pass could see.
            var template = Create(P("Letter"), document => AddStored(document, "http://schemas.melrotra.com/Formulas", "<Formulas><DocumentVariable TargetName='Seen'><Formula>[[MasterProperty('Author','Name')]]/[[View()]]</Formula><Condition>[[OnProvideData()]]</Condition></DocumentVariable></Formulas>"));
            var outputs = new OutputStatements();
            outputs.AddOutputTargetForView("Internal", new OutputTarget("Result", "docx", string.Empty));
            var statement = new Statement { Outputs = outputs, Language = new Language("de-CH") };
            var set = new InstructionMasterPropertySet("Client", true, false);
            set.AddMasterProperty(new InstructionMasterProperty("Author", new[] { new NamedValue("Name", "Jane") }, null, null));
            statement.AddMasterPropertySet(set);
            // The first run creates the document from a de-CH statement with view Internal and the
            // author Jane; its variable comes out as / with both parts empty.
            var created = Process(statement, template);
            var edit = new OutputStatements();
            edit.AddOutputTargetForView(View.UseDocumentView, new OutputTarget("Result", "docx", string.Empty));

            // The edit run gives no document state, no language and asks to use the document's
            // view, so everything it knows must come from what the first run saved.
            var edited = Process(new Statement { Outputs = edit }, created, Optional<DocumentState>.CreateNotSet()).Single();

            // The settings loader reads the created bytes back and finds the statement's language
            // stored in them.
            var settings = kernel.Get<DocumentSettings.Accessing.IDocumentSettingsAccessFactory>().CreateLoader(new RuntimeContainerDependency<Aspose.Words.Document>(() => new Aspose.Words.Document(new MemoryStream(created)))).LoadDocumentSettings(null);
            Assert.Equal(new Language("de-CH"), settings.Language.Value);
            Assert.Equal("/", Read(created, d => d.MainDocumentPart.DocumentSettingsPart.Settings.Descendants<W.DocumentVariable>().Single().Val.Value));
            Assert.Equal("Jane/Internal", Read(edited, d => d.MainDocumentPart.DocumentSettingsPart.Settings.Descendants<W.DocumentVariable>().Single().Val.Value));
            // The stored Document part keeps the solution name passed by Process, a number for the
            // language, the view and an empty last value.
            Assert.Equal(new[] { "Solution", "2055", "Internal", "" }, Read(edited, d => Stored(d, "http://schemas.melrotra.com/Document")).Elements().Select(e => e.Value));
        }

        [Fact]
        public void RunsTheLegacyMappingsOfTheConfigurationVariable()
        {
            const string Configuration = @"<WordMasterTemplateConfiguration><DataEndPointMappings>
  <BookmarkDataEndPointMapping TargetName='B'><Source>legacy [[Translation('Greeting')]]</Source></BookmarkDataEndPointMapping>
  <CustomDocumentPropertyDataEndPointMapping TargetName='Client'><Source>ACME</Source></CustomDocumentPropertyDataEndPointMapping>
  <DocumentVariableDataEndPointMapping TargetName='Stage'><Source>received</Source></DocumentVariableDataEndPointMapping>
</DataEndPointMappings></WordMasterTemplateConfiguration>";
            var template = Create(P(Bookmark("B", "x", 1)), document =>
            {
                AddCustomProperty(document, "Client", "nobody");
                AddVariable(document, "melrotraWordMasterTemplateConfiguration", System.Xml.XmlConvert.EncodeName(Configuration));
            });

            var saved = Process(CreateStatement(), template);

            Assert.Equal(new[] { "legacy Grüezi" }, Read(saved, ReadParagraphs));
            Assert.Equal("ACME", Read(saved, d => d.CustomFilePropertiesPart.Properties.Elements<DocumentFormat.OpenXml.CustomProperties.CustomDocumentProperty>().Single().InnerText));
            Assert.Equal("received", Read(saved, d => d.MainDocumentPart.DocumentSettingsPart.Settings.Descendants<W.DocumentVariable>().Single(v => v.Name == "Stage").Val.Value));
        }

        [Fact]
        public void PublishesTheProcessingEventsForTheReport()
        {
            var events = new EventRecorder();
            kernel.Get<Appccelerate.EventBroker.IEventBroker>().Register(events);
            var statement = CreateStatement();
            // Bookmark B exists in the template and is expected to report Ok, the built-in
            // property Nope a warning; the content Missing has no file in the test folder and is
            // expected to warn while loading.
            statement.SetDataEndpoints(new[] { new DataEndpoints.Bookmarks.Bookmark("B", "x") });
            statement.SetDataEndpoints(new[] { new DataEndpoints.BuiltInDocumentProperties.BuiltInDocumentProperty("Nope", "x") });
            statement.AddContent(new Content("Missing", Optional<string>.CreateSet("B"), Optional<Language>.CreateNotSet(), new ContentPicture[0], new ContentPlainText[0]));

            Process(statement, Create(P(Bookmark("B", "", 1))));

            // Events arrive in this order: source loaded, smart content loading, then one per data
            // endpoint.
            Assert.Equal(new[] { "SourceLoaded Ok", "SmartContentLoading Warning", "DataEndpoint Ok", "DataEndpoint Warning" }, events.Events);
        }

        /// <summary>
        /// Collects each processing event the broker publishes as a short text of its kind and
        /// state.
        /// </summary>
        public class EventRecorder
        {
            public List<string> Events { get; } = new List<string>();

            /// <summary>
            /// Subscribed on the publisher's thread, so events are recorded in the order they are
            /// fired.
            /// </summary>
            [Appccelerate.EventBroker.EventSubscription("topic://StatementProcessingEventOccurred", typeof(Appccelerate.EventBroker.Handlers.OnPublisher))]
            public void Handle(object sender, Reporting.StatementProcessingEventArgs e) => Events.Add(e.Event.GetType().Name.Split('`')[0].Replace("ProcessingEvent", string.Empty) + " " + e.Event.State);
        }
    }
}
