/*
 * Evaluates its only argument to a property name and returns the SharePoint metadata reader's
 * result for that name.
 */
using System.Linq;
using Melrotra.Documents.DataEndpoints.SharePointMetadata;
using Melrotra.Functions;

namespace Melrotra.Documents.DocumentFunctions.SharePointMetaData
{
    public class SharePointMetadataEvaluable : Function, IEvaluable
    {
        private const int IndexOfPropertyArgument = 0;

        private readonly ISharePointMetadataReader sharePointMetadataReader;

        public SharePointMetadataEvaluable(ISharePointMetadataReader sharePointMetadataReader)
        {
            this.sharePointMetadataReader = sharePointMetadataReader;
        }

        public string Evaluate()
        {
            // Argument 0 is evaluated at call time, and ElementAt throws
            // ArgumentOutOfRangeException if Arguments is empty.
            var property = Arguments.ElementAt(IndexOfPropertyArgument).Evaluate();
            return sharePointMetadataReader.Read(property);
        }
    }
}
