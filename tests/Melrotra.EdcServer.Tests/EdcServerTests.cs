namespace Melrotra.EdcServer.Tests
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Net;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.ServiceModel;
    using System.ServiceModel.Web;
    using System.Text;
    using System.Web;
    using System.Web.Hosting;
    using Melrotra.EdcServer.App_Start;
    using Melrotra.EdcServer.Contract;
    using Melrotra.EdcServer.WindowsService.Contract;
    using Melrotra.EdcServer.WizardService.Contract;
    using Ninject;
    using Ninject.Extensions.AssemblyVersionInformation;
    using Xunit;

    /// <summary>
    /// The REST services as the app's kernel builds them, on a request to the app at <see cref="ApplicationPath"/>, with a
    /// windows service that records what it receives.
    /// </summary>
    public class EdcServerTests
    {
        /// <summary>
        /// The tests expect SolutionId "contosocom" and ProjectId "letters" in every request built
        /// from this path, so changing these segments changes those expectations too.
        /// </summary>
        private const string ApplicationPath = "/melrotra/contosocom/letters/EdcServer";

        private readonly FakeWindowsService windowsService = new FakeWindowsService();
        private readonly RecordingWebOperationContext webOperationContext = new RecordingWebOperationContext();
        private readonly IKernel kernel = CreateKernel();

        public EdcServerTests()
        {
            // Rebind replaces the app's own bindings. ToConstant makes every service the kernel
            // builds share these two instances, so the test can read what they received.
            kernel.Rebind<IEdcServerWindowsService>().ToConstant(windowsService);
            kernel.Rebind<WebOperationContextWrapper>().ToConstant(webOperationContext);
        }

        [Fact]
        public void CreatesAnOrderForTheSolutionAndProjectOfTheAppPath()
        {
            var response = Service<Json.MelrotraOrders>("json/melrotraOrders.svc").CreateOrder(new PublicCreateOrderRequest { Format = "dcml" });

            // Answer records the operation name first and then the arguments, so the request
            // object sits at index 1.
            var request = Assert.IsType<CreateOrderRequest>(windowsService.Received[1]);
            Assert.Equal(("dcml", "contosocom", "letters"), (request.Format, request.SolutionId, request.ProjectId));
            Assert.Equal("order-1", response.OrderToken);
        }

        [Fact]
        public void UploadsAFileToTheOrder()
        {
            Service<Xml.MelrotraOrders>("xml/melrotraOrders.svc").UploadFile("order-1", new PublicUploadFileRequest { Id = "Letter.docx", Content = new byte[] { 1, 2 } });

            // UploadFile records its name, then the order token, then the request. Take(2) checks
            // the first two and index 2 holds the request.
            Assert.Equal(new object[] { nameof(IEdcServerWindowsService.UploadFile), "order-1" }, windowsService.Received.Take(2));
            var request = Assert.IsType<UploadFileRequest>(windowsService.Received[2]);
            Assert.Equal("Letter.docx", request.Id);
            Assert.Equal(new byte[] { 1, 2 }, request.Content);
            // The operation returns nothing, so the REST reply must carry no body.
            Assert.True(webOperationContext.EntityBodySuppressed);
        }

        [Fact]
        public void CreatesAnInstructionFromTheRawTextBody()
        {
            // The body arrives as a raw stream and reaches the windows service as the decoded text
            // "<Parameters />".
            var response = Service<Json.MelrotraOrders>("json/melrotraOrders.svc").CreateInstruction("order-1", new MemoryStream(Encoding.UTF8.GetBytes("<Parameters />")));

            Assert.Equal(new object[] { nameof(IEdcServerWindowsService.CreateInstruction), "order-1", "<Parameters />" }, windowsService.Received);
            Assert.Equal("instruction-1", response.InstructionToken);
        }

        [Fact]
        public void PollsTheInstructionState()
        {
            var response = Service<Xml.MelrotraOrders>("xml/melrotraOrders.svc").GetInstructionState("order-1", "instruction-1");

            Assert.Equal(new object[] { nameof(IEdcServerWindowsService.GetInstructionState), "order-1", "instruction-1" }, windowsService.Received);
            Assert.Equal("finished", response.State);
            Assert.Equal(new[] { "file-1" }, response.FileTokens);
        }

        [Fact]
        public void DownloadsTheResultFileAndTheReport()
        {
            var orders = Service<Json.MelrotraOrders>("json/melrotraOrders.svc");

            var file = orders.DownloadFile("order-1", "file-1");
            var report = orders.GetInstructionReport("order-1", "instruction-1");

            // Both calls record into the same list, in the order they are made.
            Assert.Equal(new object[] { nameof(IEdcServerWindowsService.DownloadFile), "file-1", nameof(IEdcServerWindowsService.DownloadProcessingReport), "order-1", "instruction-1" }, windowsService.Received);
            Assert.Equal(new[] { "Letter.docx", "Report.xml" }, new[] { file.Name, report.Name });
            Assert.Equal(new byte[] { 1 }, file.Content);
        }

        [Fact]
        public void CleansUpTheOrder()
        {
            Service<Xml.MelrotraOrders>("xml/melrotraOrders.svc").CleanUpOrder("order-1");

            Assert.Equal(new object[] { nameof(IEdcServerWindowsService.CleanUpOrder), "order-1" }, windowsService.Received);
            Assert.True(webOperationContext.EntityBodySuppressed);
        }

        [Fact]
        public void ListsTheTemplates()
        {
            var response = Service<Json.MelrotraWizard>("json/melrotraWizard.svc").GetTemplatesList("de");

            var request = Assert.IsType<GetTemplatesListRequest>(windowsService.Received[1]);
            Assert.Equal(("de", "contosocom", "letters"), (request.LanguageCode, request.SolutionId, request.ProjectId));
            Assert.Equal("Letters", response.Structure.FolderList.Single().Name);
        }

        [Fact]
        public void ListsTheMasterPropertiesOfATemplateInTheFormatOfTheServicesFolder()
        {
            var response = Service<Xml.MelrotraWizard>("xml/melrotraWizard.svc").GetMasterPropertiesList("Letter.dotx", "de", "All");

            var request = Assert.IsType<GetMasterPropertiesListRequest>(windowsService.Received[1]);
            // The service was resolved through the xml/ service file, and the request carries
            // WebMessageFormat.Xml.
            Assert.Equal(("Letter.dotx", "de", "All", WebMessageFormat.Xml, "contosocom", "letters"), (request.Id, request.LanguageCode, request.FieldValues, request.ResponseFormat, request.SolutionId, request.ProjectId));
            Assert.Equal(("Recipient", "Customers"), (response.MasterPropertyList.Single().Id, response.DataList.Single().Id));
        }

        [Fact]
        public void DownloadsATemplate()
        {
            var response = Service<Json.MelrotraWizard>("json/melrotraWizard.svc").DownloadTemplate(new PublicDownloadTemplateRequest { TemplateFileName = "Letter.dotx" });

            var request = Assert.IsType<DownloadTemplateRequest>(windowsService.Received[1]);
            Assert.Equal(("Letter.dotx", "contosocom", "letters"), (request.TemplateFileName, request.SolutionId, request.ProjectId));
            Assert.Equal("Letter.dotx", response.Name);
        }

        [Fact]
        public void ClearsTheTemplateListCache()
        {
            var response = Service<Xml.MelrotraWizard>("xml/melrotraWizard.svc").ClearTemplateListCache();

            var request = Assert.IsType<ClearTemplateListCacheRequest>(windowsService.Received[1]);
            Assert.Equal(("contosocom", "letters"), (request.SolutionId, request.ProjectId));
            // The windows service's ClearTemplateListCache returns nothing, so the REST service
            // produces this OK answer itself.
            Assert.Equal((HttpStatusCode.OK, "OK"), (response.StatusCode, response.Message));
        }

        [Fact]
        public void AnswersAnUnknownTokenWithNotFound()
        {
            // Answer records the operation before it throws, so Received still fills while the
            // fault is set.
            windowsService.Fault = new FaultException<ResourceNotFoundFault>(new ResourceNotFoundFault { Message = "unknown" });

            var response = Service<Json.MelrotraOrders>("json/melrotraOrders.svc").GetInstructionState("unknown", "instruction-1");

            // The fault does not propagate to the caller: the answer is null and the status is
            // 404.
            Assert.Null(response);
            Assert.Equal(HttpStatusCode.NotFound, webOperationContext.StatusCode);
        }

        [Fact]
        public void TheInfoPageShowsTheLogFileAndTheVersion()
        {
            // Renders the page inside a separate ASP.NET application domain, not in this test's
            // domain.
            var page = InApplication.Create().Render("_Default.aspx");

            Assert.Contains(Path.Combine(Path.GetTempPath(), "Melrotra", "EdcServer.log"), page);
            // Matches the version as the whole text between two tags, so a longer version that
            // merely contains it does not pass.
            Assert.Contains($">{kernel.Get<VersionInformation>().ProductVersion}<", page);
        }

        /// <summary>
        /// The method is found by name through reflection. Renaming it or making it take parameters
        /// fails only at run time, with a null reference on Invoke.
        /// </summary>
        private static IKernel CreateKernel() => (IKernel)typeof(NinjectWebCommon).GetMethod("CreateKernel", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);

        /// <summary>The service of the kernel, during a request to the given .svc file of the app.</summary>
        private T Service<T>(string serviceFile)
        {
            // This is set before kernel.Get because the services are built during a request to the
            // app path. Each call replaces the previous context.
            HttpContext.Current = new HttpContext(new SimpleWorkerRequest(ApplicationPath, AppDomain.CurrentDomain.BaseDirectory, serviceFile, string.Empty, new StringWriter()));
            return kernel.Get<T>();
        }

        /// <summary>The app (its markup, Web.config, NLog.config and these assemblies) in an ASP.NET application domain.</summary>
        public class InApplication : MarshalByRefObject
        {
            public static InApplication Create()
            {
                // The app root is the App folder below the test output. ASP.NET loads the app's
                // assemblies from its bin folder, including the one that defines InApplication.
                var root = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "App");
                var bin = Directory.CreateDirectory(Path.Combine(root, "bin")).FullName;
                foreach (var assembly in Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory, "*.dll"))
                {
                    // Overwrites the copies, so a second run finds no stale or conflicting files.
                    File.Copy(assembly, Path.Combine(bin, Path.GetFileName(assembly)), true);
                }

                // The result is a proxy of an instance living in the new domain, so Render runs
                // there.
                return (InApplication)ApplicationHost.CreateApplicationHost(typeof(InApplication), ApplicationPath, root);
            }

            public string Render(string page)
            {
                var output = new StringWriter();
                // This SimpleWorkerRequest constructor uses the application of the current domain.
                // That is why it is called inside the hosted domain and not from the test.
                HttpRuntime.ProcessRequest(new SimpleWorkerRequest(page, string.Empty, output));
                return output.ToString();
            }
        }

        /// <summary>
        /// Records only the two calls the services make on it; nothing is sent anywhere.
        /// </summary>
        private class RecordingWebOperationContext : WebOperationContextWrapper
        {
            public HttpStatusCode? StatusCode { get; private set; }

            public bool EntityBodySuppressed { get; private set; }

            public override void SetHttpReturnCode(HttpStatusCode statusCode) => StatusCode = statusCode;

            public override void SuppressEntityBody() => EntityBodySuppressed = true;
        }

        /// <summary>Records each operation's name and arguments, and answers with small results (or the fault, when set).</summary>
        private class FakeWindowsService : IEdcServerWindowsService
        {
            public List<object> Received { get; } = new List<object>();

            public Exception Fault { get; set; }

            public string CreateOrder(CreateOrderRequest createOrderRequest) => Answer("order-1", new object[] { createOrderRequest });

            public void UploadFile(string orderToken, UploadFileRequest uploadFileRequest) => Answer(0, new object[] { orderToken, uploadFileRequest });

            public string CreateInstruction(string orderToken, string instruction) => Answer("instruction-1", new object[] { orderToken, instruction });

            public InstructionStateResponse GetInstructionState(string orderToken, string instructionToken) =>
                Answer(ResponseFactory.CreateInstructionStateResponseWithFiles(InstructionStateResponse.FinishedState, new FileTokenList(new[] { "file-1" })), new object[] { orderToken, instructionToken });

            public FileDownloadResponse DownloadFile(string fileToken) => Answer(ResponseFactory.CreateFileDownloadResponseWithFile(new byte[] { 1 }, "Letter.docx"), new object[] { fileToken });

            public void CleanUpOrder(string orderToken) => Answer(0, new object[] { orderToken });

            public FileDownloadResponse DownloadProcessingReport(string orderToken, string instructionToken) =>
                Answer(ResponseFactory.CreateFileDownloadResponseWithFile(new byte[] { 1 }, "Report.xml"), new object[] { orderToken, instructionToken });

            public TemplatesListReponse GetTemplatesList(GetTemplatesListRequest getTemplatesListRequest) =>
                Answer(new TemplatesListReponse { Structure = new Structure { FolderList = new FolderList { new Folder { Name = "Letters" } } } }, new object[] { getTemplatesListRequest });

            public MasterPropertiesListResponse GetMasterPropertiesList(GetMasterPropertiesListRequest getMasterPropertiesListRequest) =>
                Answer(new MasterPropertiesListResponse { MasterPropertyList = new MasterPropertyList { new MasterProperty { Id = "Recipient" } }, DataList = new DataList { new Data { Id = "Customers" } } }, new object[] { getMasterPropertiesListRequest });

            public FileDownloadResponse DownloadTemplate(DownloadTemplateRequest downloadTemplateRequest) =>
                Answer(ResponseFactory.CreateFileDownloadResponseWithFile(new byte[] { 1 }, "Letter.dotx"), new object[] { downloadTemplateRequest });

            public void ClearTemplateListCache(ClearTemplateListCacheRequest clearTemplateListCacheRequest) => Answer(0, new object[] { clearTemplateListCacheRequest });

            /// <summary>
            /// Void operations pass 0 as a throwaway answer. The operation name comes from the
            /// calling member.
            /// </summary>
            private T Answer<T>(T answer, object[] arguments, [CallerMemberName] string operation = null)
            {
                Received.Add(operation);
                Received.AddRange(arguments);
                // Throwing comes after recording, so a faulted call is still visible in Received.
                return Fault == null ? answer : throw Fault;
            }
        }
    }
}
