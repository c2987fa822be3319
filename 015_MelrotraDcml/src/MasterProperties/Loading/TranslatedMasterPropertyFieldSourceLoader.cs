/*
 * Reads the translated values of multilingual master property fields from a database file through
 * an OLE DB command wrapper. Load opens a connection to the file and runs one fixed query that
 * joins the FD and ML tables. Each row becomes a record of field name, data id, locale id and
 * translated value. All records are read into a list before the reader and connection are
 * disposed.
 */
using Melrotra.Databases;
using Melrotra.Documents.MasterProperties;
using System.Collections.Generic;
using System.Data;

namespace Melrotra.Dcml.MasterProperties.Loading
{
    public class TranslatedMasterPropertyFieldSourceLoader
    {
        /// <summary>
        /// Selects only fields whose Multilingual column equals -1. The order of the select list
        /// must match the index constants below.
        /// </summary>
        public const string TranslatedMasterPropertyFieldSelectionStatement =
            "SELECT \r\n" +
            "  fields.Name         AS FieldName, \r\n" +
            "  translated.Data_UID AS DataId, \r\n" +
            "  translated.LCID     AS Lcid, \r\n" +
            "  translated.Value    AS TranslatedValue\r\n" +
            "FROM \r\n" +
            "  FD AS fields, \r\n" +
            "  ML AS translated\r\n" +
            "WHERE fields.UID          = translated.Field_UID\r\n" +
            "  and fields.Multilingual = -1;";

        /// <summary>
        /// Column positions in the select list: FieldName 0, DataId 1, Lcid 2, TranslatedValue 3.
        /// </summary>
        const int IndexOfFieldName = 0;
        const int IndexOfDataId = 1;
        const int IndexOfLcid = 2;
        const int IndexOfTranslatedValue = 3;


        private readonly OleDbCommandWrapper databaseCommandWrapper;

        public TranslatedMasterPropertyFieldSourceLoader(OleDbCommandWrapper databaseCommandWrapper)
        {
            this.databaseCommandWrapper = databaseCommandWrapper;
        }

        public virtual IEnumerable<TranslatedMasterPropertyFieldSourceData> Load(Appccelerate.IO.AbsoluteFilePath sourceFilePath)
        {
            using (var connection = this.databaseCommandWrapper.CreateOpenedConnectionWith(sourceFilePath))
            using (var dataReader = this.databaseCommandWrapper.ExecuteStatement(connection, TranslatedMasterPropertyFieldSelectionStatement))
            {
                // The list is fully built before the using blocks dispose the reader and
                // connection. A lazily read sequence would outlive the reader it reads from.
                return GetTranslatedMasterPropertyFields(dataReader);
            }
        }

        static IEnumerable<TranslatedMasterPropertyFieldSourceData> GetTranslatedMasterPropertyFields(IDataReader dataReader)
        {
            var translatedMasterPropertyFields = new List<TranslatedMasterPropertyFieldSourceData>();
            while (dataReader.Read())
            {
                var translatedMasterPropertyFieldSourceData = ReadTranslatedMasterPropertyFieldSourceDataRecord(dataReader);

                translatedMasterPropertyFields.Add(translatedMasterPropertyFieldSourceData);
            }
            return translatedMasterPropertyFields;
        }

        private static TranslatedMasterPropertyFieldSourceData ReadTranslatedMasterPropertyFieldSourceDataRecord(IDataReader dataReader)
        {
            // Only TranslatedValue is checked for NULL, and a NULL becomes an empty string. The
            // other three columns are read with GetString directly.
            var fieldName = dataReader.GetString(IndexOfFieldName);
            var dataId = dataReader.GetString(IndexOfDataId);
            var lcid = dataReader.GetString(IndexOfLcid);
            var translatedValue =
                dataReader.IsDBNull(IndexOfTranslatedValue)
                    ? string.Empty
                    : dataReader.GetString(IndexOfTranslatedValue);

            return new TranslatedMasterPropertyFieldSourceData(fieldName, dataId, lcid, translatedValue);
        }
    }
}
