/*
 * Registers the instruction function replacer and the parsing parts it needs. Each replacer
 * instance opens a named scope, and the loop data bound in that scope is shared by everything
 * resolved beneath that replacer. The parser, parse tree wrapper, grammar and unknown-evaluable
 * bindings apply only in requests within the feature of IInstructionFunctionReplacerFactory.
 */
using System;
using Ninject.Extensions.Factory;
using Ninject.Extensions.NamedScope;
using Ninject.Features;
using Ninject.Modules;
using Melrotra.Dcml.InstructionPreprocessing.DcmlFunctions.InstructionFunctions.XmlPrologue;
using Melrotra.Dcml.InstructionPreprocessing.DcmlFunctions.InstructionFunctions.XPathCount;
using Melrotra.Dcml.InstructionPreprocessing.DcmlFunctions.InstructionFunctions.XPathLoopValues;
using Melrotra.Dcml.InstructionPreprocessing.DcmlFunctions.InstructionFunctions.XPathLoops;
using Melrotra.Dcml.InstructionPreprocessing.DcmlFunctions.InstructionFunctions.XPathValues;
using Melrotra.Functions;
using Melrotra.Functions.DcmlFunctions;
using Melrotra.Functions.Unknown;

namespace Melrotra.Dcml.InstructionPreprocessing.DcmlFunctions.InstructionFunctions.Replacing
{
    public class InstructionFunctionReplacerModule : NinjectModule
    {
        private const string InstructionFunctionReplacerScope = "InstructionFunctionReplacer";

        private static readonly Type FeatureType = typeof(IInstructionFunctionReplacerFactory);

        public override void Load()
        {
            this.Bind<IInstructionFunctionReplacerFactory>().ToFactory(() => new TypeMatchingArgumentInheritanceInstanceProvider())
                .InTransientScope();

            this.Bind<IInstructionFunctionReplacer>().To<InstructionFunctionReplacer>()
                .InTransientScope()
                .DefinesNamedScope(InstructionFunctionReplacerScope);
            
            this.Bind<IIronyParser<IEvaluable>>().To<IronyParser<IEvaluable>>()
                .WhenInFeatureRequest(FeatureType)
                .InTransientScope()
                .OnActivation(parser => parser.Initialize());

            this.Bind<IParseTreeWrapper<IEvaluable>>().To<ParseTreeWrapper<IEvaluable>>()
                .WhenInFeatureRequest(FeatureType)
                .InTransientScope();
            
            this.Bind<IFunctionGrammar>().To<InstructionFunctionGrammar>()
                .WhenInFeatureRequest(FeatureType)
                .InTransientScope();
            
            this.Bind<IEvaluable>().To<UnknownEvaluable>()
                .WhenInFeatureRequest(FeatureType)
                .InTransientScope()
                .NamedLikeFactoryMethod((IUnknownEvaluableFactory f) => f.GetUnknownEvaluable(null));

            this.Bind<IUnknownEvaluableFactory>().ToFactory()
                .WhenInFeatureRequest(FeatureType)
                .InTransientScope();
            
            // One LoopData per replacer scope serves both ILoopData and IModifiableLoopData, so
            // writers and readers of loop state see the same object.
            this.Bind<ILoopData, IModifiableLoopData>().To<LoopData>()
                .InNamedScope(InstructionFunctionReplacerScope);
        }
    }
}
