/*
 * Registers the XPath count function. This covers a descriptor offered only in requests within the
 * feature of IInstructionFunctionReplacer, a generated factory, and the evaluable that factory
 * creates.
 */
using System;
using Ninject.Extensions.AppccelerateEventBroker;
using Ninject.Extensions.Factory;
using Ninject.Features;
using Ninject.Modules;
using Melrotra.Dcml.InstructionPreprocessing.DcmlFunctions.InstructionFunctions.Replacing;
using Melrotra.Functions;
using Melrotra.Functions.DcmlFunctions;

namespace Melrotra.Dcml.InstructionPreprocessing.DcmlFunctions.InstructionFunctions.XPathCount
{
    public class XPathCountFunctionModule : NinjectModule
    {
        private static readonly Type FeatureType = typeof(IInstructionFunctionReplacer);

        public override void Load()
        {
            this.Bind<IDcmlFunctionDescriptor>().To<XPathCountEvaluableDescriptor>()
                .WhenInFeatureRequest(FeatureType)
                .InTransientScope();

            this.Bind<IXPathCountEvaluableFactory>().ToFactory()
                .InTransientScope();

            // Binds XPathCountEvaluable as both IEvaluable and IFunction, named after the factory
            // method so GetXPathCountEvaluable returns it.
            this.Bind<IEvaluable, IFunction>().To<XPathCountEvaluable>()
                .InTransientScope()
                .NamedLikeFactoryMethod((IXPathCountEvaluableFactory f) => f.GetXPathCountEvaluable());
        }
    }
}
