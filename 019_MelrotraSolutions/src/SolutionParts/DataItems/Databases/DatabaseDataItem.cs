/*
 * Immutable description of one database data item: its UId, its name (the item's IDName) and the
 * absolute file path of the database file.
 */
using Appccelerate.IO;

namespace Melrotra.Solutions.SolutionParts.DataItems.Databases
{
    public class DatabaseDataItem
    {
        public DatabaseDataItem(string uid, string name, AbsoluteFilePath absoluteFilePath)
        {
            AbsoluteFilePath = absoluteFilePath;
            UId = uid;
            Name = name;
        }

        public string UId { get; private set; }

        public string Name { get; private set; }

        public AbsoluteFilePath AbsoluteFilePath { get; private set; }
    }
}
