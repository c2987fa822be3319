/*
 * Checks the DCML transformer end to end on real files in a fresh temporary folder. One test
 * builds the transformer from the program's kernel and runs it over an input tree, then reads back
 * the converted files and the captured log. The other two start the program through TestPrograms
 * with incomplete command lines and check its exit code, its printed usage and its log file.
 */
namespace Melrotra.DcmlTransformer.Tests
{
    using System.IO;
    using System.Linq;
    using System.Text;
    using System.Xml.Linq;
    using Appccelerate.IO;
    using Melrotra.DcmlTransformer.Transforming;
    using Melrotra.Tests;
    using Ninject;
    using Xunit;

    public class TransformerTests
    {
        /// <summary>
        /// Only a path: each test instance gets its own random folder, and the tests create the
        /// parts they need, so the missing-input test can point at a subfolder that never exists.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), "Melrotra.DcmlTransformer.Tests", Path.GetRandomFileName());

        [Fact]
        public void TurnsEveryOscFileOfAFolderTreeIntoADcmlFileOfTheSameTreeUnderTheOutputFolder()
        {
            var input = Path.Combine(folder, "in");
            var output = Path.Combine(folder, "out");
            // Nested folders check that the relative tree letters/de is rebuilt under the output
            // folder.
            Directory.CreateDirectory(Path.Combine(input, "letters", "de"));
            File.WriteAllText(Path.Combine(input, "letters", "de", "letter.osc"),
                "<Parameters><CreateDocument><Language>2055</Language><TemplateID>letter</TemplateID><ShowDocumentWizard>-1</ShowDocumentWizard></CreateDocument></Parameters>");
            // Written as code page 1252 bytes, as the XmlPrologue formula declares, so the ü only
            // survives if the transformer reads the file in that encoding.
            File.WriteAllBytes(Path.Combine(input, "edit.osc"), Encoding.GetEncoding(1252).GetBytes(
                "[[XmlPrologue('version=\"1.0\" encoding=\"windows-1252\"')]]<Parameters><EditDocument><DocumentID>Brüef.docx</DocumentID></EditDocument></Parameters>"));
            // An unclosed root that fails to parse, and a non-.osc file that must be skipped.
            File.WriteAllText(Path.Combine(input, "broken.osc"), "<Parameters>");
            File.WriteAllText(Path.Combine(input, "notes.txt"), "<Parameters/>");

            // NLog configuration is global, so the memory target catches Info messages only for
            // this run, and the finally block clears the configuration for other tests.
            var log = new NLog.Targets.MemoryTarget { Layout = "${message}" };
            NLog.Config.SimpleConfigurator.ConfigureForTargetLogging(log, NLog.LogLevel.Info);
            try
            {
                new KernelCreator().CreateKernel().Get<IDcmlTransformerFactory>().Create().Transform((AbsoluteFolderPath)input, (AbsoluteFolderPath)output);
            }
            finally
            {
                NLog.LogManager.Configuration = null;
            }

            // The file that does not convert is logged without debug output.
            Assert.Contains(log.Logs, message => message.Contains(Path.Combine(input, "broken.osc")));

            // Exactly two files come out: broken.osc gives no output and notes.txt is not picked
            // up; the paths are made relative by cutting the output folder and its separator.
            Assert.Equal(new[] { "edit.dcml", Path.Combine("letters", "de", "letter.dcml") },
                Directory.GetFiles(output, "*", SearchOption.AllDirectories).Select(f => f.Substring(output.Length + 1)).OrderBy(f => f));
            var letter = XElement.Load(Path.Combine(output, "letters", "de", "letter.dcml"));
            Assert.Equal("1", letter.Attribute("Version").Value);
            // The transformer renames TemplateID to TemplateId and adds Version 1 to the root.
            Assert.Equal("letter", letter.Element("Instruction").Element("CreateDocument").Element("TemplateId").Value);
            Assert.Equal("Brüef.docx", XElement.Load(Path.Combine(output, "edit.dcml")).Descendants("DocumentId").Single().Value);
        }

        [Fact]
        public void AMissingArgumentPrintsTheUsageAndEndsWithTheErrorCode()
        {
            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(folder, "letter.osc"), "<Parameters/>");

            var (exitCode, printed) = TestPrograms.Run(typeof(Program), $"-inputFolder \"{folder}\"");

            Assert.Equal((int)WorkState.Error, exitCode);
            // The first printed line names the missing argument before the usage text.
            Assert.Contains("outputFolder", printed.Split('\n')[0]);
            Assert.Contains("usage: -inputFolder <value> -outputFolder <value>", printed);
        }

        [Fact]
        public void AMissingInputFolderEndsWithTheErrorCodeAndIsLoggedToTheProgramsLogFile()
        {
            var input = Path.Combine(folder, "missing");

            var (exitCode, _) = TestPrograms.Run(typeof(Program), $"-inputFolder \"{input}\" -outputFolder \"{Path.Combine(folder, "out")}\"");

            Assert.Equal((int)WorkState.Error, exitCode);
            // Shared across runs in the temp folder, so only the presence of the input path is
            // checked.
            Assert.Contains(input, File.ReadAllText(Path.Combine(Path.GetTempPath(), "Melrotra", "DcmlTransformer.log")));
        }
    }
}
