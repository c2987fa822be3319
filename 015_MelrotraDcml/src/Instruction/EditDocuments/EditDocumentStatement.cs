/*
 * Statement for editing an existing document, which is identified by the ShortcutPath in
 * DocumentToEdit. Like the create statement, it implements IModifiableStatement explicitly, and
 * each member forwards to the Statement member of the same name. The modifiable view and the base
 * class therefore share one set of state.
 */
using System.Collections.Generic;
using Appccelerate.IO;
using Melrotra.Documents.Instruction;
using Melrotra.Documents.Instruction.OutputInstructions;

namespace Melrotra.Dcml.Instruction.EditDocuments
{
    public class EditDocumentStatement : Statement, IModifiableEditDocumentStatement, IEditDocumentStatement
    {
        public ShortcutPath DocumentToEdit { get; set; }

        /// <summary>
        /// Returns this same instance typed as IEditDocumentStatement, not a copy. Changes made
        /// later through IModifiableEditDocumentStatement are visible through the returned
        /// reference.
        /// </summary>
        public IEditDocumentStatement AsReadOnly()
        {
            return this;
        }

        Optional<Melrotra.Languages.Language> IModifiableStatement.Language
        {
            get => base.Language;

            set
            {
                base.Language = value;
            }
        }

        Optional<string> IModifiableStatement.CustomId
        {
            get => base.CustomId;

            set
            {
                base.CustomId = value;
            }
        }

        IOutputStatements IModifiableStatement.Outputs
        {
            get => base.Outputs;

            set
            {
                base.Outputs = value;
            }
        }

        void IModifiableStatement.AddContent(Content content)
        {
            base.AddContent(content);
        }

        void IModifiableStatement.AddMasterPropertySet(InstructionMasterPropertySet instructionMasterPropertySet)
        {
            base.AddMasterPropertySet(instructionMasterPropertySet);
        }

        void IModifiableStatement.SetDataEndpoints<TDataEndpoint>(IEnumerable<TDataEndpoint> dataEndpoints)
        {
            base.SetDataEndpoints(dataEndpoints);
        }

        void IModifiableStatement.SetContentControls<TContentControl>(IEnumerable<TContentControl> contentControls)
        {
            base.SetContentControls(contentControls);
        }
    }
}
