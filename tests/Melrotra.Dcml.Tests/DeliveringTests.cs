/*
 * Tests delivering a generated document through the kernel that TestKernel creates. Deliver parses
 * a CreateDocument statement around the given Target XML and builds an Aspose document holding the
 * text Hello. It then passes the document, with the statement's only view and that view's targets,
 * to the deliverer. The %out% shortcut points at this test's output folder. Downloads are seen by
 * registering DownloadListener on the event broker before delivering.
 */
namespace Melrotra.Dcml.Tests
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Text;
    using System.Xml.Linq;
    using Appccelerate.EventBroker;
    using Appccelerate.EventBroker.Handlers;
    using Aspose.Words;
    using Melrotra.Configuration;
    using Melrotra.Dcml.Delivering;
    using Melrotra.Dcml.Delivering.Download;
    using Melrotra.Dcml.Parsing.CreateDocuments;
    using Melrotra.Dcml.Reporting;
    using Melrotra.Dcml.TemporaryFile;
    using Melrotra.Documents;
    using Melrotra.Documents.DocumentProcessing;
    using Melrotra.EdcServer.WindowsService.Delivering;
    using Melrotra.IO.PathResolving;
    using Ninject;
    using Xunit;

    public class DeliveringTests
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so each test has its own kernel and folder,
        /// and a module loaded in one test stays out of the others.
        /// </summary>
        private readonly IKernel kernel = TestKernel.Create();
        private readonly string outputFolder = TestKernel.NewFolder();

        [Fact]
        public void SavesADocxToTheOutputFolderAndKeepsOneForDownload()
        {
            // Registered before Deliver so that the file event of the Download delivery reaches
            // Files.
            var downloads = new DownloadListener();
            kernel.Get<IEventBroker>().Register(downloads);

            // One target with two deliveries: Save to %out%, which Deliver maps to outputFolder,
            // and Download, which publishes a temporary file.
            Deliver("<Target><FileName>letter.docx</FileName><Delivery><Save><Path>%out%</Path></Save><Download/></Delivery></Target>");

            // Reading the file back through Aspose checks that it is a real docx that contains the
            // written text.
            Assert.Contains("Hello", new Document(new MemoryStream(File.ReadAllBytes(Path.Combine(outputFolder, "letter.docx")))).Range.Text);
            var download = downloads.Files.Single();
            Assert.Equal("letter.docx", download.Filename);
            // The download copy must match the saved file byte for byte.
            Assert.Equal(File.ReadAllBytes(Path.Combine(outputFolder, "letter.docx")), File.ReadAllBytes(download.AbsoluteFilePath));
        }

        [Fact]
        public void ADeliveryThatFailsLeavesTheOtherDeliveriesOfTheTarget()
        {
            var downloads = new DownloadListener();
            kernel.Get<IEventBroker>().Register(downloads);

            // Deliver defines no %unknown% shortcut, so the Save cannot resolve its path; the test
            // expects Deliver not to throw and the Download still to produce its file.
            Deliver("<Target><FileName>letter.docx</FileName><Delivery><Save><Path>%unknown%</Path></Save><Download/></Delivery></Target>");

            Assert.True(File.Exists(downloads.Files.Single().AbsoluteFilePath));
        }

        [Fact]
        public void SavesAPdf()
        {
            Deliver("<Target><FileName>letter.pdf</FileName><Delivery><Save><Path>%out%</Path></Save></Delivery></Target>");

            var pdf = File.ReadAllBytes(Path.Combine(outputFolder, "letter.pdf"));
            // The first eight bytes are the PDF header with its version, which shows that the .pdf
            // file name chose the format.
            Assert.Equal("%PDF-1.5", Encoding.ASCII.GetString(pdf, 0, 8));
        }

        [Fact]
        public void WritesTheProcessingReportOfTheDeliveries()
        {
            // The module is loaded and the generator resolved before Deliver, so the delivery that
            // follows appears in the report written below.
            kernel.Load(new ProcessingReportModule());
            var generator = kernel.Get<ProcessingReportGenerator>();

            // No saver writes odt, so the target is skipped with a warning.
            Deliver("<Target><FileName>letter.odt</FileName><Delivery><Save><Path>%out%</Path></Save></Delivery></Target>");
            generator.GenerateReport(outputFolder, "report.xml");

            var report = XDocument.Load(Path.Combine(outputFolder, "report.xml")).Root;
            // Counts reads the summary children in element order: Ok, Warning, Error. That is 0
            // ok, 1 warning, 0 errors for the one document.
            Assert.Equal("0 1 0", Counts(report.Element("Summary").Element("Documents")));
            var document = report.Element("Documents").Elements("Document").Single();
            // The CustomId comes from the statement that Deliver builds, through the
            // StatementMetadata handed to the deliverer.
            Assert.Equal("letter-1", document.Attribute("CustomId").Value);
            Assert.Equal("0 1 0", Counts(document.Element("Summary").Element("Outputs")));
            var target = document.Element("Details").Descendants("Target").Single();
            Assert.Equal("letter.odt Warning", target.Element("FileName").Value + " " + target.Element("Delivery").Element("State").Value);
        }

        /// <summary>The Ok, Warning and Error counts of a report summary.</summary>
        private static string Counts(XElement summary) => string.Join(" ", summary.Elements().Select(e => e.Value));

        /// <summary>Delivers a document with the text Hello to the output target given, as the server's document creator does.</summary>
        private void Deliver(string target)
        {
            // The Output wraps the given target without a View element, and the parser is passed
            // true as its flag.
            var statement = kernel.Get<ICreateDocumentStatementParserFactory>().Create().Parse(
                XElement.Parse($"<CreateDocument CustomId=\"letter-1\"><TemplateId>letter</TemplateId><Outputs><Output><Targets>{target}</Targets></Output></Outputs></CreateDocument>"), true);
            var document = new Document();
            new DocumentBuilder(document).Write("Hello");
            var shortcuts = new CustomShortcuts();
            shortcuts.Add(new CustomShortcut("out", outputFolder));

            // Both path resolvers come from one factory: the temporary saver's has no custom
            // shortcuts, the deliverer's has %out%, so only the deliveries resolve the output
            // folder.
            var pathResolverFactory = kernel.Get<IPathResolverFactory>();
            var environmentFolder = kernel.Get<IEnvironmentFolder>();
            var temporaryFileSaver = kernel.Get<ITemporaryFileFactory>().CreateSaver(
                kernel.Get<IDateTimeProvider>(), kernel.Get<IApplicationConfigurationReader>(), pathResolverFactory.Create(environmentFolder, CustomShortcuts.Empty));
            // The statement has exactly one Output, so Single finds its view, and the targets of
            // that view are the ones delivered.
            var view = statement.Outputs.Views.Single();
            // The StatementMetadata gets null as its first argument and the statement's CustomId;
            // NoDocumentOpener takes the place of the opener.
            kernel.Get<IDocumentDelivererFactory>()
                .Create(pathResolverFactory.Create(environmentFolder, shortcuts), temporaryFileSaver, kernel.Get<ITokenGenerator>(),
                    new StatementMetadata(null, statement.CustomId), new NoDocumentOpener())
                .Deliver(new DocumentWithOutputTargets(document, view, statement.Outputs.GetOutputTargets(view)));
        }

        /// <summary>
        /// Open does nothing, so a delivery that asks to open its file shows nothing during the
        /// tests.
        /// </summary>
        private class NoDocumentOpener : IDocumentOpener
        {
            public void Open(Appccelerate.IO.AbsoluteFilePath filePath)
            {
            }
        }

        /// <summary>
        /// Collects every file that the temporary output publishes, in the order they are
        /// published.
        /// </summary>
        public class DownloadListener
        {
            public List<TemporaryFileCreatedEventArgs> Files { get; } = new List<TemporaryFileCreatedEventArgs>();

            /// <summary>
            /// OnPublisher runs the handler on the publishing thread, so Files is filled before
            /// Deliver returns and the asserts can read it straight away.
            /// </summary>
            [EventSubscription("topic://TemporaryOutput.FileCreated", typeof(OnPublisher))]
            public void HandleTemporaryFileCreated(TemporaryFileCreatedEventArgs eventArgs) => Files.Add(eventArgs);
        }
    }
}
