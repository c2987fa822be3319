/*
 * Pairs an XML database name with its absolute file path, which the constructor stores as a plain
 * string.
 */
using Appccelerate.IO;
namespace Melrotra.Solutions.SolutionParts.DataItems.XmlDatabases
{
    public class XmlDataItem
    {
        public XmlDataItem(string name, AbsoluteFilePath absoluteFilePath)
        {
            Name = name;
            AbsoluteFilePath = (string)absoluteFilePath;
        }
        
        
        public string Name { get; private set; }

        
        public string AbsoluteFilePath { get; private set; }
    }
}
