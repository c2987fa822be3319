/*
 * Builds the warning messages for custom XML part lookups that fail, either because no part has
 * the namespace or because the part has no element matching the XPath expression.
 */
using Melrotra.Logging;

namespace Melrotra.Documents.DataEndpoints.CustomXmlParts
{
    public static class LogExtensionMethods
    {
        /// <summary>
        /// Each Log method writes, at Warn level, the text built by its paired Format method, so
        /// callers can get the exact message without a logger.
        /// </summary>
        public static void LogCustomXmlPartWithNamespaceNotFound(this ILogger logger, string namespaceName)
        {
            logger.Warn(FormatCustomXmlPartWithNamespaceNotFound(namespaceName));
        }
        
        public static string FormatCustomXmlPartWithNamespaceNotFound(string namespaceName)
        {
            return $"Cannot find custom xml part for namespace `{namespaceName}`.";
        }
        
        public static void LogCustomXmlPartWithNamespaceDoesNotContainElementWithXPathExpression(this ILogger logger, string namespaceName, string xpathExpression)
        {
            logger.Warn(FormatCustomXmlPartWithNamespaceDoesNotContainElementWithXPathExpression(namespaceName, xpathExpression));
        }
        
        public static string FormatCustomXmlPartWithNamespaceDoesNotContainElementWithXPathExpression(
            string namespaceName, string xpathExpression)
        {
            return $"Cannot find custom xml part element with XPath expression `{xpathExpression}` and namespace `{namespaceName}`.";
        }
    }
}
