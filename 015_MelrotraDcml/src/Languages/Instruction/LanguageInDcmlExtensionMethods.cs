/*
 * Finds the direct child element named Language, without a namespace, and returns null when it is
 * absent.
 */
using System.Xml.Linq;

namespace Melrotra.Dcml.Languages.Instruction
{
    public static class LanguageInDcmlExtensionMethods
    {
        public const string LanguageTag = "Language";

        public static XElement LanguageElement(this XElement element)
        {
            return element.Element(LanguageTag);
        }
    }
}
