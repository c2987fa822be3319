/*
 * Drives the EDC server's wizard operations through the service client of a shared ServerFixture
 * and checks what each reply holds. The operations covered are the template list of the solution's
 * chooser roots, a template's master properties with their data, the bytes of a downloaded
 * template, the refilled template list cache, and the fault for an unknown solution. Every request
 * names the fixture's solution as both its solution and its project.
 */
namespace Melrotra.EdcServer.WindowsService.Tests
{
    using System.IO;
    using System.Linq;
    using System.ServiceModel;
    using System.ServiceModel.Web;
    using Melrotra.EdcServer.WindowsService.Contract;
    using Xunit;

    /// <summary>
    /// The xUnit collection gives every test class in it one shared ServerFixture and runs those
    /// tests one after another, so the server and its static caches persist from test to test.
    /// </summary>
    [Collection(nameof(ServerCollection))]
    public class WizardTests
    {
        private const string Solution = ServerFixture.Solution;

        private readonly ServerFixture server;

        public WizardTests(ServerFixture server) => this.server = server;

        private IEdcServerWindowsService Service => server.Client;

        [Fact]
        public void ListsTheTemplatesOfTheSolutionsChooserRoots()
        {
            var response = Service.GetTemplatesList(new GetTemplatesListRequest { LanguageCode = "1033", SolutionId = Solution, ProjectId = Solution });

            // Single fails unless the solution offers exactly one folder.
            var letters = response.Structure.FolderList.Single();
            Assert.Equal("Letters", letters.Name);
            Assert.Equal(("Letter", "Contoso letter", "Letter.owt"), letters.TemplateList.Select(t => (t.Id, t.Name, t.FileName)).Single());
        }

        [Fact]
        public void ListsTheMasterPropertiesOfATemplateWithTheirData()
        {
            var response = Service.GetMasterPropertiesList(new GetMasterPropertiesListRequest
            {
                Id = "Letter", LanguageCode = "1033", FieldValues = "All", SolutionId = Solution, ProjectId = Solution, ResponseFormat = WebMessageFormat.Xml,
            });

            var author = response.MasterPropertyList.Single();
            Assert.Equal(("Author", "Author", "Authors"), (author.Id, author.Name, author.SourceId));
            Assert.Equal(new[] { "Name", "Phone" }, author.FieldList.Select(f => f.Id));
            var data = response.DataList.Single();
            Assert.Equal("Authors", data.Id);
            // The values are the data rows as XML without the DataSet's default root element. The
            // empty Phone stays as an empty element, and Floor still appears although it is not
            // among the master property's fields.
            Assert.DoesNotContain("NewDataSet", data.Values);
            Assert.Contains("<Name>Alice Contoso</Name>", data.Values);
            Assert.Contains("<Phone />", data.Values);
            Assert.Contains("<Floor>3</Floor>", data.Values);
        }

        [Fact]
        public void DownloadsATemplate()
        {
            var response = Service.DownloadTemplate(new DownloadTemplateRequest { TemplateFileName = "Letter.owt", SolutionId = Solution, ProjectId = Solution });

            Assert.Equal("Letter.owt", response.Name);
            Assert.Equal(File.ReadAllBytes(Path.Combine(ServerFixture.SolutionsFolder, "contosocom/contosocom/Data/Letters/Letter.owt")), response.Content);
        }

        [Fact]
        public void FillsTheTemplateListCacheAgainForThePopularLanguages()
        {
            // TemplateListGetResult is static, so its keys read afterwards show what the clear
            // refilled, one entry per language. Ordering them keeps the check independent of the
            // dictionary's order.
            Service.ClearTemplateListCache(new ClearTemplateListCacheRequest { SolutionId = Solution, ProjectId = Solution });

            Assert.Equal(new[] { "1031", "1033" }, TemporaryDataHolder.TemplateListGetResult.Keys.OrderBy(k => k));
        }

        [Fact]
        public void AnUnknownSolutionIsAResourceNotFoundFault()
        {
            var fault = Assert.Throws<FaultException<ResourceNotFoundFault>>(() => Service.GetMasterPropertiesList(new GetMasterPropertiesListRequest { Id = "Letter", FieldValues = "All", SolutionId = "unknown", ProjectId = Solution }));

            Assert.StartsWith("cannot load the solution `unknown`", fault.Detail.Message);
            // Stack-trace frames begin with " at ", so this checks that the fault carries only the
            // message and no trace.
            Assert.DoesNotContain(" at ", fault.Detail.Message);
        }
    }
}
