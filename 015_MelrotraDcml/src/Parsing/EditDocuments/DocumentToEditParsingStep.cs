/*
 * Reads the required document-to-edit child element of an edit-document statement element and
 * copies its text onto the statement. It throws ArgumentException when that element is absent or
 * its text is empty.
 */
using System;
using System.Xml.Linq;
using Melrotra.Dcml.Instruction.EditDocuments;

namespace Melrotra.Dcml.Parsing.EditDocuments
{
    public class DocumentToEditParsingStep : IStatementParsingStep<IModifiableEditDocumentStatement>
    {
        public const string
            ValueForDocumentToEditMustBeSpecifiedExceptionMessage = "Value for DocumentID must be specified.";

        public const string ElementDocumentToEditMustBePartOfTheStatementExceptionMessage =
            "Element DocumentID must be part of the EditDocumentStatement.";

        public void Parse(XElement statementElement, IModifiableEditDocumentStatement editDocumentStatement)
        {
            var documentToEditTagElement = statementElement.DocumentToEditTagElement();
            // A missing element and an empty element are separate failures, so each one has its
            // own message.
            if (documentToEditTagElement == null)
                throw new ArgumentException(
                    ElementDocumentToEditMustBePartOfTheStatementExceptionMessage);

            var documentToEditValue = documentToEditTagElement.Value;
            // Value joins all descendant text. Whitespace-only text passes this check, because
            // only null or empty text is rejected.
            if (string.IsNullOrEmpty(documentToEditValue))
                throw new ArgumentException(
                    ValueForDocumentToEditMustBeSpecifiedExceptionMessage);

            editDocumentStatement.DocumentToEdit = documentToEditValue;
        }
    }
}
