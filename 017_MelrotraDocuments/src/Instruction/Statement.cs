/*
 * Collects what one instruction carries: contents and master property sets added one at a time,
 * output statements, an optional language and custom id, and data endpoints and content controls
 * stored per element type. The per-type stores are dictionaries keyed by the generic type
 * argument. A sequence set with SetDataEndpoints<T> is therefore found only by GetDataEndpoints<T>
 * with the same T, and a base type or interface does not match.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melrotra.Documents.Instruction.OutputInstructions;
using Melrotra.Languages;

namespace Melrotra.Documents.Instruction
{
    public class Statement : IStatement
    {
        private readonly List<Content> contents;
        private readonly List<InstructionMasterPropertySet> masterPropertySets;
        /// <summary>
        /// Each value is the IEnumerable&lt;T&gt; stored under typeof(T); object lets one map hold
        /// sequences of different element types.
        /// </summary>
        private readonly Dictionary<Type, object> dataEndpointsMap;
        private readonly Dictionary<Type, object> contentControls;

        public Statement()
        {
            contents = new List<Content>();
            masterPropertySets = new List<InstructionMasterPropertySet>();
            dataEndpointsMap = new Dictionary<Type, object>();
            contentControls = new Dictionary<Type, object>();
        }

        public IEnumerable<Content> Contents
        {
            // Returns the live list, so contents added later show up here, and AddContent during
            // an enumeration makes the list throw InvalidOperationException.
            get { return contents; }
        }

        public IEnumerable<InstructionMasterPropertySet> MasterPropertySets
        {
            get { return masterPropertySets; }
        }

        public IOutputStatements Outputs { get; set; }

        public Optional<Language> Language { get; set; }

        public Optional<string> CustomId { get; set; }

        public IEnumerable<TDataEndpoint> GetDataEndpoints<TDataEndpoint>()
        {
            object dataEndpointList;
            if (dataEndpointsMap.TryGetValue(typeof(TDataEndpoint), out dataEndpointList))
            {
                // The cast holds because SetDataEndpoints always stores an IEnumerable<T> under
                // typeof(T).
                return (IEnumerable<TDataEndpoint>)dataEndpointList;
            }

            // An unknown type yields an empty sequence rather than null.
            return Enumerable.Empty<TDataEndpoint>();
        }

        public IEnumerable<TContentControl> GetContentControls<TContentControl>()
        {
            object contentControlList;
            if (contentControls.TryGetValue(typeof(TContentControl), out contentControlList))
            {
                return (IEnumerable<TContentControl>)contentControlList;
            }

            return Enumerable.Empty<TContentControl>();
        }

        public void SetDataEndpoints<TDataEndpoint>(IEnumerable<TDataEndpoint> dataEndpoints)
        {
            // Replaces any earlier sequence for the same type; the sequence is kept as given, so a
            // lazy one is re-enumerated on every read.
            dataEndpointsMap[typeof(TDataEndpoint)] = dataEndpoints;
        }

        public void SetContentControls<TContentControl>(IEnumerable<TContentControl> contentControls)
        {
            this.contentControls[typeof(TContentControl)] = contentControls;
        }

        public void AddContent(Content content)
        {
            contents.Add(content);
        }

        public void AddMasterPropertySet(InstructionMasterPropertySet instructionMasterPropertySet)
        {
            masterPropertySets.Add(instructionMasterPropertySet);
        }
    }
}
