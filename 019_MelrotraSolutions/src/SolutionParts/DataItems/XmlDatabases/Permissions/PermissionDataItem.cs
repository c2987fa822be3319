/*
 * Wraps one right identifier, taken either from a Right element's UID or from the default list.
 */
namespace Melrotra.Solutions.SolutionParts.DataItems.XmlDatabases.Permissions
{
    public class PermissionDataItem
    {
        public PermissionDataItem(string right)
        {
            Right = right;
        }
        
        
        public string Right { get; private set; }
    }
}
