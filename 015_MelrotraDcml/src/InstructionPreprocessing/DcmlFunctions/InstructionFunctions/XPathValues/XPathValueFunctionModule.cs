/*
 * Ninject bindings for the value function. The descriptor is bound only under WhenInFeatureRequest
 * with the replacer interface as the feature type, and the factory interface is implemented by
 * Ninject's factory extension.
 */
using System;

using Ninject.Modules;
using Ninject.Extensions.Factory;

using Melrotra.Functions;
using Melrotra.Functions.DcmlFunctions;

using Melrotra.Dcml.InstructionPreprocessing.DcmlFunctions.InstructionFunctions.Replacing;

namespace Melrotra.Dcml.InstructionPreprocessing.DcmlFunctions.InstructionFunctions.XPathValues
{
    public class XPathValueFunctionModule : NinjectModule
    {
        private static readonly Type FeatureType = 
            typeof(IInstructionFunctionReplacer);
        
        public override void Load()
        {
            Bind<IDcmlFunctionDescriptor>()
                .To<XPathValueEvaluableDescriptor>()
                .WhenInFeatureRequest(FeatureType)
                .InTransientScope();

            Bind<IXPathValueEvaluableFactory>()
                .ToFactory()
                .InTransientScope();
            
            // Serves both IEvaluable and IFunction requests. NamedLikeFactoryMethod ties this
            // binding to GetXPathValueEvaluable, and transient scope gives a new evaluable per
            // call.
            Bind<IEvaluable, IFunction>()
                .To<XPathValueEvaluable>()
                .InTransientScope()
                .NamedLikeFactoryMethod((IXPathValueEvaluableFactory f) => f.GetXPathValueEvaluable());
        }
    }
}
