/*
 * Registers the data function replacer and the parsing parts it uses, all as transient. The
 * parser, parse tree wrapper, grammar and unknown-evaluable bindings apply only in requests within
 * the feature of IDataFunctionReplacerFactory.
 */
using System;
using Ninject.Extensions.Factory;
using Ninject.Features;
using Ninject.Modules;
using Melrotra.Functions;
using Melrotra.Functions.DcmlFunctions;
using Melrotra.Functions.Unknown;

namespace Melrotra.Dcml.InstructionPreprocessing.DcmlFunctions.DataFunctions.Replacing
{
    public class DataFunctionReplacerModule : NinjectModule
    {
        private static readonly Type FeatureType = typeof(IDataFunctionReplacerFactory);

        public override void Load()
        {
            this.Bind<IDataFunctionReplacerFactory>().ToFactory(() => new TypeMatchingArgumentInheritanceInstanceProvider())
                .InTransientScope();

            this.Bind<IDataFunctionReplacer>().To<DataFunctionReplacer>()
                .InTransientScope();
            
            this.Bind<IIronyParser<IEvaluable>>().To<IronyParser<IEvaluable>>()
                .WhenInFeatureRequest(FeatureType)
                .InTransientScope()
                .OnActivation(parser => parser.Initialize());

            this.Bind<IParseTreeWrapper<IEvaluable>>().To<ParseTreeWrapper<IEvaluable>>()
                .WhenInFeatureRequest(FeatureType)
                .InTransientScope();
            
            // The grammar here is DataFunctionGrammar, so the data function descriptors decide
            // what the parser accepts.
            this.Bind<IFunctionGrammar>().To<DataFunctionGrammar>()
                .WhenInFeatureRequest(FeatureType)
                .InTransientScope();

            this.Bind<IEvaluable>().To<UnknownEvaluable>()
                .WhenInFeatureRequest(FeatureType)
                .InTransientScope()
                .NamedLikeFactoryMethod((IUnknownEvaluableFactory f) => f.GetUnknownEvaluable(null));
            
            this.Bind<IUnknownEvaluableFactory>().ToFactory()
                .WhenInFeatureRequest(FeatureType)
                .InTransientScope();
        }
    }
}
