/*
 * Tests the preprocessing that turns raw instruction text into statements before any parsing.
 * Functions written in [[ ]] are evaluated against the Data block and replaced by their results.
 * The Control block becomes the report settings. Older DCML and OSC instructions are upgraded into
 * the version 1 statement shape. Preprocess and Parse run each test through the kernel's
 * preprocessor factory and the CreateDocument parser.
 */
namespace Melrotra.Dcml.Tests
{
    using System.IO;
    using System.Linq;
    using System.Xml.Linq;
    using Melrotra.Dcml.Instruction.CreateDocuments;
    using Melrotra.Dcml.InstructionPreprocessing;
    using Melrotra.Dcml.InstructionPreprocessing.DcmlFunctions.DataFunctions.AdoData;
    using Melrotra.Dcml.Parsing.CreateDocuments;
    using Melrotra.Documents.DataEndpoints.Bookmarks;
    using Melrotra.Documents.Views;
    using Melrotra.IO.PathResolving;
    using Mono.Data.Sqlite;
    using Ninject;
    using Xunit;

    public class PreprocessingTests
    {
        private readonly IKernel kernel = TestKernel.Create();

        [Fact]
        public void ReplacesTheInstructionFunctionsOfADcmlInstructionWithItsData()
        {
            // XPathValue over two customers gives the first one, Anna, and XPathCount gives 2.
            // XPathLoop binds c to each Customer and joins strings with &, so it emits one
            // Bookmark per customer. The &amp; in the data must come out as a plain & in the text.
            const string Dcml = @"[[XmlPrologue('version=""1.0"" encoding=""utf-8""')]]
<DCML Version=""1"">
  <Control><ProcessingReport><Path>%out%</Path></ProcessingReport></Control>
  <Data><Customers><Customer Id=""1""><Name>Anna</Name></Customer><Customer Id=""2""><Name>Ben &amp; Co</Name></Customer></Customers></Data>
  <Instruction>
    <CreateDocument>
      <TemplateId>letter</TemplateId>
      <Bookmarks>
        <Bookmark><Name>First</Name><Text>[[XPathValue('Customers/Customer/Name')]]</Text></Bookmark>
        <Bookmark><Name>Count</Name><Text>[[XPathCount('Customers/Customer')]]</Text></Bookmark>
        [[XPathLoop('c', 'Customers/Customer', '<Bookmark><Name>Customer' & XPathLoopValue('c', '@Id') & '</Name><Text>' & XPathLoopValue('c', 'Name') & '</Text></Bookmark>')]]
      </Bookmarks>
    </CreateDocument>
  </Instruction>
</DCML>";

            var instruction = Preprocess(Dcml);

            Assert.Equal(
                new[] { "First=Anna", "Count=2", "Customer1=Anna", "Customer2=Ben & Co" },
                instruction.Statements.Single().Descendants("Bookmark").Select(b => b.Element("Name").Value + "=" + b.Element("Text").Value));
            // A ProcessingReport element with only a Path turns the report on and keeps the
            // default file name.
            Assert.True(instruction.Report.CreateReport);
            Assert.Equal(ReportCreationParameter.DefaultReportFilename, instruction.Report.Filename);
            Assert.Equal("%out%", (string)instruction.Report.Path);
        }

        [Fact]
        public void FillsTheDataFromADatabaseWithTheAdoDataFunction()
        {
            // The database file gets its own folder so that the AdoData connection string can name
            // it.
            var database = Path.Combine(TestKernel.NewFolder(), "customers.db");
            using (var connection = new SqliteConnection("Data Source=" + database))
            {
                connection.Open();
                // Both commands get the same parameter; only the INSERT uses it.
                foreach (var sql in new[] { "CREATE TABLE Customer (Name TEXT)", "INSERT INTO Customer VALUES (@name)" })
                {
                    using (var command = new SqliteCommand(sql, connection))
                    {
                        command.Parameters.AddWithValue("@name", "Anna");
                        command.ExecuteNonQuery();
                    }
                }
            }

            // AdoData takes the provider, the connection string and the query. Its rows appear
            // under NewDataSet/Table, the default names of an ADO.NET DataSet, as the XPath in
            // TemplateId relies on.
            var instruction = Preprocess($@"<DCML Version=""1"">
  <Data>[[AdoData('Mono.Data.Sqlite', 'Data Source={database}', 'SELECT Name FROM Customer')]]</Data>
  <Instruction><CreateDocument><TemplateId>[[XPathValue('NewDataSet/Table/Name')]]</TemplateId></CreateDocument></Instruction>
</DCML>");

            Assert.Equal("Anna", instruction.Statements.Single().Element("TemplateId").Value);
        }

        [Fact]
        public void UpgradesADcmlV0InstructionToVersion1()
        {
            // The old form has no Version attribute. It uses TemplateID, gives bookmark names as
            // attributes, and has SaveAsLocation elements that each become one output target.
            var instruction = Preprocess(@"<DCML>
  <Control><ProcessingReport Path=""%out%"" Filename=""report.xml""/></Control>
  <Data><Customer><Name>Anna</Name></Customer></Data>
  <Instruction>
    <CreateDocument CustomId=""v0"">
      <TemplateID>letter</TemplateID>
      <Bookmarks><Bookmark Name=""Name"">[[XPathValue('Customer/Name')]]</Bookmark></Bookmarks>
      <SaveAsLocation Path=""%out%"" Filename=""letter.docx"" DeliveryMethod=""Save""/>
      <SaveAsLocation Filename=""letter.pdf"" DeliveryMethod=""Download""/>
    </CreateDocument>
  </Instruction>
</DCML>");

            var statement = Parse(instruction.Statements.Single());
            Assert.Equal("v0", statement.CustomId.Value);
            Assert.Equal("letter", statement.Template);
            Assert.Equal("Anna", (string)statement.GetDataEndpoints<Bookmark>().Single().Source);
            // With no Output view, the upgraded targets sit under View.UseDocumentView, and the
            // Download location has no Path, so its path prints empty.
            Assert.Equal(
                new[] { "letter.docx docx Save %out%", "letter.pdf pdf Download " },
                statement.Outputs.GetOutputTargets(View.UseDocumentView).Select(t =>
                    $"{t.FileName} {t.FileFormat} {t.OutputDeliveries.Single().DeliveryMethod} {(string)t.OutputDeliveries.Single().FilePath}"));
            // The Filename attribute of the old ProcessingReport replaces the default report name.
            Assert.Equal("report.xml", instruction.Report.Filename);
        }

        [Fact]
        public void UpgradesTheOscInstructionOfTheTestClient()
        {
            // An OSC instruction with a Parameters root that gives the language as a number and
            // names the template.
            var osc = @"<Parameters>
    <CreateDocument>
        <Language>2055</Language>
        <TemplateID>letter</TemplateID>
        <ShowDocumentWizard>-1</ShowDocumentWizard>
    </CreateDocument>
</Parameters>";

            var statements = kernel.Get<IInstructionPreprocessorFactory>().GetOscPreprocessor().Preprocess(osc).Statements;

            var statement = Parse(statements.Single());
            Assert.Equal("letter", statement.Template);
            // The numeric language 2055 is kept as the culture's LCID.
            Assert.Equal(2055, statement.Language.Value.CultureInfo.LCID);
            var target = statement.Outputs.GetOutputTargets(View.UseDocumentView).Single();
            // With no target in the input, the upgrade adds one: letter.docx, named after the
            // template, delivered by Download.
            Assert.Equal("letter.docx docx Download", $"{target.FileName} {target.FileFormat} {target.OutputDeliveries.Single().DeliveryMethod}");
        }

        private PreprocessedInstruction Preprocess(string dcml)
        {
            // The DCML preprocessor is built from the environment folder, no custom shortcuts, and
            // the kernel's ADO connection, which AdoData uses.
            return kernel.Get<IInstructionPreprocessorFactory>()
                .GetDcmlPreprocessor(kernel.Get<IEnvironmentFolder>(), CustomShortcuts.Empty, kernel.Get<IAdoConnection>())
                .Preprocess(dcml);
        }

        private ICreateDocumentStatement Parse(XElement statement)
        {
            // Passes true as the parser's flag, as the other tests here do.
            return kernel.Get<ICreateDocumentStatementParserFactory>().Create().Parse(statement, true);
        }
    }
}
