/*
 * Looks up, adds and get-or-creates custom XML parts by the namespace URI listed in their schemas.
 * The lookup returns the first match or null. AddCustomXmlPartWith adds a part with data even when
 * one with the namespace already exists. GetOrCreateCustomXmlPart adds a part without data only
 * when none matches.
 */
namespace Melrotra.Documents
{
    using System;
    using System.Linq;
    using System.Xml.Linq;
    using Aspose.Words;
    using Aspose.Words.Markup;

    public static class CustomXmlPartInAsposeDocumentExtensionMethods
    {
        private const int IndexOfNonExistingNamespace = -1;

        public static CustomXmlPart GetCustomXmlPartWith(this Document document, XNamespace namespaceName)
            => document.CustomXmlParts.Cast<CustomXmlPart>().FirstOrDefault(IsNamespace(namespaceName));

        public static void AddCustomXmlPartWith(this Document document, XNamespace namespaceName, byte[] value)
        {
            var customXmlPart = new CustomXmlPart();
            customXmlPart.Schemas.Add(namespaceName.NamespaceName);
            customXmlPart.Data = value;
            document.CustomXmlParts.Add(customXmlPart);
        }

        public static CustomXmlPart GetOrCreateCustomXmlPart(this Document document, XNamespace namespaceName)
        {
            var correspondingCustomXmlPart = document.GetCustomXmlPartWith(namespaceName);
            if (correspondingCustomXmlPart == null)
            {
                correspondingCustomXmlPart = new CustomXmlPart();
                correspondingCustomXmlPart.Schemas.Add(namespaceName.NamespaceName);
                document.CustomXmlParts.Add(correspondingCustomXmlPart);
            }

            return correspondingCustomXmlPart;
        }

        /// <summary>
        /// Matches when the namespace URI appears anywhere in the part's schema list.
        /// </summary>
        private static Func<CustomXmlPart, bool> IsNamespace(XNamespace namespaceName)
            => current => current.Schemas.IndexOf(namespaceName.NamespaceName) != IndexOfNonExistingNamespace;
    }
}
