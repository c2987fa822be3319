namespace Melrotra.EdcServer.WindowsService.Tests
{
    using System;
    using System.Diagnostics;
    using System.IO;
    using System.Linq;
    using System.ServiceModel;
    using System.Text;
    using System.Threading;
    using Appccelerate.EventBroker;
    using Melrotra.Dcml.Delivering.Download;
    using Melrotra.Documents;
    using Melrotra.EdcServer.WindowsService.Contract;
    using Melrotra.EdcServer.WindowsService.Orders;
    using Ninject;
    using Xunit;

    /// <summary>
    /// Tests in one xUnit collection share the ServerFixture and do not run in parallel with each
    /// other.
    /// </summary>
    [Collection(nameof(ServerCollection))]
    public class OrderTests
    {
        /// <summary>
        /// One output of letter.docx with a Download delivery, appended to the create and edit
        /// statements.
        /// </summary>
        private const string Download = "<Outputs><Output><View>Original</View><Targets><Target><FileName>letter.docx</FileName><Delivery><Download/></Delivery></Target></Targets></Output></Outputs>";

        private readonly ServerFixture server;

        public OrderTests(ServerFixture server) => this.server = server;

        private IEdcServerWindowsService Service => server.Client;

        [Fact]
        public void CreatesOrdersForDcmlAndOscAndRefusesAnotherFormat()
        {
            Assert.NotEmpty(server.Client.CreateOrder(new CreateOrderRequest { Format = "dcml", SolutionId = ServerFixture.Solution, ProjectId = ServerFixture.Solution }));
            // The format is accepted with surrounding spaces and in upper case.
            Assert.NotEmpty(server.Client.CreateOrder(new CreateOrderRequest { Format = " OSC ", SolutionId = ServerFixture.Solution, ProjectId = ServerFixture.Solution }));

            // The request has no solution or project, yet the fault is about the format.
            var fault = Assert.Throws<FaultException<InvalidOrderFormatFault>>(() => server.Client.CreateOrder(new CreateOrderRequest { Format = "pdf" }));
            Assert.Equal("Invalid format: pdf", fault.Detail.Message);
        }

        [Fact]
        public void AnUnknownTokenIsAResourceNotFoundFault()
        {
            var fault = Assert.Throws<FaultException<ResourceNotFoundFault>>(() => server.Client.GetInstructionState("unknown", "instruction"));

            Assert.Equal("order `unknown` does not exist!", fault.Detail.Message);
        }

        [Fact]
        public void KeepsAnUploadedFileForTheOrder()
        {
            var order = server.NewOrder();

            Service.UploadFile(order, new UploadFileRequest { Id = "in.docx", Content = new byte[] { 1, 2, 3 } });

            var upload = server.Kernel.Get<IOrderStateDepot>().GetUploadedFileOfOrder(order, "in.docx");
            Assert.Equal(new byte[] { 1, 2, 3 }, File.ReadAllBytes(upload.AbsoluteFilePath!.Value));
        }

        [Fact]
        public void RunsAnInstructionThatCreatesADocumentAndWritesItsProcessingReport()
        {
            var order = server.NewOrder();

            var instruction = Service.CreateInstruction(order, Dcml("<CreateDocument><TemplateId>Letter</TemplateId>" + Download + "</CreateDocument>"));

            Assert.Equal("finished", WaitUntilDone(order, instruction).State);
            var report = Service.DownloadProcessingReport(order, instruction);
            Assert.Equal("Processing.report", report.Name);
            Assert.Contains("<LoadSolution>Ok</LoadSolution>", Encoding.UTF8.GetString(report.Content));
        }

        [Fact]
        public void RunsAnInstructionThatEditsAnUploadedDocument()
        {
            var order = server.NewOrder();
            var docx = new MemoryStream();
            new Aspose.Words.Document().Save(docx, Aspose.Words.SaveFormat.Docx);
            Service.UploadFile(order, new UploadFileRequest { Id = "in.docx", Content = docx.ToArray() });

            var instruction = Service.CreateInstruction(order, Dcml("<EditDocument><DocumentId>in.docx</DocumentId>" + Download + "</EditDocument>"));

            Assert.Equal("finished", WaitUntilDone(order, instruction).State);
        }

        [Fact]
        public void DownloadsAFileCreatedForTheInstruction()
        {
            var order = server.NewOrder();
            // An empty statement. Waiting for it makes the instruction done before the file is
            // announced.
            var instruction = Service.CreateInstruction(order, Dcml(string.Empty));
            WaitUntilDone(order, instruction);
            var file = Path.GetTempFileName();
            File.WriteAllText(file, "letter");

            // As the download delivery announces each file it creates.
            var delivery = new Delivery();
            server.Kernel.Get<IEventBroker>().Register(delivery);
            // The file token contains the order token, so orders in the shared fixture never
            // collide.
            delivery.Announce(new TemporaryFileCreatedEventArgs(new StatementMetadata(new EdcServerStatementMetadata { OrderToken = order, InstructionToken = instruction }, Optional<string>.CreateNotSet()), "file-" + order, "letter.docx", file));

            var token = Service.GetInstructionState(order, instruction).FileTokens.Single();
            var download = Service.DownloadFile(token);
            Assert.Equal(("letter.docx", "letter"), (download.Name, Encoding.UTF8.GetString(download.Content)));
        }

        [Fact]
        public void CleansUpAnOrderWithItsFiles()
        {
            var order = server.NewOrder();
            Service.UploadFile(order, new UploadFileRequest { Id = "in.docx", Content = new byte[] { 1 } });
            var upload = server.Kernel.Get<IOrderStateDepot>().GetUploadedFileOfOrder(order, "in.docx").AbsoluteFilePath!.Value;

            Service.CleanUpOrder(order);

            Assert.False(File.Exists(upload));
            // Once cleaned up, the order token is unknown to every further operation.
            Assert.Throws<FaultException<ResourceNotFoundFault>>(() => Service.CreateInstruction(order, Dcml(string.Empty)));
        }

        private static string Dcml(string statement) =>
            $"<DCML Version=\"1\"><Control><ProcessingReport><Path>%temp%</Path></ProcessingReport></Control><Instruction>{statement}</Instruction></DCML>";

        private InstructionStateResponse WaitUntilDone(string order, string instruction)
        {
            var watch = Stopwatch.StartNew();
            InstructionStateResponse state;
            // Polls while the state is "processing", for at most a minute. On timeout the state
            // returned is still "processing", and the caller's assert fails on it.
            while ((state = Service.GetInstructionState(order, instruction)).State == "processing" && watch.Elapsed < TimeSpan.FromMinutes(1))
            {
                Thread.Sleep(100);
            }

            return state;
        }

        public class Delivery
        {
            /// <summary>
            /// The topic must match the one the server subscribes to. The empty delegate lets
            /// Announce run with no subscriber.
            /// </summary>
            [EventPublication("topic://TemporaryOutput.FileCreated")]
            public event EventHandler<TemporaryFileCreatedEventArgs> FileCreated = delegate { };

            public void Announce(TemporaryFileCreatedEventArgs file) => FileCreated(this, file);
        }
    }
}
