namespace Melrotra.Documents.Tests
{
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using Appccelerate.IO;
    using DocumentFormat.OpenXml;
    using Melrotra.Documents.DataEndpoints.Mappings;
    using Melrotra.Documents.DocumentProcessing;
    using Melrotra.Documents.Instruction;
    using Melrotra.Documents.Instruction.OutputInstructions;
    using Melrotra.Documents.Loading;
    using Melrotra.Documents.Views;
    using Melrotra.IO.PathResolving;
    using Melrotra.IO.PathResolving.Resolving;
    using Melrotra.Languages;
    using Melrotra.Translations;
    using Ninject;
    using Ninject.Features;
    using Xunit;
    using File = System.IO.File;

    public class DocumentProcessingTests
    {
        private readonly string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
        private readonly IKernel kernel = new MelrotraKernel();

        public DocumentProcessingTests()
        {
            new FeatureModuleLoader(kernel).Load(new DocumentProcessorFeature(), new DocumentLoaderFeature());
            kernel.Load(new EnvironmentFolderModule());
            kernel.Bind<ITranslator, ITranslatorModifier>().To<Translator>().InSingletonScope();
        }

        private string[] Process(Statement statement, params string[] paragraphs)
        {
            File.WriteAllBytes(Path.Combine(folder, "Template.docx"), TestDocuments.Create(WordprocessingDocumentType.Document, paragraphs));
            var shortcuts = new CustomShortcuts();
            shortcuts.Add(new CustomShortcut("solution", folder));
            var pathResolver = kernel.Get<IPathResolverFactory>().Create(kernel.Get<IEnvironmentFolder>(), shortcuts);
            var document = kernel.Get<IDocumentLoaderFactory>().Create(pathResolver, StatementMetadata.Ignored).Load(new ShortcutPath(@"%solution%\Template.docx"));
            var languageContext = new LanguageContext();
            languageContext.PushLanguage(new Language("de-CH"));

            var result = kernel.Get<IDocumentProcessorFactory>().Create(kernel.Get<ITranslator>()).Process(
                document, DocumentState.New, statement, StatementMetadata.Ignored, Enumerable.Empty<Melrotra.Documents.MasterProperties.IMasterPropertySourceData>(), languageContext,
                kernel.Get<IEnvironmentFolder>(), new List<AbsoluteFolderPath> { folder }, shortcuts, "Solution", string.Empty);

            var saved = Path.Combine(folder, "Result.docx");
            using (var stream = File.Create(saved))
            {
                result.DocumentWithOutputTargets.Single().Document.Save(stream, Aspose.Words.SaveFormat.Docx);
            }

            return TestDocuments.ReadParagraphs(saved);
        }

        private static Statement CreateStatement()
        {
            var outputs = new OutputStatements();
            outputs.AddOutputTargetForView(View.BuiltIn, new OutputTarget("Result", "docx", string.Empty));
            return new Statement { Outputs = outputs, Language = new Language("de-CH") };
        }

        [Fact]
        public void EvaluatesTheDocumentFunctionsInTheBody()
        {
            var paragraphs = Process(CreateStatement(), "Dear [[If('a'='A','Madam','Sir')]],", "[[Unknown('x')]]end");

            Assert.Equal(new[] { "Dear Madam,", "end" }, paragraphs);
        }
    }
}
