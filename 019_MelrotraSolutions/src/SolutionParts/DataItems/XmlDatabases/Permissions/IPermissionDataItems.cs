/*
 * Exposes the permission data items as an enumerable sequence.
 */
using System.Collections.Generic;

namespace Melrotra.Solutions.SolutionParts.DataItems.XmlDatabases.Permissions
{
    public interface IPermissionDataItems
    {
        IEnumerable<PermissionDataItem> Permissions { get; }
    }
}
