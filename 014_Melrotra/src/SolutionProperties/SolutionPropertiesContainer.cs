/*
 * Settable holder for the default document language and profile UID that SolutionPropertiesLoader
 * fills.
 */
using Melrotra.Languages;

namespace Melrotra.SolutionProperties
{
    public class SolutionPropertiesContainer : ISolutionProperties
    {
        public Language DefaultDocumentLanguage { get; set; }
        
        public string DefaultProfileUID { get; set; }
    }
}
