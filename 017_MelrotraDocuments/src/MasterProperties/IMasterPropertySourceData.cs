/*
 * Source data for master properties: a source id, id names, records with a data id, and translated
 * field values.
 */
using System.Collections.Generic;

namespace Melrotra.Documents.MasterProperties
{
    public interface IMasterPropertySourceData
    {
        string SourceId { get; }
        IEnumerable<string> IdNames { get; }
        IEnumerable<MasterPropertyRecordSourceData> RecordsWithDataId { get; }
        IEnumerable<TranslatedMasterPropertyFieldSourceData> TranslatedValues { get; }
    }
}
