/*
 * Evaluates an XPath expression against an element and reduces the result to one string. A boolean
 * becomes "true" or "false". A node set gives the escaped text of its first element or, if it has
 * none, of its first attribute. Any other result, and any exception, gives an empty string; the
 * exception is logged as a warning through the extension methods below.
 */
using System.Collections;
using System.Linq;
using System.Xml.Linq;
using System.Xml.XPath;

using Melrotra.Logging;

namespace Melrotra.Dcml.InstructionPreprocessing.DcmlFunctions.InstructionFunctions
{
    public class ValueXPathQuery
    {
        private readonly ILogger logger;

        public ValueXPathQuery(ILogger logger)
        {
            this.logger = logger;
        }

        public virtual string Evaluate(XElement dataContext, string xpathExpression)
        {
            try
            {
                object returnValue = dataContext.XPathEvaluate(xpathExpression);

                if (returnValue is bool)
                {
                    return (bool)returnValue ? "true" : "false";
                }
                // A string result, for example from concat(), also passes this test because string
                // is IEnumerable, but it holds no elements or attributes, so it ends as an empty
                // string. Numeric results skip this branch and are empty too.
                if (returnValue is IEnumerable)
                {
                    var returnElementList = (IEnumerable)returnValue;
                    // Elements win over attributes whatever their order: for //@id | //name the
                    // first name element's text is returned even if an attribute comes first.
                    var firstElement = returnElementList.OfType<XElement>().FirstOrDefault();
                    if (firstElement != null)
                    {
                        // The value is XML-escaped, so for example a&b comes out as a&amp;b.
                        return System.Security.SecurityElement.Escape(firstElement.Value);
                    }
                    var firstAttribute = returnElementList.OfType<XAttribute>().FirstOrDefault();
                    if (firstAttribute != null)
                    {
                        return System.Security.SecurityElement.Escape(firstAttribute.Value);
                    }
                }
                return string.Empty;
            }
            catch (System.Exception exception)
            {
                logger.LogErrorWhileProcessingXPathExpression(xpathExpression, exception);
                return string.Empty;
            }
        }
    }

    public static class XPathQueryLogExtensionMethods
    {
        public static void LogErrorWhileProcessingXPathExpression(this ILogger logger, string xpathExpression, System.Exception exception)
        {
            logger.Warn(FormatErrorWhileProcessingXPathExpression(xpathExpression), exception);
        }

        public static string FormatErrorWhileProcessingXPathExpression(string xpathExpression)
        {
            // The expression is joined in by concatenation, and `{0}` is left unfilled in the
            // returned text.
            return "Error while evaluating XPath expression `" + xpathExpression + "`: `{0}` ";
        }
    }
}
