/*
 * Declares three views on master properties: the active property values, the active set, and the
 * settable collection of all sets.
 */
using System.Collections.Generic;

namespace Melrotra.MasterProperties
{
    public interface IActiveMasterProperties
    {
        IEnumerable<MasterProperty> MasterPropertyValues { get; }
    }

    public interface IActiveMasterPropertySet
    {
        MasterPropertySet ActiveSet { get; }
    }

    public interface IMasterPropertySetsHost
    {
        IEnumerable<MasterPropertySet> MasterPropertySets { get; set; }
    }
}
