/*
 * Base class for instructions rewritten by an embedded XSLT stylesheet; a subclass supplies only
 * the resource file name. Transform loads and compiles that stylesheet, logs which transformer
 * runs, applies it to the instruction element, and returns the root of the result. The stylesheet
 * is loaded and compiled again on each Transform call, so nothing is cached between calls. The
 * file also holds the logging extension that writes the transformation message at info level.
 */
using System.IO;
using System.Reflection;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Xsl;
using Melrotra.Logging;

namespace Melrotra.Dcml.InstructionTransforming
{
    public abstract class InstructionTransformer : IInstructionTransformer
    {
        private readonly string xsltResourceFileName;
        private readonly ILogger logger;

        protected InstructionTransformer(string xsltResourceFileName, ILogger logger)
        {
            this.xsltResourceFileName = xsltResourceFileName;
            this.logger = logger;
        }

        public XElement Transform(XElement instruction)
        {
            Stream embeddedXsltResourceStream = XsltResourceFileStream();
            XmlReader xsltReader = XmlReader.Create(embeddedXsltResourceStream);
            XslCompiledTransform xslCompiledTransform = new XslCompiledTransform();
            xslCompiledTransform.Load(xsltReader, new XsltSettings() { EnableScript = true }, new XmlUrlResolver());

            logger.LogTransformation(xsltResourceFileName);
            return TransformInstruction(instruction, xslCompiledTransform);
        }

        /// <summary>
        /// The writer's using block closes before Root is read, so all output has been written into
        /// the document. A stylesheet that produces no root element gives null.
        /// </summary>
        private static XElement TransformInstruction(XElement instruction, XslCompiledTransform xslCompiledTransform)
        {
            XDocument transformedInstruction = new XDocument();
            using (var transformedInstructionWriter = transformedInstruction.CreateWriter())
            {
                using (var instructionReader = instruction.CreateReader())
                {
                    xslCompiledTransform.Transform(instructionReader, transformedInstructionWriter);
                }
            }

            return transformedInstruction.Root;
        }

        /// <summary>
        /// The resource name comes from the namespace of the runtime subclass. For example,
        /// DcmlV0ToV1Transformer looks up
        /// "Melrotra.Dcml.InstructionTransforming.DcmlTransforming.DcmlV0ToV1Transformer.xslt".
        /// When no resource matches, the stream is null and the load in Transform fails.
        /// </summary>
        private Stream XsltResourceFileStream()
        {
            // GetExecutingAssembly is the assembly that holds this base class, so the resource
            // must be embedded there, even for a subclass declared in another assembly.
            Assembly assembly = Assembly.GetExecutingAssembly();
            string resourceName = $"{GetType().Namespace}.{xsltResourceFileName}.xslt";
            return assembly.GetManifestResourceStream(resourceName);
        }
    }

    public static class InstructionTransformerLogExtensionMethods
    {
        public static void LogTransformation(this ILogger logger, string withTransformer)
        {
            logger.Info(FormatTransformationInfo(withTransformer));
        }

        public static string FormatTransformationInfo(string withTransformer)
        {
            return $"Found instruction with an old xml format. Transforming instruction with the '{withTransformer}' transformer.";
        }
    }
}
