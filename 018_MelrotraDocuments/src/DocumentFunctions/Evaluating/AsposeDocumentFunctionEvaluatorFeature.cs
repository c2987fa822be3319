/*
 * Assembles the Ninject feature for evaluating document functions. It yields the evaluator core
 * module, logging, and one module for each function, operator or data source that the evaluator
 * can resolve. The getter is an iterator, so fresh module instances are created every time Modules
 * is enumerated. A function becomes available through this feature only if its module is yielded
 * here.
 */
using System.Collections.Generic;
using Ninject.Features;
using Melrotra.Documents.DataEndpoints.CustomDocumentProperties;
using Melrotra.Documents.DataEndpoints.CustomXmlParts;
using Melrotra.Documents.DataEndpoints.SharePointMetadata;
using Melrotra.Documents.DocumentFunctions.Bookmark;
using Melrotra.Documents.DocumentFunctions.CustomDocumentProperty;
using Melrotra.Documents.DocumentFunctions.CustomXmlPart;
using Melrotra.Documents.DocumentFunctions.Date;
using Melrotra.Documents.DocumentFunctions.InsertBreak;
using Melrotra.Documents.DocumentFunctions.InsertContent;
using Melrotra.Documents.DocumentFunctions.OnNew;
using Melrotra.Documents.DocumentFunctions.OnOutput;
using Melrotra.Documents.DocumentFunctions.OnProvideData;
using Melrotra.Documents.DocumentFunctions.OnReceiveData;
using Melrotra.Documents.DocumentFunctions.SectionOrientation;
using Melrotra.Documents.DocumentFunctions.SectionPageSize;
using Melrotra.Documents.DocumentFunctions.SharePointMetaData;
using Melrotra.Documents.DocumentFunctions.Style;
using Melrotra.Documents.DocumentFunctions.Today;
using Melrotra.Documents.DocumentFunctions.Translation;
using Melrotra.Documents.DocumentFunctions.Value;
using Melrotra.Documents.DocumentFunctions.View;
using Melrotra.Functions.Ampersand;
using Melrotra.Functions.And;
using Melrotra.Functions.Block;
using Melrotra.Functions.Equality;
using Melrotra.Functions.GreaterThan;
using Melrotra.Functions.GreaterThanOrEqual;
using Melrotra.Functions.If;
using Melrotra.Functions.Inequality;
using Melrotra.Functions.LessThan;
using Melrotra.Functions.LessThanOrEqual;
using Melrotra.Functions.MasterProperty;
using Melrotra.Functions.Or;
using Melrotra.Logging;

namespace Melrotra.Documents.DocumentFunctions.Evaluating
{
    public class AsposeDocumentFunctionEvaluatorFeature : Feature
    {
        public override IEnumerable<Ninject.Modules.INinjectModule> Modules
        {
            get
            {
                // Core bindings: the evaluator factory, the function evaluator, the
                // unknown-function fallback, the Irony parser and its grammar.
                yield return new AsposeDocumentFunctionEvaluatorModule();

                yield return new LoggerModule();

                yield return new AmpersandFunctionModule();

                yield return new AndFunctionModule();

                yield return new BlockFunctionModule();

                // Each data-source function is paired with the module that reads that source
                // through Aspose. Custom document properties and custom XML parts are here, and
                // SharePoint metadata is further down.
                yield return new CustomDocumentPropertyFunctionModule();
                yield return new AsposeCustomDocumentPropertyReaderModule();
                yield return new CustomXmlPartFunctionModule();
                yield return new AsposeCustomXmlPartsModule();

                // Equality sits with the logical functions; the other comparison operators are
                // registered together further down.
                yield return new EqualityOperatorModule();

                yield return new IfFunctionModule();

                yield return new InsertBreakFunctionModule();

                yield return new MasterPropertyFunctionModule();

                // The generic descriptor module is instantiated once for each of the three state
                // descriptors: OnNew, OnProvideData and OnReceiveData. OnOutput uses a dedicated
                // module instead.
                yield return new DocumentStateModule();
                yield return new DocumentStateEvaluableDescriptorModule<OnNewEvaluableDescriptor>();
                yield return new DocumentStateEvaluableDescriptorModule<OnProvideDataEvaluableDescriptor>();
                yield return new DocumentStateEvaluableDescriptorModule<OnReceiveDataEvaluableDescriptor>();
                yield return new OnOutputFunctionModule();

                yield return new OrFunctionModule();

                yield return new SharePointMetadataFunctionModule();
                yield return new AsposeSharePointMetadataModule();
                // The Style and InsertContent modules shown bind only the evaluable forms of those
                // functions, not their applicable forms.
                yield return new StyleFunctionModule();
                yield return new InsertContentFunctionModule();
                yield return new TranslationFunctionModule();
                yield return new ValueFunctionModule();

                // The remaining comparison operators: less than, less than or equal, greater than,
                // greater than or equal, and inequality.
                yield return new LessThanOperatorModule();
                yield return new LessThanOrEqualOperatorModule();
                yield return new GreaterThanOperatorModule();
                yield return new GreaterThanOrEqualOperatorModule();
                yield return new InequalityOperatorModule();

                // Functions for view and section layout: the view, page orientation and page size.
                yield return new ViewFunctionModule();
                yield return new SectionOrientationFunctionModule();
                yield return new SectionPageSizeFunctionModule();

                // Bookmark and date functions are the last modules yielded.
                yield return new BookmarkFunctionModule();
                yield return new TodayFunctionModule();
                yield return new DateFunctionModule();
            }
        }
    }
}
