/*
 * Registers the "&" operator with Ninject. The operator is bound under its factory method's name,
 * so the generated factory resolves this binding. The descriptor is what exposes the "&" token and
 * creates operator instances through that factory.
 */
using Ninject.Extensions.Factory;
using Ninject.Modules;
using Melrotra.Functions.Operators;

namespace Melrotra.Functions.Ampersand
{
    public class AmpersandFunctionModule : NinjectModule
    {
        public override void Load()
        {
            // Naming the binding after GetAmpersandOperator makes the factory's call pick this
            // implementation among other IEvaluable and IFunction bindings, and transient scope
            // gives a new instance per call.
            Bind<IEvaluable, IFunction>()
                .To<AmpersandOperator>()
                .InTransientScope()
                .NamedLikeFactoryMethod((IAmpersandEvaluableFactory f) => f.GetAmpersandOperator());

            Bind<IBinaryOperatorDescriptor>()
                .To<AmpersandOperatorDescriptor>()
                .InTransientScope();

            // ToFactory generates the IAmpersandEvaluableFactory implementation at runtime.
            Bind<IAmpersandEvaluableFactory>()
                .ToFactory()
                .InTransientScope();
        }
    }
}
