/*
 * Links one master property to the file of the database item whose UId matched its source. UId is
 * set from the stripped source value, not from the definition's own UId.
 */
using Appccelerate.IO;

namespace Melrotra.Solutions.SolutionParts.DataItems.Databases.MasterProperties
{
    public class MasterPropertyDatabaseDataItem
    {
        public MasterPropertyDatabaseDataItem(
            string masterPropertyName,
            string masterPropertyUId,
            AbsoluteFilePath sourceAbsoluteFilePath)
        {
            Name = masterPropertyName;
            UId = masterPropertyUId;
            SourceAbsoluteFilePath = sourceAbsoluteFilePath;
        }

        public string Name { get; private set; }

        public string UId { get; private set; }

        public AbsoluteFilePath SourceAbsoluteFilePath { get; private set; }
    }
}
