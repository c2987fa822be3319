/*
 * Holds the feature names a license grants, exposed read-only as passed in.
 */
using System.Collections.Generic;

namespace Melrotra.Licensing
{
    public class License
    {
        public License(IEnumerable<string> licensedFeatures)
        {
            LicensedFeatures = licensedFeatures;
        }

        public IEnumerable<string> LicensedFeatures { get; }
    }
}
