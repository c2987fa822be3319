/*
 * Runs an XPath query against an element and returns the matching elements as a list. Any
 * exception is logged as a warning and turned into an empty list, so counting and looping callers
 * see zero matches instead of an exception.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.Xml.XPath;

using Melrotra.Logging;

namespace Melrotra.Dcml.InstructionPreprocessing.DcmlFunctions.InstructionFunctions
{
    public class EnumerableXPathQuery
    {
        private readonly ILogger logger;

        public EnumerableXPathQuery(ILogger logger)
        {
            this.logger = logger;
        }

        public virtual IReadOnlyCollection<XElement> Evaluate(XElement dataContext, string xpathExpression)
        {
            try
            {
                // ToList forces the query to run inside the try, so errors raised while
                // enumerating are also caught here.
                return dataContext.XPathSelectElements(xpathExpression).ToList();
            }
            catch (System.Exception exception)
            {
                logger.LogErrorWhileProcessingXPathExpression(xpathExpression, exception);
                return new List<XElement>();
            }
        }
    }
}
