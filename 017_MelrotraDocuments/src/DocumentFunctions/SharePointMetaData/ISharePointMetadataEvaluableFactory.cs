/*
 * Supplies the function that evaluates SharePoint metadata values.
 */
using Melrotra.Functions;

namespace Melrotra.Documents.DocumentFunctions.SharePointMetaData
{
    public interface ISharePointMetadataEvaluableFactory
    {
        IFunction GetSharePointMetadataEvaluable();
    }
}
