using System.Collections.Generic;
using Melrotra.Documents.Instruction;
using Melrotra.Documents.Instruction.OutputInstructions;
using Melrotra.Languages;

namespace Melrotra.Dcml.Instruction
{
    /// <summary>
    /// A modifiable version of <see cref="IStatement"/>
    /// </summary>
    public interface IModifiableStatement
    {
        /// <summary>
        /// Gets/sets the current language of the statement.
        /// </summary>
        /// <value>
        /// The optional current language of the statement.
        /// </value>
        Optional<Language> Language { get; set; }

        /// <summary>
        /// Gets/sets the custom identifier of the statement.
        /// </summary>
        /// <value>
        /// The optional custom identifier of the statement.
        /// </value>
        Optional<string> CustomId { get; set; }

        /// <summary>
        /// Gets/sets the output instructions of the statement.
        /// </summary>
        /// <value>
        /// The output instructions.
        /// </value>
        IOutputStatements Outputs { get; set; }

        /// <summary>
        /// Adds a <see cref="Content"/> to the content collection.
        /// </summary>
        /// <param name="content">The content to add.</param>
        void AddContent(Content content);

        /// <summary>
        /// Adds a <see cref="InstructionMasterPropertySet"/> to the master properties.
        /// </summary>
        /// <param name="instructionMasterPropertySet">The <see cref="InstructionMasterPropertySet"/> to add.</param>
        void AddMasterPropertySet(InstructionMasterPropertySet instructionMasterPropertySet);

        /// <summary>
        /// Sets the data endpoints.
        /// </summary>
        /// <typeparam name="TDataEndpoint">The type of the data endpoints.</typeparam>
        /// <param name="dataEndpoints">The data endpoints.</param>
        void SetDataEndpoints<TDataEndpoint>(IEnumerable<TDataEndpoint> dataEndpoints);

        /// <summary>
        /// Sets the content controls.
        /// </summary>
        /// <typeparam name="TContentControl">The type of the content controls.</typeparam>
        /// <param name="contentControls">The content controls.</param>
        void SetContentControls<TContentControl>(IEnumerable<TContentControl> contentControls);
    }
}
