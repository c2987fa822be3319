/*
 * Wires up evaluation: the unknown-evaluable fallback and its factory, the evaluator, a
 * per-document Irony parser, the parse tree wrapper, and the grammar bound under a feature
 * condition.
 */
using Melrotra.Functions.Operators;
using Melrotra.Functions.Unknown;
using Ninject.Extensions.Factory;
using Ninject.Extensions.Interception;
using Ninject.Extensions.NamedScope;
using Ninject.Modules;
using Irony.Parsing;

namespace Melrotra.Functions.Evaluating
{
	public class EvaluablesModule : NinjectModule
	{
		private static readonly System.Type FeatureType = typeof(IFunctionEvaluator);
		
		public override void Load()
		{
			// The null argument only identifies the factory method for naming; the factory passes
			// the real statement when it calls it.
			this.Bind<IEvaluable>()
				.To<UnknownEvaluable>()
				.InTransientScope()
				.NamedLikeFactoryMethod((IUnknownEvaluableFactory f) => f.GetUnknownEvaluable(null));
			
			this.Bind<IUnknownEvaluableFactory>()
				.ToFactory()
				.InTransientScope();

			this.Bind<IFunctionEvaluator>()
				.To<FunctionEvaluator>()
			    .InTransientScope();

			// One parser is shared within a document scope, and Initialize runs once when Ninject
			// activates it, before first use.
			this.Bind<IIronyParser<IEvaluable>>()
			    .To<IronyParser<IEvaluable>>()
			    .InDocumentScope()
			    .OnActivation(parser => parser.Initialize());

			this.Bind<IParseTreeWrapper<IEvaluable>>()
				.To<ParseTreeWrapper<IEvaluable>>()
			    .InTransientScope();

			// This binding applies only under the WhenInFeatureRequest condition for FeatureType,
			// keeping this grammar tied to function evaluation.
			this.Bind<IFunctionGrammar>()
				.To<EvaluableFunctionGrammar>()
			    .WhenInFeatureRequest(FeatureType)
			    .InTransientScope();
		}
	}
}
