/*
 * Reads the optional DefaultLanguage element of a solution file and returns an Optional<Language>,
 * set from the element's text when the element exists and not set otherwise. It declares no
 * parsing dependencies, so it needs no other part parsed before it.
 */
using System.Xml.Linq;
using Melrotra.Languages;

namespace Melrotra.Solutions.SolutionParts.DefaultLanguages
{
    public class DefaultLanguageParser : ISolutionPartParser<Optional<Language>>
    {
        public int Dependencies
        {
            get
            {
                return ParsingDependencies.None;
            }
        }

        public object Parse(XDocument solutionFileDocument, string solutionLoadPath, string locationType)
        {
            var defaultLanguageElement = solutionFileDocument.GetDefaultLanguageElement();
            return defaultLanguageElement != null
                        ? Optional<Language>.CreateSet((Language)defaultLanguageElement.Value)
                        : Optional<Language>.CreateNotSet();
        }
    }
}
