namespace Melrotra.Documents.Tests
{
    using System.Collections.Generic;
    using System.IO;
    using Appccelerate.IO;
    using DocumentFormat.OpenXml;
    using Melrotra.Documents.Loading;
    using Melrotra.Documents.Templates.Loading;
    using Melrotra.IO.PathResolving;
    using Melrotra.IO.PathResolving.Resolving;
    using Melrotra.Languages;
    using Ninject;
    using Ninject.Features;
    using Xunit;
    using File = System.IO.File;

    public class LoadingTests
    {
        private readonly string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
        private readonly IKernel kernel = new MelrotraKernel();
        private readonly IPathResolver pathResolver;

        public LoadingTests()
        {
            new FeatureModuleLoader(kernel).Load(new TemplateLoaderFeature(), new DocumentLoaderFeature(), new PathResolvingFeature());
            kernel.Load(new EnvironmentFolderModule());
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
            var content = Path.GetExtension(fileName) == ".dotx" ? template
                : Path.GetExtension(fileName) == ".owt" ? TestDocuments.Package(("Templ.dot", template), ("1.0.ver", new byte[0]))
                : TestDocuments.Package(("Templates/1031.dot", template), ("Templates/1033.dot", new byte[1]));
            File.WriteAllBytes(Path.Combine(folder, fileName), content);

            var loader = kernel.Get<ITemplateLoaderFactory>().Create(pathResolver, StatementMetadata.Ignored);
            var document = loader.Load("Letter", new Language("de-DE"), new List<AbsoluteFolderPath> { folder });
            var saved = Path.Combine(folder, "Letter.docx");
            using (var stream = File.Create(saved))
            {
                document.Save(stream, Aspose.Words.SaveFormat.Docx);
            }

            Assert.Equal(new[] { "Dear Sir or Madam", "Kind regards" }, TestDocuments.ReadParagraphs(saved));
        }

        [Fact]
        public void FailsToLoadATemplateThatIsNowhere()
        {
            var loader = kernel.Get<ITemplateLoaderFactory>().Create(pathResolver, StatementMetadata.Ignored);

            var exception = Assert.Throws<TemplateLoadException>(() => loader.Load("Missing", new Language("de-DE"), new List<AbsoluteFolderPath> { folder }));
            Assert.Equal("Missing", exception.TemplateSource);
        }

        [Fact]
        public void LoadsADocumentToEditFromAShortcutPath()
        {
            File.WriteAllBytes(Path.Combine(folder, "Contract.docx"), TestDocuments.Create(WordprocessingDocumentType.Document, "Contract"));

            var document = kernel.Get<IDocumentLoaderFactory>().Create(pathResolver, StatementMetadata.Ignored).Load(new ShortcutPath(@"%documents%\Contract.docx"));
            var saved = Path.Combine(folder, "Edited.docx");
            using (var stream = File.Create(saved))
            {
                document.Save(stream, Aspose.Words.SaveFormat.Docx);
            }

            Assert.Equal(new[] { "Contract" }, TestDocuments.ReadParagraphs(saved));
        }
    }
}
