/*
 * Tests the solution upload service in two ways: through the kernel the web app's bootstrapper
 * builds, and inside an ASP.NET application domain that runs without a web server. In the second
 * way, the upload controls' handlers are called by reflection and their result is read back from
 * the session. Before each test, WriteOldSolutionFile puts Old.owp into SolutionFolder, which is
 * also the folder that Web.config is pointed at. Dispose removes it after each test, because xUnit
 * builds a new instance of the class for every test. The application domain is created once and
 * then shared by every test that needs it.
 */
namespace Melrotra.EdcServer.SolutionUploadService.Tests
{
    using System;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using System.Text;
    using System.Web;
    using System.Web.Hosting;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Xml.Linq;
    using AjaxControlToolkit;
    using Melrotra.EdcServer.Common;
    using Melrotra.EdcServer.SolutionUploadService.App_Start;
    using Melrotra.EdcServer.SolutionUploadService.SolutionUpload;
    using Melrotra.Tests;
    using Ninject;
    using Ninject.Extensions.AssemblyVersionInformation;
    using NLog;
    using NLog.Config;
    using Xunit;
    using File = System.IO.File;

    public class SolutionUploadTests : IDisposable
    {
        // The app's Web.config and NLog.config, copied beside the tests.
        private static readonly string App = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "App");

        // The SolutionDirectoryPath of the tests' App.config, resolved.
        private static readonly string SolutionFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Melrotra.SolutionUploadService.Tests", "Solution");

        /// <summary>
        /// Lazy, so the InApplication folder is built and the application domain started only when
        /// a test first needs them; later tests reuse the same instance.
        /// </summary>
        private static readonly Lazy<InApplication> Application = new Lazy<InApplication>(CreateApplication);

        /// <summary>
        /// Comes from the same bootstrapper method as the web app, so tests resolve the app's own
        /// bindings.
        /// </summary>
        private readonly IKernel kernel = CreateKernel();

        public void Dispose()
        {
            // Deletes the parent folder as well, so no test starts with a solution left by an
            // earlier one; the check avoids the exception Directory.Delete throws on a missing
            // path.
            if (Directory.Exists(SolutionFolder))
            {
                Directory.Delete(Path.GetDirectoryName(SolutionFolder), true);
            }
        }

        [Fact]
        public void ReplacesTheSolutionFolderWithTheZipsContent()
        {
            var oldFile = WriteOldSolutionFile();

            // The package holds Solution.owp and Templates/Letter.owt; Update gets the zip as
            // bytes, as an upload would deliver them.
            var result = kernel.Get<ISolutionUpdater>().Update(TestPackages.Package(("Solution.owp", "<Solution />"), ("Templates/Letter.owt", "letter")));

            Assert.True(result.Successful, result.ErrorMessage);
            // The last performed step shows how far processing got; a complete update ends with
            // extraction into the solution folder.
            Assert.Equal(SolutionUpdater.NewSolutionContentToSolutionDirectoryExtractedStep, result.PerformedProcessingSteps.Last());
            // Old.owp is not in the package, so its absence shows the folder was replaced rather
            // than merged.
            Assert.False(File.Exists(oldFile));
            Assert.Equal("letter", File.ReadAllText(Path.Combine(SolutionFolder, "Templates", "Letter.owt")));
        }

        [Fact]
        public void ReportsABrokenZipWithItsErrorAndKeepsTheOldSolution()
        {
            var oldFile = WriteOldSolutionFile();

            var result = kernel.Get<ISolutionUpdater>().Update(Encoding.UTF8.GetBytes("no zip"));

            Assert.False(result.Successful);
            // Processing stops right after the path was evaluated, before any step that touches
            // the folder, which is why Old.owp is still there below.
            Assert.Equal(SolutionUpdater.SolutionDirectoryPathEvaluatedStep, result.PerformedProcessingSteps.Last());
            Assert.Contains("ZipFile", result.ErrorMessage);
            Assert.True(File.Exists(oldFile));
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void RefusesAFileThatIsNotAZip(bool simpleUpload)
        {
            var oldFile = WriteOldSolutionFile();

            // Only a file name reaches the handler, so the refusal can rest only on the name
            // ending in .txt instead of .zip.
            var result = Application.Value.Upload(simpleUpload, "Solution.zip.txt");

            Assert.False(result.Successful);
            Assert.Equal("Only zip-files are allowed for upload.", result.ErrorMessage);
            Assert.True(File.Exists(oldFile));
        }

        [Fact]
        public void ShowsTheConfiguredMaximumFileSize()
        {
            // Read inside the application domain, so the value comes from the copied Web.config of
            // the app.
            Assert.Equal(50f, Application.Value.MaximumUploadFileSizeInMegaBytes());
        }

        [Fact]
        public void ShowsTheLogFileOfTheAppsNLogConfiguration()
        {
            // Puts the app's NLog.config into the process-wide LogManager so LogFileLocator sees
            // its file target; the finally block clears it so other tests do not inherit it.
            LogManager.Configuration = new XmlLoggingConfiguration(Path.Combine(App, "NLog.config"));
            try
            {
                Assert.Equal(Path.Combine(Path.GetTempPath(), "Melrotra", "SolutionUploadService.log"), kernel.Get<LogFileLocator>().RetrieveAbsoluteLogFilePath());
            }
            finally
            {
                LogManager.Configuration = null;
            }
        }

        [Fact]
        public void ShowsTheVersionOfTheApp()
        {
            Assert.StartsWith(typeof(SolutionUploadServiceModule).Assembly.GetName().Version.ToString(3) + "+", kernel.Get<VersionInformation>().ProductVersion);
        }

        /// <summary>
        /// GetMethod returns null if the bootstrapper's method is renamed or stops being non-public
        /// and static, and Invoke then throws.
        /// </summary>
        private static IKernel CreateKernel() => (IKernel)typeof(NinjectWebCommon).GetMethod("CreateKernel", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);

        /// <summary>
        /// An ASP.NET application domain without a web server: the app's Web.config with the tests' solution folder,
        /// and these assemblies in its bin folder.
        /// </summary>
        private static InApplication CreateApplication()
        {
            // Starts from an empty folder on every run, so stale assemblies or configuration from
            // an earlier build are not loaded.
            var root = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "InApplication");
            if (Directory.Exists(root))
            {
                Directory.Delete(root, true);
            }

            Directory.CreateDirectory(root);
            var webConfig = XDocument.Load(Path.Combine(App, "Web.config"));
            // Single throws unless exactly one add element carries the solution path key; its
            // value is redirected to SolutionFolder, where the tests write and Dispose cleans up.
            webConfig.Descendants("add").Single(setting => (string)setting.Attribute("key") == SolutionDirectoryPathProvider.SolutionDirectoryPathConfigurationKeyName).SetAttributeValue("value", SolutionFolder);
            webConfig.Save(Path.Combine(root, "Web.config"));
            var bin = Directory.CreateDirectory(Path.Combine(root, "bin")).FullName;
            // ASP.NET loads assemblies from root/bin, so InApplication and the app's types must be
            // copied there to be found.
            foreach (var assembly in Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory, "*.dll"))
            {
                File.Copy(assembly, Path.Combine(bin, Path.GetFileName(assembly)));
            }

            // Creates a new application domain with root as the physical path of virtual "/" and
            // builds InApplication in it; calls made on the returned object run in that domain.
            return (InApplication)ApplicationHost.CreateApplicationHost(typeof(InApplication), "/", root);
        }

        private static string WriteOldSolutionFile()
        {
            var oldFile = Path.Combine(Directory.CreateDirectory(SolutionFolder).FullName, "Old.owp");
            File.WriteAllText(oldFile, "old");
            return oldFile;
        }

        public class InApplication : MarshalByRefObject
        {
            /// <summary>
            /// Built inside the application domain, so it reads that domain's Web.config.
            /// </summary>
            private readonly IKernel kernel = CreateKernel();

            public float MaximumUploadFileSizeInMegaBytes()
            {
                // Gives the call a current HttpContext for a fake request to Default.aspx; the
                // request is built inside the hosted domain that ApplicationHost created.
                HttpContext.Current = new HttpContext(new SimpleWorkerRequest("Default.aspx", string.Empty, new StringWriter()));
                return kernel.Get<IWebConfigurationReader>().RetrieveMaximumUploadFileSizeFromConfigurationInMegaBytes();
            }

            /// <summary>Calls the upload control's handler as its page does on the post-back, and gives the result it keeps in the session.</summary>
            public UploadResult Upload(bool simpleUpload, string fileName)
            {
                var control = simpleUpload ? (UserControl)new UploadSolutionFileAsyncControl() : new UploadSolutionFileControl();
                // The control is not loaded by a real page, so it is given a bare Page to belong
                // to.
                control.Page = new Page();
                // Requests the page that hosts the chosen control: SimpleUpload.aspx for the async
                // control, Default.aspx for the other.
                HttpContext.Current = new HttpContext(new SimpleWorkerRequest(simpleUpload ? "SimpleUpload.aspx" : "Default.aspx", string.Empty, new StringWriter()));
                SessionStateUtility.AddHttpSessionStateToContext(HttpContext.Current, new HttpSessionStateContainer("session", new SessionStateItemCollection(), new HttpStaticObjectsCollection(), 20, true, HttpCookieMode.UseCookies, SessionStateMode.InProc, false));
                // The control is created with new rather than by the kernel, so its injected
                // members are filled in here.
                kernel.Inject(control);

                // Both handlers are non-public instance methods; each gets the control as sender
                // and the event arguments of its toolkit type, carrying the file name and, for
                // AjaxFileUpload, empty content.
                control.GetType()
                    .GetMethod(simpleUpload ? "AsyncFileUpload_OnUploadedComplete" : "AjaxFileUpload_OnUploadComplete", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(control, new object[] { control, simpleUpload ? new AsyncFileUploadEventArgs(fileName) : (EventArgs)new AjaxFileUploadEventArgs(fileName, new byte[0]) });
                return (UploadResult)HttpContext.Current.Session["uploadResult"];
            }
        }
    }
}
