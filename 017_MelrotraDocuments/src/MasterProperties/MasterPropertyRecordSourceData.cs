/*
 * Read-only holder pairing a data id with its named field values. Fields is stored as passed, so a
 * lazy sequence is re-evaluated on every enumeration.
 */
using System.Collections.Generic;

namespace Melrotra.Documents.MasterProperties
{
    public class MasterPropertyRecordSourceData
    {
        public MasterPropertyRecordSourceData(string dataId, IEnumerable<NamedValue> fields)
        {
            DataId = dataId;
            Fields = fields;
        }

        public string DataId { get; private set; }
        public IEnumerable<NamedValue> Fields { get; private set; }
    }
}
