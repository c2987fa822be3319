/*
 * Stores permission data items in one list, seen read-only through Permissions and writable
 * through ModifiablePermissions; both share that list.
 */
using System.Collections.Generic;
namespace Melrotra.Solutions.SolutionParts.DataItems.XmlDatabases.Permissions
{
    public class PermissionDataItems : IPermissionDataItems
    {
        private readonly List<PermissionDataItem> permissions = new List<PermissionDataItem>();
        
        
        public IEnumerable<PermissionDataItem> Permissions => permissions;

        
        public IList<PermissionDataItem> ModifiablePermissions => permissions;
    }
}
