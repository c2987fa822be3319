/*
 * Statement data, made up of contents, master property sets, outputs and an optional language and
 * custom id.
 */
using System.Collections.Generic;
using Melrotra.Documents.Instruction.OutputInstructions;
using Melrotra.Languages;

namespace Melrotra.Documents.Instruction
{
    public interface IStatement
    {
        IEnumerable<Content> Contents { get; }
        IEnumerable<InstructionMasterPropertySet> MasterPropertySets { get; }
        IOutputStatements Outputs { get; }
        Optional<Language> Language { get; }
        Optional<string> CustomId { get; }

        /// <summary>
        /// Generic lookups that return only the data endpoints or content controls of the requested
        /// type.
        /// </summary>
        IEnumerable<TDataEndpoint> GetDataEndpoints<TDataEndpoint>();
        IEnumerable<TContentControl> GetContentControls<TContentControl>();
    }
}
