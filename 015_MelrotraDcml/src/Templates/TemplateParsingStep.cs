/*
 * Fills in a create-document statement's template id during parsing. The id comes from the
 * statement element's TemplateId child. When that id is null or empty and the statement is not a
 * call from the EDC server, the interactive template chooser is asked instead. If neither source
 * gives an id, parsing fails with ArgumentException, so a statement never leaves this step with an
 * empty template.
 */
using System;
using Melrotra.Dcml.Instruction.CreateDocuments;
using Melrotra.Dcml.Parsing;
using Melrotra.Dcml.TemplateChooser;
using Melrotra.Documents;
using System.Xml.Linq;
using static Melrotra.Documents.XmlParsingExtensionMethods;

namespace Melrotra.Dcml.Templates
{
    public class TemplateParsingStep : IStatementParsingStep<IModifiableCreateDocumentStatement>
    {
        public const string TemplateIdMustBePartOfTheInstructionsExceptionMessage = "TemplateID must be specified in the instruction.";
        
        private readonly ITemplateChooserFactory templateChooserFactory;

        public TemplateParsingStep(ITemplateChooserFactory templateChooserFactory)
        {
            this.templateChooserFactory = templateChooserFactory;
        }

        public void Parse(XElement statementElement, IModifiableCreateDocumentStatement statement)
        {
            ParseTemplateId(statementElement, statement);
        }

        /// <summary>
        /// The chooser reply is read as XML. Only a Successful value of exactly "-1" leads to
        /// reading TemplateID; any other value returns an empty string. The reply spells the
        /// element TemplateID, while the instruction uses TemplateId.
        /// </summary>
        public virtual string GetTemplateIdFromTemplateChooser()
        {
            var targetXml = (templateChooserFactory.Create().ShowTemplateChooser()).ConvertToXElementPreservingLineBreaks();
            var successful = targetXml.Element("Successful");
            if (successful.Value != "-1")
            {
                return string.Empty;
            }

            var templateId = targetXml.Element("TemplateID");
            return templateId.Value;
        }

        private void ParseTemplateId(XElement createDocumentElement, IModifiableCreateDocumentStatement statement)
        {
            var rawTemplateId = createDocumentElement.TemplateIdElement().OptimisticDereference(e => e.Value);
            if (string.IsNullOrEmpty(rawTemplateId))
            {
                if (!statement.IsCallFromEDCServer)
                {
                    rawTemplateId = GetTemplateIdFromTemplateChooser();
                }

                // EDC server calls also reach this check. They skip the chooser, so they fail here
                // whenever the instruction has no id.
                if (string.IsNullOrEmpty(rawTemplateId))
                {
                    throw new ArgumentException(TemplateIdMustBePartOfTheInstructionsExceptionMessage);
                }
            }

            statement.Template = rawTemplateId;
        }
    }
}
