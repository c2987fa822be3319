/*
 * Carries one translated value of a master property field: the field name, the record's data id,
 * the lcid and the translated text. All four are stored as given strings, with no validation.
 */
namespace Melrotra.Documents.MasterProperties
{
    public class TranslatedMasterPropertyFieldSourceData
    {
        public TranslatedMasterPropertyFieldSourceData(string fieldName, string dataId, string lcid, string translatedValue)
        {
            FieldName = fieldName;
            DataId = dataId;
            Lcid = lcid;
            TranslatedValue = translatedValue;
        }

        public string FieldName { get; private set; }
        public string DataId { get; private set; }
        public string Lcid { get; private set; }
        public string TranslatedValue { get; private set; }
    }
}
