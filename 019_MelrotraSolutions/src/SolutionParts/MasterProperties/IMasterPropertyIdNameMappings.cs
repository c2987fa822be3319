/*
 * Exposes the mappings between master-property ids and their names.
 */
using System.Collections.Generic;

namespace Melrotra.Solutions.SolutionParts.MasterProperties
{
    public interface IMasterPropertyIdNameMappings
    {
        IEnumerable<MasterPropertyIdNameMapping> Mappings { get; }
    }
}
