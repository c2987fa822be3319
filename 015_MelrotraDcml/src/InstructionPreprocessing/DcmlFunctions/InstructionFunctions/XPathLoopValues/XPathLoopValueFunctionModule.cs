/*
 * Ninject bindings for the loop-value function. The descriptor is bound for
 * IDcmlFunctionDescriptor only under WhenInFeatureRequest with the instruction function replacer
 * type as the feature. The factory interface is implemented by Ninject's factory extension, and
 * its method resolves the evaluable through the named binding.
 */
using System;

using Ninject.Modules;
using Ninject.Extensions.Factory;

using Melrotra.Functions;
using Melrotra.Functions.DcmlFunctions;

using Melrotra.Dcml.InstructionPreprocessing.DcmlFunctions.InstructionFunctions.Replacing;

namespace Melrotra.Dcml.InstructionPreprocessing.DcmlFunctions.InstructionFunctions.XPathLoopValues
{
    public class XPathLoopValueFunctionModule : NinjectModule
    {
        private static readonly Type FeatureType = 
            typeof(IInstructionFunctionReplacer);
        
        public override void Load()
        {
            Bind<IDcmlFunctionDescriptor>()
                .To<XPathLoopValueEvaluableDescriptor>()
                .WhenInFeatureRequest(FeatureType)
                .InTransientScope();

            Bind<IXPathLoopValueEvaluableFactory>()
                .ToFactory()
                .InTransientScope();
            
            // Bound as both IEvaluable and IFunction. NamedLikeFactoryMethod names the binding
            // after the factory method, so the factory call resolves here, and transient scope
            // gives a new evaluable per call.
            Bind<IEvaluable, IFunction>()
                .To<XPathLoopValueEvaluable>()
                .InTransientScope()
                .NamedLikeFactoryMethod((IXPathLoopValueEvaluableFactory f) => f.GetXPathLoopValueEvaluable());
        }
    }
}
