/*
 * Resolves DCML functions in a DCML string and then checks the result against a schema embedded in
 * a given assembly. ResolveFormulas cuts out the single data block. When a solution file path is
 * set, it loads that solution into the shared container and resolves data functions in the block.
 * It then resolves instruction functions in the rest, with the data as context, splices the data
 * back in and validates. The return value is a status message, and the resolved text goes out
 * through resultDcml.
 */
using System;
using System.IO;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Schema;
using Appccelerate.IO;
using Appccelerate.IO.Access;
using Appccelerate.IO.Resources;
using Melrotra.Dcml;
using Melrotra.Dcml.InstructionPreprocessing.DcmlFunctions;
using Melrotra.Dcml.InstructionPreprocessing.DcmlFunctions.DataFunctions.AdoData;
using Melrotra.Dcml.InstructionPreprocessing.DcmlFunctions.DataFunctions.Replacing;
using Melrotra.Dcml.InstructionPreprocessing.DcmlFunctions.InstructionFunctions.Replacing;
using Melrotra.IO.PathResolving;
using Melrotra.IO.PathResolving.Resolving;
using Melrotra.Solutions.Loading;
using Melrotra.Solutions.SolutionParts.DataItems;
using Melrotra.Solutions.SolutionParts.DataItems.Databases.MasterProperties.SourceDefinitions;
using Melrotra.Solutions.SolutionParts.DataItems.Shortcuts;

namespace Melrotra.DcmlFormulaResolverCore
{
    public class Resolver
    {
        private const string EmptyDataTag = "<Data></Data>";
        private const string DcmlV0SchemaResourceName = "Melrotra.DcmlFormulaResolverCore.Dcml.V0.xsd";
        private const string DcmlV1SchemaResourceName = "Melrotra.DcmlFormulaResolverCore.Dcml.V1.xsd";
        private const string DcmlVersion0 = "0";
        private const string DcmlVersion1 = "1";

        private readonly IInstructionFunctionReplacerFactory instructionFunctionReplacerFactory;
        private readonly IDataFunctionReplacerFactory dataFunctionReplacerFactory;
        private readonly IAdoConnection adoConnection;

        private readonly IPathResolverFactory pathResolverFactory;
        private readonly IEnvironmentFolder environmentFolder;

        private readonly DocumentsSolutionContainer documentsSolutionContainer;
        private readonly IEnvironment environment;

        private readonly IMasterPropertySourceDefinitionLoader masterPropertySourceDefinitionLoader;

        private readonly ISolutionLoaderFactory solutionLoaderFactory;

        /// <summary>
        /// Greedy and Singleline, so it matches from the first &lt;Data&gt; across line breaks to
        /// the last &lt;/Data&gt;. A document thus holds at most one match, and every step below
        /// works on that one block.
        /// </summary>
        private static readonly Regex DataRegex = new Regex("<Data>.*</Data>", RegexOptions.Singleline | RegexOptions.Compiled);

        public Resolver(IInstructionFunctionReplacerFactory instructionFunctionReplacerFactory, IDataFunctionReplacerFactory dataFunctionReplacerFactory, IAdoConnection adoConnection, IPathResolverFactory pathResolverFactory, IEnvironmentFolder environmentFolder, DocumentsSolutionContainer documentsSolutionContainer, IEnvironment environment, IMasterPropertySourceDefinitionLoader masterPropertySourceDefinitionLoader, ISolutionLoaderFactory solutionLoaderFactory)
        {
            this.instructionFunctionReplacerFactory = instructionFunctionReplacerFactory;
            this.dataFunctionReplacerFactory = dataFunctionReplacerFactory;
            this.adoConnection = adoConnection;

            this.pathResolverFactory = pathResolverFactory;
            this.environmentFolder = environmentFolder;

            this.documentsSolutionContainer = documentsSolutionContainer;
            this.environment = environment;

            this.masterPropertySourceDefinitionLoader = masterPropertySourceDefinitionLoader;

            this.solutionLoaderFactory = solutionLoaderFactory;
        }

        /// <summary>
        /// Returns a message, not DCML: either the validation result or, when any step throws, the
        /// exception text, with isInvalidDcml true and resultDcml empty.
        /// </summary>
        public string ResolveFormulas(string dcml, Settings.IUserSettings userSettings, Assembly assembly, out bool isInvalidDcml, out string resultDcml)
        {
            // Empty input skips all work and counts as valid. Null input passes this check, but
            // the regex throws on it inside the try, and the catch reports that.
            if (dcml == string.Empty)
            {
                isInvalidDcml = false;
                resultDcml = string.Empty;
                return dcml;
            }

            try
            {
                var dataFromDocument = ExtractDcmlDataFromDocument(dcml);

                // Without a solution path, data functions stay unresolved, but instruction
                // functions below still run.
                if (this.SolutionFileSet(userSettings))
                {
                    // Loading must come first, because ResolveDataFunctions reads the shortcut
                    // data items this load puts into the shared container.
                    this.LoadSolution(userSettings);

                    dataFromDocument = this.ResolveDataFunctions(dataFromDocument);
                }

                // The data block is emptied before instruction functions run, so they see only the
                // instruction part and get the data as a DcmlData instead.
                var instructionWithoutData = DataRegex.Replace(dcml, EmptyDataTag);
                var instructionWithDataFromSolution = this.ResolveInstructionFunctions(instructionWithoutData, dataFromDocument);
                resultDcml = ReplaceInstructionDataWithResolvedData(instructionWithDataFromSolution, dataFromDocument);
                return this.ValidateDcml(resultDcml, assembly, out isInvalidDcml);
            }
            catch (Exception exception)
            {
                isInvalidDcml = true;
                resultDcml = string.Empty;
                return exception.Message;
            }
        }

        private bool SolutionFileSet(Settings.IUserSettings userSettings)
        {
            return !string.IsNullOrEmpty(userSettings.SolutionFilePath);
        }

        /// <summary>
        /// Returns the whole matched block including its tags, or an empty string when there is
        /// none; CreateDcmlData then supplies an empty Data element.
        /// </summary>
        private static string ExtractDcmlDataFromDocument(string dcmlInstruction)
        {
            Match dcmlDataInDocument = DataRegex.Match(dcmlInstruction);
            if (!dcmlDataInDocument.Success)
            {
                return string.Empty;
            }

            return dcmlDataInDocument.Value;
        }

        private void LoadSolution(Settings.IUserSettings userSettings)
        {
            // A new loader is made on each call; it writes into the same
            // documentsSolutionContainer that the later steps read.
            var solutionLoader = this.solutionLoaderFactory.Create(this.masterPropertySourceDefinitionLoader, this.environmentFolder, this.environment);
            solutionLoader.Load((AbsoluteFilePath)userSettings.SolutionFilePath, DcmlVersion1, this.documentsSolutionContainer);
        }

        private string ResolveDataFunctions(string dcmlInstructionWithDataFunctions)
        {
            // Paths in data functions resolve against the environment folder and the shortcuts
            // defined in the loaded solution.
            var pathResolver = this.pathResolverFactory.Create(this.environmentFolder, this.documentsSolutionContainer.ShortcutDataItems.ToCustomShortcuts());
            var dataFunctionReplacer = this.dataFunctionReplacerFactory.Create(pathResolver, this.adoConnection);

            return dataFunctionReplacer.ReplaceIn(dcmlInstructionWithDataFunctions);
        }

        private string ResolveInstructionFunctions(string dcmlInstructionWithDcmlFunctions, string dcmlDataWithResolvedFunctions)
        {
            DcmlData dcmlData = CreateDcmlData(dcmlDataWithResolvedFunctions);
            var functionReplacer = this.instructionFunctionReplacerFactory.CreateInstructionFunctionReplacer(dcmlData);            
            return functionReplacer.ReplaceIn(dcmlInstructionWithDcmlFunctions);
        }

        private static string ReplaceInstructionDataWithResolvedData(string instructionWithResolvedDcmlFunctions, string dataWithResolvedFunctions)
        {
            // Regex.Replace reads $ in a replacement as a substitution, so each $ is doubled to
            // stay literal. Otherwise data containing $0 would be replaced by the matched block
            // itself.
            var replacedData = dataWithResolvedFunctions.Replace("$", "$$");
            return DataRegex.Replace(instructionWithResolvedDcmlFunctions, replacedData);
        }

        private string ValidateDcml(string dcml, Assembly assembly, out bool isInvalidDcml)
        {
            // SetLineInfo keeps source line numbers so schema messages can report them; malformed
            // XML throws here and reaches the catch in ResolveFormulas.
            var parsedDcml = XDocument.Parse(dcml, LoadOptions.SetLineInfo);

            XElement dcmlElement = parsedDcml.DcmlElement();
            if (dcmlElement == null)
            {
                isInvalidDcml = true;
                return "Given file is not a DCML";
            }

            var dcmlVersionAttribute = dcmlElement.GetAttributeWithName("Version");
            // Only a Version value of "1" selects the V1 schema; any other result falls back to
            // V0.
            if (dcmlVersionAttribute == DcmlVersion1)
            {
                return ValidateAgainstSchema(parsedDcml, DcmlV1SchemaResourceName, DcmlVersion1, assembly, out isInvalidDcml);
            }

            return ValidateAgainstSchema(parsedDcml, DcmlV0SchemaResourceName, DcmlVersion0, assembly, out isInvalidDcml);
        }

        private string ValidateAgainstSchema(XDocument parsedDcml, string schemaResourceName, string version, Assembly assembly, out bool isInvalidDcml)
        {
            var embeddedResourceLoader = new EmbeddedResourceLoader();
            // The schema is read from the caller-supplied assembly's embedded resources under a
            // fixed name.
            var dcmlSchemaStream = embeddedResourceLoader.LoadResourceAsStream(assembly, schemaResourceName);

            var dcmlSchemas = new XmlSchemaSet();
            dcmlSchemas.Add("", new XmlTextReader(dcmlSchemaStream));

            var validationErrorMessages = new StringBuilder();
            parsedDcml.Validate(dcmlSchemas, (sender, args) => validationErrorMessages.AppendLine(args.Severity + " on line " + args.Exception.LineNumber + ": " + args.Message));

            // Any collected message, a warning included, marks the DCML invalid.
            if (validationErrorMessages.Length == 0)
            {
                isInvalidDcml = false;
                return "Given DCML is a valid version " + version + " DCML";
            }

            isInvalidDcml = true;
            return "Given DCML is not a valid version " + version + " DCML\r\n" + validationErrorMessages;
        }

        private static DcmlData CreateDcmlData(string dcmlData)
        {
            // An empty data string becomes an empty Data element, so instruction functions always
            // get a DcmlData.
            XElement element = !string.IsNullOrEmpty(dcmlData) ? ConvertToXElementPreservingLineBreaks(dcmlData) : new XElement("Data");
            return new DcmlData(element);
        }

        private static XElement ConvertToXElementPreservingLineBreaks(string instruction)
        {
            // XmlTextReader keeps whitespace nodes by default, so line breaks inside the data
            // survive loading. With XmlResolver null, no external DTD or entity is fetched.
            using (var reader = new XmlTextReader(new StringReader(instruction))
            {
                XmlResolver = null
            })
            {
                return XElement.Load(reader);
            }
        }
    }
}
