/*
 * Resolves DCML functions in two passes over the raw instruction text. First the Data section is
 * cut out by regex, and its data functions are resolved using the ADO connection and a path
 * resolver built from the environment folder and custom shortcuts. Next, the rest of the
 * instruction, with its Data emptied, has its instruction functions resolved against the parsed,
 * resolved data. Finally the resolved Data text is put back in place of the emptied Data tag. This
 * order means instruction functions are given data whose functions are already resolved.
 */
using System.Text.RegularExpressions;
using System.Xml.Linq;
using Melrotra.Documents;
using Melrotra.Dcml.InstructionPreprocessing.DcmlFunctions;
using Melrotra.Dcml.InstructionPreprocessing.DcmlFunctions.DataFunctions.AdoData;
using Melrotra.Dcml.InstructionPreprocessing.DcmlFunctions.DataFunctions.Replacing;
using Melrotra.Dcml.InstructionPreprocessing.DcmlFunctions.InstructionFunctions.Replacing;
using Melrotra.IO.PathResolving;
using Melrotra.IO.PathResolving.Resolving;

namespace Melrotra.Dcml.InstructionPreprocessing.DcmlPreprocessing
{
    public class FunctionsInDcmlReplacer
    {
        public const string EmptyDataTag = "<Data></Data>";

        private readonly IDataFunctionReplacerFactory dataFunctionReplacerFactory;
        private readonly IInstructionFunctionReplacerFactory instructionFunctionReplacerFactory;
        private readonly IAdoConnection adoConnection;
        private readonly IPathResolverFactory pathResolverFactory;
        private readonly IEnvironmentFolder environmentFolder;
        private readonly CustomShortcuts customShortcuts;

        public FunctionsInDcmlReplacer(
            IDataFunctionReplacerFactory dataFunctionReplacerFactory, 
            IInstructionFunctionReplacerFactory instructionFunctionReplacerFactory, 
            IAdoConnection adoConnection,
            IPathResolverFactory pathResolverFactory,
            IEnvironmentFolder environmentFolder,
            CustomShortcuts customShortcuts)
        {
            this.dataFunctionReplacerFactory = dataFunctionReplacerFactory;
            this.instructionFunctionReplacerFactory = instructionFunctionReplacerFactory;
            this.adoConnection = adoConnection;
            this.pathResolverFactory = pathResolverFactory;
            this.environmentFolder = environmentFolder;
            this.customShortcuts = customShortcuts;
        }

        /// <summary>
        /// The pattern is greedy and Singleline, so the match spans line breaks and runs from the
        /// first &lt;Data&gt; to the last &lt;/Data&gt;. With several Data sections, everything
        /// between them counts as one.
        /// </summary>
        public static readonly Regex DataRegex = new Regex("<Data>.*</Data>", RegexOptions.Compiled | RegexOptions.Singleline);

        public virtual string Replace(string dcml)
        {
            var tokenizedDcml = new TokenizedDcml(dcml);

            string resolvedData = ResolveDataFunctions(tokenizedDcml.DataPart);
            string instructionWithResolvedData = ResolveInstructionFunctions(tokenizedDcml.DcmlWithEmptyDataPart, resolvedData);

            return ReplaceInstructionDataWithResolvedData(instructionWithResolvedData, resolvedData);
        }

        private string ReplaceInstructionDataWithResolvedData(string instructionWithResolvedDcmlFunctions, string dataWithResolvedFunctions)
        {
            // Regex.Replace treats $ in the replacement as a substitution token, so each $ is
            // doubled. Without this, a resolved value such as $0 would be replaced by the whole
            // matched text.
            string escapedDataWithResolvedFunctions = dataWithResolvedFunctions.Replace("$", "$$");
            return DataRegex.Replace(instructionWithResolvedDcmlFunctions, escapedDataWithResolvedFunctions);
        }

        private string ResolveDataFunctions(string dcmlInstructionWithDataFunctions)
        {
            // A new path resolver and a new data function replacer are created on each Replace
            // call, so nothing resolved is kept between calls.
            IPathResolver pathResolver = pathResolverFactory.Create(environmentFolder, customShortcuts);
            return dataFunctionReplacerFactory.Create(pathResolver, adoConnection).ReplaceIn(dcmlInstructionWithDataFunctions);
        }

        private string ResolveInstructionFunctions(string dcmlInstructionWithDcmlFunctions, string dcmlDataWithResolvedFunctions)
        {
            DcmlData dcmlData = CreateDcmlData(dcmlDataWithResolvedFunctions);

            return instructionFunctionReplacerFactory.CreateInstructionFunctionReplacer(dcmlData).ReplaceIn(dcmlInstructionWithDcmlFunctions);
        }

        private static DcmlData CreateDcmlData(string dcmlData)
        {
            // With no Data section the extracted text is empty, so instruction functions get an
            // empty Data element instead of a parse of an empty string.
            return new DcmlData(!string.IsNullOrEmpty(dcmlData) ? dcmlData.ConvertToXElementPreservingLineBreaks() : new XElement("Data"));
        }

        private class TokenizedDcml
        {
            public TokenizedDcml(string dcml)
            {
                DataPart = ExtractDataFromDcml(dcml);
                DcmlWithEmptyDataPart = ReplaceDataWithEmptyData(dcml);
            }

            public string DataPart { get; private set; }

            public string DcmlWithEmptyDataPart { get; private set; }

            private static string ReplaceDataWithEmptyData(string dcml)
            {
                return DataRegex.Replace(dcml, EmptyDataTag);
            }

            private static string ExtractDataFromDcml(string dcmlInstruction)
            {
                // With no Data section, DataPart is empty and ReplaceDataWithEmptyData finds
                // nothing to replace, so the instruction text stays as it was.
                var regexMatch = DataRegex.Match(dcmlInstruction);
                if (!regexMatch.Success)
                {
                    return string.Empty;
                }

                return regexMatch.Value;
            }
        }
    }
}
