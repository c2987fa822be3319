namespace Melrotra.DcmlFormulaResolver.Tests
{
    using System;
    using System.IO;
    using System.Net;
    using System.Text.RegularExpressions;
    using Melrotra.DcmlFormulaResolver.Messages;
    using Melrotra.DcmlFormulaResolver.OpenDocument;
    using Melrotra.DcmlFormulaResolver.Result;
    using Melrotra.Tests;
    using Mono.Data.Sqlite;
    using Ninject;
    using Ninject.Features;
    using Ninject.Planning.Strategies;
    using Xunit;

    /// <summary>
    /// The jobs of the resolver's window, through the three view models its shell holds, on the kernel the bootstrapper
    /// builds; the shell itself only for the command line, whose file it opens on activation. Its HandleDrop takes WPF's
    /// DragEventArgs, which Mono lacks.
    /// </summary>
    public class DcmlFormulaResolverTests
    {
        private readonly string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
        private readonly OpenDocumentViewModel openDocument;
        private readonly MessageViewModel message;
        private readonly ResultViewModel result;

        public DcmlFormulaResolverTests()
        {
            var kernel = Kernel();
            openDocument = kernel.Get<OpenDocumentViewModel>();
            message = kernel.Get<MessageViewModel>();
            result = kernel.Get<ResultViewModel>();
        }

        /// <summary>The kernel as the bootstrapper builds it.</summary>
        private static IKernel Kernel()
        {
            var kernel = new MelrotraKernel();
            new FeatureModuleLoader(kernel).Load(new DcmlFormulaResolverFeature());
            return kernel;
        }

        /// <summary>
        /// Started by a test as the resolver program with its command line: shows the shell, as the bootstrapper does on
        /// startup, and prints the message and the result that its panels show.
        /// </summary>
        public static void Main()
        {
            var kernel = Kernel();
            // Mono has no WPF, and the shell's HandleDrop takes its DragEventArgs: so no method is searched for injection
            // attributes, as none of these classes has one.
            kernel.Components.Remove<IPlanningStrategy, MethodReflectionStrategy>();
            var shell = kernel.Get<ShellViewModel>();
            Console.WriteLine(shell.Message.Message);
            Console.WriteLine(shell.Result.Data);
        }

        /// <summary>The resolved DCML that the result's colorized HTML shows.</summary>
        private string ResultXml => Xml(result.Data);

        private static string Xml(string html) => WebUtility.HtmlDecode(Regex.Replace(html, "<[^>]*>", string.Empty));

        private string Write(string fileName, string content)
        {
            var path = Path.Combine(folder, fileName);
            File.WriteAllText(path, content);
            return path;
        }

        /// <summary>A document with the data given, whose template id an XPathValue formula reads from that data.</summary>
        private static string Dcml(string data) => $@"<DCML Version=""1"">
  <Data>{data}</Data>
  <Instruction><CreateDocument><TemplateId>[[XPathValue('NewDataSet/Table/Name')]]</TemplateId></CreateDocument></Instruction>
</DCML>";

        /// <summary>The data as the AdoData function gives it: a table of one customer's name.</summary>
        private static string Table(string name) => $"<NewDataSet><Table><Name>{name}</Name></Table></NewDataSet>";

        /// <summary>A solution file and a database of one customer, read by the AdoData function.</summary>
        private (string solution, string data) SolutionWithDatabase()
        {
            var database = Path.Combine(folder, "customers.db");
            using (var connection = new SqliteConnection("Data Source=" + database))
            {
                connection.Open();
                new SqliteCommand("CREATE TABLE Customer (Name TEXT); INSERT INTO Customer VALUES ('Anna')", connection).ExecuteNonQuery();
            }

            var solution = Write("solution.owp", $@"<DataDefinitionTable><IDName>Demo</IDName>
  <DataItem uid=""L""><Type Name=""OawDatabase""/><IDName>Language</IDName><Location Type=""1"" Path=""{folder}"" Filename=""Language.owd""/></DataItem>
</DataDefinitionTable>");
            return (solution, $"[[AdoData('Mono.Data.Sqlite', 'Data Source={database}', 'SELECT Name FROM Customer')]]");
        }

        [Fact]
        public void ResolvesTheFormulasOfAnOpenedDocumentWithoutASolution()
        {
            openDocument.OpenDocumentFile(Write("letter.dcml", Dcml(Table("Ben &amp; Co"))));

            Assert.StartsWith("<div", result.Data);
            Assert.Contains("<TemplateId>Ben &amp; Co</TemplateId>", ResultXml);
            Assert.Equal("Given DCML is a valid version 1 DCML", message.Message);
            Assert.False(message.HasError);
        }

        [Fact]
        public void ResolvesTheDocumentGivenOnTheCommandLine()
        {
            var document = Write("letter.dcml", Dcml(Table("Anna")));

            var (_, printed) = TestPrograms.Run(typeof(DcmlFormulaResolverTests), $"\"{document}\"");

            Assert.StartsWith("Given DCML is a valid version 1 DCML", printed);
            Assert.Contains("<TemplateId>Anna</TemplateId>", Xml(printed));
        }

        [Fact]
        public void ShowsTheParseErrorOfAFormula()
        {
            openDocument.OpenDocumentFile(Write("letter.dcml", Dcml(Table("Anna")).Replace("Name')]]", "Name']]")));

            Assert.True(message.HasError);
            Assert.StartsWith("Error while parsing function: XPathValue('NewDataSet/Table/Name'", message.Message);
        }

        [Fact]
        public void ResolvesTheDataFunctionsWithASolution()
        {
            var (solution, data) = SolutionWithDatabase();
            openDocument.OpenSolutionFile(solution);

            openDocument.OpenDocumentFile(Write("letter.dcml", Dcml(data)));

            Assert.Contains("<TemplateId>Anna</TemplateId>", ResultXml);
            Assert.False(message.HasError);
        }

        [Fact]
        public void ShowsTheErrorsOfAnInvalidDcml()
        {
            openDocument.OpenDocumentFile(Write("letter.dcml", @"<DCML Version=""1"">
  <Instruction><CreateDocument><TemplateID>letter</TemplateID></CreateDocument></Instruction>
</DCML>"));

            Assert.True(message.HasError);
            Assert.StartsWith("Given DCML is not a valid version 1 DCML", message.Message);
            Assert.Contains("Error on line 2", message.Message);
            Assert.Contains("TemplateID", message.Message);
        }

        [Fact]
        public void ReloadReadsTheDocumentAgain()
        {
            var document = Write("letter.dcml", Dcml(Table("Anna")));
            openDocument.OpenDocumentFile(document);
            File.WriteAllText(document, Dcml(Table("Berta")));

            openDocument.Reload();

            Assert.Contains("<TemplateId>Berta</TemplateId>", ResultXml);
        }

        [Fact]
        public void ChoosingASolutionResolvesTheOpenDocumentAgain()
        {
            var (solution, data) = SolutionWithDatabase();
            openDocument.OpenDocumentFile(Write("letter.dcml", Dcml(data)));
            Assert.Contains("<TemplateId></TemplateId>", ResultXml);

            // What ChooseSolutionFile does once its dialog gave the file.
            openDocument.OpenSolutionFile(solution);
            openDocument.Reload();

            Assert.Equal(solution, openDocument.SolutionFilePath);
            Assert.Contains("<TemplateId>Anna</TemplateId>", ResultXml);
        }
    }
}
