/*
 * Tests loading templates and documents through the kernel's template loader, document loader and
 * path resolving features. Each test writes Word files or template packages into its own temporary
 * folder. It then loads them through a factory-made loader that uses a path resolver in which the
 * shortcut "documents" points at that folder. The loaded document is saved as docx with Aspose and
 * its paragraphs are read back through TestDocuments. The last test reads the template metadata of
 * both package kinds instead.
 */
namespace Melrotra.Documents.Tests
{
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using Appccelerate.IO;
    using DocumentFormat.OpenXml;
    using Melrotra.Documents.Loading;
    using Melrotra.Documents.Templates;
    using Melrotra.Documents.Templates.Loading;
    using Melrotra.IO.PathResolving;
    using Melrotra.IO.PathResolving.Resolving;
    using Melrotra.Languages;
    using Melrotra.Tests;
    using Ninject;
    using Ninject.Features;
    using Xunit;
    using File = System.IO.File;

    public class LoadingTests
    {
        /// <summary>
        /// xUnit builds a new instance for every test, so each test gets its own new folder.
        /// </summary>
        private readonly string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
        private readonly IKernel kernel = new MelrotraKernel();
        private readonly IPathResolver pathResolver;

        public LoadingTests()
        {
            // EnvironmentFolderModule is loaded next because the resolver factory below needs an
            // IEnvironmentFolder.
            new FeatureModuleLoader(kernel).Load(new TemplateLoaderFeature(), new DocumentLoaderFeature(), new PathResolvingFeature());
            kernel.Load(new EnvironmentFolderModule());
            // The shortcut maps "%documents%" to this test's folder, so a path like
            // %documents%\Contract.docx resolves into it.
            var shortcuts = new CustomShortcuts();
            shortcuts.Add(new CustomShortcut("documents", folder));
            pathResolver = kernel.Get<IPathResolverFactory>().Create(kernel.Get<IEnvironmentFolder>(), shortcuts);
        }

        [Theory]
        [InlineData("Letter.dotx")]
        [InlineData("Letter.owt")]
        [InlineData("Letter.ows")]
        public void LoadsATemplateFromTheTemplateFoldersAndSavesItAsDocx(string fileName)
        {
            var template = TestDocuments.Create(WordprocessingDocumentType.Template, "Dear Sir or Madam", "Kind regards");
            // The same Word template is written three ways: bare as .dotx, packed as .owt next to
            // a 1.0.ver entry, or packed as .ows under Templates/1031.dot. In the .ows case the
            // 1033 entry is a single byte, so the paragraph assertion can only pass if the loader
            // picks the 1031 entry for de-DE.
            var content = Path.GetExtension(fileName) == ".dotx" ? template
                : Path.GetExtension(fileName) == ".owt" ? TestPackages.Package(("Templ.dot", template), ("1.0.ver", new byte[0]))
                : TestPackages.Package(("Templates/1031.dot", template), ("Templates/1033.dot", new byte[1]));
            File.WriteAllBytes(Path.Combine(folder, fileName), content);

            var loader = kernel.Get<ITemplateLoaderFactory>().Create(pathResolver, StatementMetadata.Ignored);
            // The name has no extension, so the loader has to find whichever file of that name the
            // folder holds.
            var document = loader.Load("Letter", new Language("de-DE"), new List<AbsoluteFolderPath> { folder });
            var saved = Path.Combine(folder, "Letter.docx");
            using (var stream = File.Create(saved))
            {
                // Saving to a file lets Open XML read the paragraphs back.
                document.Save(stream, Aspose.Words.SaveFormat.Docx);
            }

            Assert.Equal(new[] { "Dear Sir or Madam", "Kind regards" }, TestDocuments.ReadParagraphs(saved));
        }

        [Fact]
        public void FailsToLoadATemplateThatIsNowhere()
        {
            var loader = kernel.Get<ITemplateLoaderFactory>().Create(pathResolver, StatementMetadata.Ignored);

            // The exception carries the requested name unchanged as TemplateSource.
            var exception = Assert.Throws<TemplateLoadException>(() => loader.Load("Missing", new Language("de-DE"), new List<AbsoluteFolderPath> { folder }));
            Assert.Equal("Missing", exception.TemplateSource);
        }

        [Fact]
        public void LoadsADocumentToEditFromAShortcutPath()
        {
            File.WriteAllBytes(Path.Combine(folder, "Contract.docx"), TestDocuments.Create(WordprocessingDocumentType.Document, "Contract"));

            // The document loader resolves the shortcut path through the resolver built in the
            // constructor.
            var document = kernel.Get<IDocumentLoaderFactory>().Create(pathResolver, StatementMetadata.Ignored).Load(new ShortcutPath(@"%documents%\Contract.docx"));
            var saved = Path.Combine(folder, "Edited.docx");
            using (var stream = File.Create(saved))
            {
                document.Save(stream, Aspose.Words.SaveFormat.Docx);
            }

            Assert.Equal(new[] { "Contract" }, TestDocuments.ReadParagraphs(saved));
        }
    
        [Fact]
        public void ReadsTheTemplateInformation()
        {
            // The document variable holds the wizard steps, which both templates report as "0,2".
            var templ = TestDocuments.Create(TestDocuments.P("Letter"), document => TestDocuments.AddVariable(document, "OawTemplateProperties", "WizardSteps:=0,2;protectionType:=NoProtection;"));
            var props = System.Text.Encoding.UTF8.GetBytes("<TemplProps DisplayName='Letter'/>");
            // The version "1.4" comes only from the entry name 1.4.ver. Of Props.xml, config.xml
            // and Letter.ini, the assertion expects exactly one to count as another file.
            File.WriteAllBytes(Path.Combine(folder, "Letter.owt"), TestPackages.Package(("Templ.dot", templ), ("1.4.ver", new byte[0]), ("Props.xml", props), ("config.xml", props), ("Letter.ini", new byte[1])));
            // The assertion expects one entry each in the templates and content folders, from
            // Templates/2055.dot and Content/Intro.owc.
            File.WriteAllBytes(Path.Combine(folder, "Offer.ows"), TestPackages.Package(("Templ.dot", templ), ("2.0.ver", new byte[0]), ("Props.xml", props), ("Templates/2055.dot", templ), ("Content/Intro.owc", new byte[1])));
            var loader = kernel.Get<ITemplateLoaderFactory>().Create(pathResolver, StatementMetadata.Ignored);

            // A full path to an .owt yields master template content, while a name plus folders for
            // an .ows yields smart template content. The casts fail if either kind differs.
            var letter = (MasterTemplateContent)loader.LoadTemplate(Path.Combine(folder, "Letter.owt"));
            var offer = (SmartTemplateContent)loader.LoadTemplate("Offer", new List<AbsoluteFolderPath> { folder });
            // Only Offer.ows has the extension, so exactly one template is expected.
            var smartTemplates = loader.LoadTemplatesByExtension(".ows", new List<AbsoluteFolderPath> { folder }).ToList();

            Assert.Equal(("Letter.owt", "1.4", "0,2", "Letter", 1), (letter.Name, letter.Version, letter.DocumentWizardSteps, letter.Props.Root.Attribute("DisplayName").Value, letter.OtherFiles.Count));
            Assert.Equal(("Offer.ows", "2.0", "0,2", 1, 1), (offer.Name, offer.Version, offer.DocumentWizardSteps, offer.TemplatesFolder.Count, offer.ContentFolder.Count));
            Assert.Equal(new[] { "Offer.ows" }, smartTemplates.Select(t => t.Name));
        }
    }
}
