/*
 * Statement for creating a document: it adds a Template and an IsCallFromEDCServer flag to the
 * Statement base. It also implements IModifiableStatement explicitly, and each member of that
 * interface forwards to the Statement member of the same name. Calls made through the modifiable
 * interface therefore change the same base-class state that the object exposes everywhere else.
 */
using System.Collections.Generic;
using Melrotra.Documents.Instruction;
using Melrotra.Documents.Instruction.OutputInstructions;

namespace Melrotra.Dcml.Instruction.CreateDocuments
{
    public class CreateDocumentStatement : Statement, IModifiableCreateDocumentStatement, ICreateDocumentStatement
    {
        public string Template { get; set; }

        public bool IsCallFromEDCServer { get; set; }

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

        /// <summary>
        /// The type argument passes unchanged to the base SetDataEndpoints. Any constraint on
        /// TDataEndpoint comes from the interface declaration, because explicit implementations
        /// take their constraints from it.
        /// </summary>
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
