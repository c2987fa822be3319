/*
 * Ninject bindings for the loop function. The descriptor is bound under WhenInFeatureRequest with
 * the replacer interface as the feature type, and the factory interface is generated by Ninject's
 * factory extension.
 */
using System;

using Ninject.Modules;
using Ninject.Extensions.Factory;

using Melrotra.Functions;
using Melrotra.Functions.DcmlFunctions;

using Melrotra.Dcml.InstructionPreprocessing.DcmlFunctions.InstructionFunctions.Replacing;

namespace Melrotra.Dcml.InstructionPreprocessing.DcmlFunctions.InstructionFunctions.XPathLoops
{
    public class XPathLoopFunctionModule : NinjectModule
    {
        private static readonly Type FeatureType =
            typeof(IInstructionFunctionReplacer);

        public override void Load()
        {
            Bind<IDcmlFunctionDescriptor>()
                .To<XPathLoopEvaluableDescriptor>()
                .WhenInFeatureRequest(FeatureType)
                .InTransientScope();

            Bind<IXPathLoopEvaluableFactory>()
                .ToFactory()
                .InTransientScope();
            
            // Bound as both IEvaluable and IFunction. The binding name comes from the factory
            // method, so GetXPathLoopEvaluable resolves here, giving a new evaluable each time.
            Bind<IEvaluable, IFunction>()
                .To<XPathLoopEvaluable>()
                .InTransientScope()
                .NamedLikeFactoryMethod((IXPathLoopEvaluableFactory f) => f.GetXPathLoopEvaluable());
        }
    }
}
