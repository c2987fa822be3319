/*
 * Holds one source's master property data: the source id, the records and the translated values
 * are fixed at construction. The id names form a list that starts with the constructor's name and
 * grows through AddIdName, so one instance can be reached under several names.
 */
using System.Collections.Generic;

namespace Melrotra.Documents.MasterProperties
{
    public class MasterPropertySourceData : IMasterPropertySourceData
    {
        private readonly List<string> idNames;

        public MasterPropertySourceData(string idName, string sourceId, IEnumerable<MasterPropertyRecordSourceData> recordsWithDataId, IEnumerable<TranslatedMasterPropertyFieldSourceData> translatedValues)
        {
            idNames = new List<string> { idName };
            SourceId = sourceId;
            RecordsWithDataId = recordsWithDataId;
            TranslatedValues = translatedValues;
        }

        /// <summary>
        /// Returns the live list rather than a copy, so names added by AddIdName later show up in
        /// every enumeration started after the addition.
        /// </summary>
        public IEnumerable<string> IdNames => idNames;

        public string SourceId { get; private set; }

        public IEnumerable<MasterPropertyRecordSourceData> RecordsWithDataId { get; private set; }

        public IEnumerable<TranslatedMasterPropertyFieldSourceData> TranslatedValues { get; private set; }

        public void AddIdName(string idName)
        {
            idNames.Add(idName);
        }
    }
}
