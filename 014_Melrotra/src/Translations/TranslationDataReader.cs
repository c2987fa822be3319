/*
 * Turns rows of key, culture identifier and value, read at column positions 0, 1 and 2, into
 * three-string arrays. Rows whose key or culture is DBNull are skipped, and a DBNull value becomes
 * an empty string. Every row is copied into a list before returning, so the result stays usable
 * after the caller disposes the data reader.
 */
using System.Collections.Generic;
using System.Data;

namespace Melrotra.Translations
{
    public class TranslationDataReader
    {
        private const int IndexOfKey = 0;
        private const int IndexOfCultureIdentifier = 1;
        private const int IndexOfValue = 2;

        public virtual IEnumerable<IEnumerable<string>> Read(IDataReader dataReader)
        {
            var translations = new List<IEnumerable<string>>();
            while (dataReader.Read())
            {
                if (IsValidDataTableRecord(dataReader))
                {
                    var translation = ReadDataTableRecord(dataReader);
                    translations.Add(translation);
                }
            }

            return translations;
        }

        private static IEnumerable<string> ReadDataTableRecord(IDataRecord dataReader)
        {
            return new[] { dataReader.GetString(IndexOfKey), dataReader.GetString(IndexOfCultureIdentifier), !dataReader.IsDBNull(IndexOfValue) ? dataReader.GetString(IndexOfValue) : string.Empty };
        }

        private static bool IsValidDataTableRecord(IDataRecord dataReader)
        {
            return !dataReader.IsDBNull(IndexOfKey) && !dataReader.IsDBNull(IndexOfCultureIdentifier);
        }
    }
}
