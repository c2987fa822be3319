/*
 * Pairs a master property's uid with its id name; both are set in the constructor and cannot be
 * changed from outside the class.
 */
namespace Melrotra.Solutions.SolutionParts.MasterProperties
{
    public class MasterPropertyIdNameMapping
    {
        public MasterPropertyIdNameMapping(string uId, string idName)
        {
            this.UId = uId;
            this.IdName = idName;
        }

        public string UId { get; private set; }

        public string IdName { get; private set; }
    }
}
