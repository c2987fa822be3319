/*
 * Turns a DCML instruction string into the statement elements and report settings that later
 * processing works on. Functions are first replaced in the raw text and the result is parsed. If
 * the root is a versionless DCML or a Parameters root, the selected XSLT transformer rewrites it,
 * and then the root is checked. A root that is not DCML, or that has no instruction element, logs
 * a warning and yields PreprocessedInstruction.Empty. Otherwise the instruction's child elements
 * are returned together with the processing report settings read from the control element.
 */
using System.Xml.Linq;
using Melrotra.Documents;
using Melrotra.Dcml.InstructionTransforming;
using Melrotra.Logging;

namespace Melrotra.Dcml.InstructionPreprocessing.DcmlPreprocessing
{
    public class DcmlPreprocessor : IInstructionPreprocessor
    {
        private readonly FunctionsInDcmlReplacer functionsInDcmlReplacer;
        private readonly ILogger logger;
        private readonly InstructionTransformerSelector instructionTransformerSelector;

        public DcmlPreprocessor(
            FunctionsInDcmlReplacer functionsInDcmlReplacer, 
            InstructionTransformerSelector instructionTransformerSelector, 
            ILogger logger)
        {
            this.functionsInDcmlReplacer = functionsInDcmlReplacer;
            this.instructionTransformerSelector = instructionTransformerSelector;
            this.logger = logger;
        }

        public PreprocessedInstruction Preprocess(string dcml)
        {
            // Replacement runs on the text before parsing, so whatever the functions insert must
            // still leave well-formed XML for the parse below.
            string preprocessedDcml = functionsInDcmlReplacer.Replace(dcml);
            
            var dcmlElement = preprocessedDcml.ConvertToXElementPreservingLineBreaks();

            InstructionTransformerSelectionResult instructionTransformerSelectionResult = instructionTransformerSelector.Select(dcmlElement);
            if (instructionTransformerSelectionResult.Selected)
            {
                dcmlElement = instructionTransformerSelectionResult.InstructionTransformer.Transform(dcmlElement);
            }

            // The check runs after the optional transform, so it judges the transformed root and
            // not the input.
            if (!IsValidDcml(dcmlElement))
            {
                logger.LogInvalidDcml();
                return PreprocessedInstruction.Empty;
            }

            ReportCreationParameter reportCreationParameter = ReadReportParameter(dcmlElement);
            return PreprocessedInstruction.CreateWithReport(dcmlElement.InstructionElement().Elements(), reportCreationParameter);
        }

        private static bool IsValidDcml(XElement dcml)
        {
            return dcml.Name.LocalName == "DCML" && dcml.InstructionElement() != null;
        }

        private static ReportCreationParameter ReadReportParameter(XElement dcml)
        {
            XElement processingReport = dcml.OptimisticDereference(e => e.ControlElement()).OptimisticDereference(e => e.ProcessingReportElement());

            if (processingReport == null)
            {
                return ReportCreationParameter.Empty;
            }

            string filename = processingReport.FileNameElement().ValueOrDefault();
            string path = processingReport.PathElement().ValueOrDefault();
            // Only a missing file name falls back to the default; a missing path is passed on as
            // null. For example, a processing report with only a Path gives CreateReport true,
            // Filename Processing.report and that path.
            if (filename == null)
            {
                return ReportCreationParameter.CreateWithDefaultFilename(path);
            }

            return ReportCreationParameter.CreateWithFilenameAndPath(filename, path);
        }
    }

    public static class DcmlPreprocessorLogExtensionMethods
    {
        public const string InvalidDcmlMessage = "DCML is invalid.";

        public static void LogInvalidDcml(this ILogger logger)
        {
            logger.Warn(InvalidDcmlMessage);
        }
    }
}
