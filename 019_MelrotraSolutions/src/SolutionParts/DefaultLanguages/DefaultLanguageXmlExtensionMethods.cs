/*
 * Finds the first DefaultLanguage element directly under a solution document's root;
 * DefaultLanguageParser treats a null result as meaning no default language.
 */
using System.Xml.Linq;

namespace Melrotra.Solutions.SolutionParts.DefaultLanguages
{
    public static class DefaultLanguageXmlExtensionMethods
    {
        public const string DefaultLanguageTag = "DefaultLanguage";

        public static XElement GetDefaultLanguageElement(this XDocument solutionFile)
        {
            return solutionFile.Root.OptimisticDereference(x => x.Element(DefaultLanguageTag));
        }
    }
}
