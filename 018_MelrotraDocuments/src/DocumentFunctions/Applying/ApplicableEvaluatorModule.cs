/*
 * Wires up two evaluator setups in Ninject that share the same classes and differ only in which
 * factory method created the evaluator. Both factory methods resolve ApplicableEvaluator. Bindings
 * conditioned on an ancestor named like one of these methods pick the grammar, descriptor and
 * fallback applicable for each case. The document evaluator gets the style descriptor and
 * UnknownApplicable, and the smart content evaluator gets the insert content descriptor and
 * KeepFunctionApplicable. All bindings here are transient, so each resolution yields new objects.
 */
using Ninject;
using Ninject.Extensions.Factory;
using Ninject.Modules;
using Melrotra.Documents.DocumentFunctions.Applicables;
using Melrotra.Documents.DocumentFunctions.InsertContent;
using Melrotra.Documents.DocumentFunctions.Style;
using Melrotra.Functions;

namespace Melrotra.Documents.DocumentFunctions.Applying
{
    public class ApplicableEvaluatorModule : NinjectModule
    {
        public override void Load()
        {
            // This factory uses the TypeMatchingArgumentInheritanceInstanceProvider given here
            // instead of the default instance provider.
            Bind<IApplicableEvaluatorFactory>()
                .ToFactory(() => new TypeMatchingArgumentInheritanceInstanceProvider())
                .InTransientScope();

            Bind<IApplicableEvaluator>()
                .To<ApplicableEvaluator>()
                .InTransientScope()
                .NamedLikeFactoryMethod((IApplicableEvaluatorFactory f) => f.GetDocumentApplicableEvaluator());

            // The null argument only lets the lambda name the factory method. The expression is
            // read for the method, not invoked.
            Bind<IApplicableEvaluator>()
                .To<ApplicableEvaluator>()
                .InTransientScope()
                .NamedLikeFactoryMethod((IApplicableEvaluatorFactory f) => f.GetSmartContentApplicableEvaluator(null));

            // Both fallback bindings share the GetUnknownApplicable name, so the ancestor
            // condition decides the result. Unparsable statements are blanked and logged for
            // documents but kept as function markup for smart content.
            Bind<IApplicable>()
                .To<UnknownApplicable>()
                .WhenAnyAncestorNamedLikeFactoryMethod((IApplicableEvaluatorFactory f) => f.GetDocumentApplicableEvaluator())
                .InTransientScope()
                .NamedLikeFactoryMethod((IUnknownApplicableFactory f) => f.GetUnknownApplicable(null));

            Bind<IApplicable>()
                .To<KeepFunctionApplicable>()
                .WhenAnyAncestorNamedLikeFactoryMethod((IApplicableEvaluatorFactory f) => f.GetSmartContentApplicableEvaluator(null))
                .InTransientScope()
                .NamedLikeFactoryMethod((IUnknownApplicableFactory f) => f.GetUnknownApplicable(null));

            Bind<IUnknownApplicableFactory>().ToFactory();

            // Initialize runs on activation, and because the binding is transient, each new parser
            // is initialized before it is handed out.
            Bind<IIronyParser<IApplicable>>()
                .To<IronyParser<IApplicable>>()
                .InTransientScope()
                .OnActivation(parser => parser.Initialize());

            Bind<IParseTreeWrapper<IApplicable>>()
                .To<ParseTreeWrapper<IApplicable>>()
                .InTransientScope();

            BindStyleApplicable();

            BindInsertContentApplicable();
        }

        private void BindInsertContentApplicable()
        {
            // The grammar receives every IApplicableDescriptor whose condition matches the same
            // ancestor. With the bindings here, the smart content grammar therefore knows only the
            // insert content function.
            Bind<IFunctionGrammar>()
                .To<ApplicableFunctionGrammar>()
                .WhenAnyAncestorNamedLikeFactoryMethod((IApplicableEvaluatorFactory f) => f.GetSmartContentApplicableEvaluator(null))
                .InTransientScope();

            Bind<IFunction>()
                .To<InsertContent.InsertContentApplicable>()
                .InTransientScope()
                .NamedLikeFactoryMethod((IInsertContentApplicableFactory f) => f.GetInsertContentApplicable());

            Bind<IApplicableDescriptor>()
                .To<InsertContentApplicableDescriptor>()
                .WhenAnyAncestorNamedLikeFactoryMethod((IApplicableEvaluatorFactory f) => f.GetSmartContentApplicableEvaluator(null))
                .InTransientScope();

            Bind<IInsertContentApplicableFactory>()
                .ToFactory()
                .InTransientScope();

            Bind<IBookmarkNameGenerator>()
                .To<BookmarkNameGenerator>()
                .InTransientScope();
        }

        private void BindStyleApplicable()
        {
            // Follows the same pattern as the insert content bindings but is scoped to the
            // document evaluator, so its grammar recognises the style function.
            Bind<IFunctionGrammar>()
                .To<ApplicableFunctionGrammar>()
                .WhenAnyAncestorNamedLikeFactoryMethod((IApplicableEvaluatorFactory f) => f.GetDocumentApplicableEvaluator())
                .InTransientScope();

            Bind<IFunction>()
                .To<StyleApplicable>()
                .InTransientScope()
                .NamedLikeFactoryMethod((IStyleApplicableFactory f) => f.GetStyleApplicable());

            Bind<IApplicableDescriptor>()
                .To<StyleApplicableDescriptor>()
                .WhenAnyAncestorNamedLikeFactoryMethod((IApplicableEvaluatorFactory f) => f.GetDocumentApplicableEvaluator())
                .InTransientScope();

            Bind<IStyleApplicableFactory>()
                .ToFactory()
                .InTransientScope();
        }
    }
}
