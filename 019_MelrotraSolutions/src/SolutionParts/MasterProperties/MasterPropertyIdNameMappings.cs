/*
 * Holds uid-to-id-name mappings in one list and exposes it twice: ModifiableMappings lets a parser
 * add entries, while Mappings gives enumeration-only access to the same list instance.
 */
using System.Collections.Generic;

namespace Melrotra.Solutions.SolutionParts.MasterProperties
{
    public class MasterPropertyIdNameMappings : IMasterPropertyIdNameMappings
    {
        private readonly IList<MasterPropertyIdNameMapping> mappings = new List<MasterPropertyIdNameMapping>();

        public IList<MasterPropertyIdNameMapping> ModifiableMappings
        {
            get
            {
                return this.mappings;
            }
        }

        public IEnumerable<MasterPropertyIdNameMapping> Mappings
        {
            get
            {
                return this.mappings;
            }
        }
    }
}
