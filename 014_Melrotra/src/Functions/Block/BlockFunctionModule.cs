/*
 * Registers Block with Ninject. The evaluable is bound under GetBlockEvaluable's name, and its
 * factory is generated by ToFactory. The descriptor is added to the variadic descriptors.
 */
using Ninject.Extensions.Factory;
using Ninject.Modules;
using Melrotra.Functions.VariadicFunctions;

namespace Melrotra.Functions.Block
{
    public class BlockFunctionModule : NinjectModule
    {
        public override void Load()
        {
            // BlockEvaluable's ILogger is supplied by Ninject on each transient resolution.
            Bind<IEvaluable, IFunction>()
                .To<BlockEvaluable>()
                .InTransientScope()
                .NamedLikeFactoryMethod((IBlockEvaluableFactory f) => f.GetBlockEvaluable());
            
            Bind<IBlockEvaluableFactory>()
                .ToFactory()
                .InTransientScope();

            Bind<IVariadicFunctionDescriptor>()
                .To<BlockEvaluableDescriptor>()
                .InTransientScope();
        }
    }
}
