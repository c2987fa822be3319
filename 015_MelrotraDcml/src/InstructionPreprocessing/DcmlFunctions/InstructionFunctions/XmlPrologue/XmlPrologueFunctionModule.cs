/*
 * Registers the XmlPrologue function: its descriptor, a generated factory, and the evaluable the
 * factory creates, all transient.
 */
using Ninject.Extensions.AppccelerateEventBroker;
using Ninject.Extensions.Factory;
using Ninject.Modules;
using Melrotra.Dcml.InstructionPreprocessing.DcmlFunctions.InstructionFunctions.Replacing;
using Melrotra.Functions;
using Melrotra.Functions.DcmlFunctions;

namespace Melrotra.Dcml.InstructionPreprocessing.DcmlFunctions.InstructionFunctions.XmlPrologue
{
    public class XmlPrologueFunctionModule : NinjectModule
    {
        public override void Load()
        {
            // Unlike the XPath count descriptor, this binding carries no WhenInFeatureRequest
            // condition.
            this.Bind<IDcmlFunctionDescriptor>().To<XmlPrologueEvaluableDescriptor>()
                .InTransientScope();

            this.Bind<IXmlPrologueEvaluableFactory>().ToFactory()
                .InTransientScope();

            // Binds XmlPrologueEvaluable as both IEvaluable and IFunction, named after the factory
            // method so GetXmlPrologueEvaluable returns it.
            this.Bind<IEvaluable, IFunction>().To<XmlPrologueEvaluable>()
                .InTransientScope()
                .NamedLikeFactoryMethod((IXmlPrologueEvaluableFactory f) => f.GetXmlPrologueEvaluable());
        }
    }
}
