/*
 * Opens a connection to the given translation source through OleDbCommandWrapper, runs one SELECT
 * over the Data table and hands the reader to TranslationDataReader. Connection and reader are
 * disposed on leaving the using blocks, which works because TranslationDataReader has already
 * copied every row.
 */
using Appccelerate.IO;
using Melrotra.Databases;
using System.Collections.Generic;

namespace Melrotra.Translations
{
    public class TranslationDataTableReader : ITranslationDataTableReader
    {
        /// <summary>
        /// The column order UID, LCID, Value matches the positions TranslationDataReader reads.
        /// </summary>
        public const string TranslationsSelectionStatement = "SELECT UID, LCID, Value FROM Data ORDER BY UID, LCID, Value;";

        private readonly OleDbCommandWrapper databaseCommandWrapper;
        private readonly TranslationDataReader translationDataReader;

        public TranslationDataTableReader(OleDbCommandWrapper databaseCommandWrapper, TranslationDataReader translationDataReader)
        {
            this.databaseCommandWrapper = databaseCommandWrapper;
            this.translationDataReader = translationDataReader;
        }

        public IEnumerable<IEnumerable<string>> GetTranslationsFrom(AbsoluteFilePath absolutePathToTranlsationSource)
        {
            using (var connection = databaseCommandWrapper.CreateOpenedConnectionWith(absolutePathToTranlsationSource))
            using (var dataReader = databaseCommandWrapper.ExecuteStatement(connection, TranslationsSelectionStatement))
            {
                return translationDataReader.Read(dataReader);
            }
        }
    }
}
