/*
 * Result of preprocessing: the statement elements plus the report settings. It is built only
 * through the static factories, and the two that take no report argument use
 * ReportCreationParameter.Empty.
 */
using System.Collections.Generic;
using System.Xml.Linq;
using System.Linq;

namespace Melrotra.Dcml.InstructionPreprocessing
{
    public class PreprocessedInstruction
    {
        private PreprocessedInstruction(IEnumerable<XElement> statements, ReportCreationParameter report)
        {
            Statements = statements;
            Report = report;
        }

        /// <summary>
        /// A new instance is built on every read, so two reads of Empty do not return the same
        /// reference.
        /// </summary>
        public static PreprocessedInstruction Empty
        {
            get
            {
                return new PreprocessedInstruction(Enumerable.Empty<XElement>(), ReportCreationParameter.Empty);
            }
        }

        /// <summary>
        /// Holds the sequence as given. When it comes from XElement.Elements(), it is evaluated
        /// lazily against the source tree.
        /// </summary>
        public virtual IEnumerable<XElement> Statements { get; private set; }

        public virtual ReportCreationParameter Report { get; private set; }

        public static PreprocessedInstruction CreateWithoutReport(IEnumerable<XElement> statements)
        {
            return new PreprocessedInstruction(statements, ReportCreationParameter.Empty);
        }

        public static PreprocessedInstruction CreateWithReport(IEnumerable<XElement> statements, ReportCreationParameter reportCreationParameter)
        {
            return new PreprocessedInstruction(statements, reportCreationParameter);
        }
    }
}
