/*
 * Binds the function evaluator and its parsing stack in Ninject. The evaluator factory and
 * IFunctionEvaluator are bound globally. The unknown-evaluable fallback, the Irony parser, its
 * parse-tree wrapper and the grammar are bound only for requests made inside the
 * IFunctionEvaluator feature.
 */
using System;
using System.Linq.Expressions;
using Ninject.Extensions.Factory;
using Ninject.Modules;
using Melrotra.Functions;
using Melrotra.Functions.Evaluating;
using Melrotra.Functions.Unknown;

namespace Melrotra.Documents.DocumentFunctions.Evaluating
{
    public class AsposeDocumentFunctionEvaluatorModule : NinjectModule
    {
        private static readonly Type FeatureType = typeof(IFunctionEvaluator);

        public override void Load()
        {
            Bind<IDocumentFunctionEvaluatorFactory>().ToFactory(() => new TypeMatchingArgumentInheritanceInstanceProvider()).InTransientScope();
            Bind<IFunctionEvaluator>().To<FunctionEvaluator>().InTransientScope();

            // The binding is named after the factory method so that GetUnknownEvaluable resolves
            // it; the null argument only identifies which method is meant.
            Bind<IEvaluable>().To<UnknownEvaluable>().WhenInFeatureRequest(FeatureType).InTransientScope()
                .NamedLikeFactoryMethod((IUnknownEvaluableFactory f) => f.GetUnknownEvaluable(null));

            Bind<IUnknownEvaluableFactory>().ToFactory().WhenInFeatureRequest(FeatureType).InTransientScope();

            // The parser is initialized on activation, so each transient instance is ready before
            // it is injected.
            Bind<IIronyParser<IEvaluable>>().To<IronyParser<IEvaluable>>().WhenInFeatureRequest(FeatureType).InTransientScope().OnActivation(parser => parser.Initialize());

            Bind<IParseTreeWrapper<IEvaluable>>().To<ParseTreeWrapper<IEvaluable>>().WhenInFeatureRequest(FeatureType).InTransientScope();

            Bind<IFunctionGrammar>().To<EvaluableFunctionGrammar>().WhenInFeatureRequest(FeatureType).InTransientScope();
        }
    }
}
