/*
 * Carries one master property entry of an instruction: an id name, its named field values, and the
 * where and is clauses as raw strings, all stored unchanged from the constructor.
 */
using System.Collections.Generic;

namespace Melrotra.Documents.Instruction
{
    public class InstructionMasterProperty
    {
        public InstructionMasterProperty(string idName, IEnumerable<NamedValue> masterPropertyFields, string whereClause, string isClause)
        {
            IdName = idName;
            Fields = masterPropertyFields;
            Where = whereClause;
            Is = isClause;
        }

        public string IdName { get; private set; }

        public IEnumerable<NamedValue> Fields { get; private set; }

        public string Where { get; private set; }

        public string Is { get; private set; }
    }
}
