/*
 * Registers the If function with Ninject: the evaluable, its descriptor under both descriptor
 * interfaces, and the generated factory.
 */
using Ninject.Extensions.Factory;
using Ninject.Modules;
using Melrotra.Functions.DcmlFunctions;

namespace Melrotra.Functions.If
{
	public class IfFunctionModule : NinjectModule
	{
		public override void Load()
		{
			this.Bind<IEvaluable, IFunction>()
			    .To<IfEvaluable>()
			    .InTransientScope()
			    .NamedLikeFactoryMethod((IIfFunctionEvaluableFactory f) => f.GetIfEvaluable());

			// Binding both interfaces makes the descriptor appear in each list that asks for
			// either interface, including the grammar's function descriptors.
			this.Bind<IFunctionDescriptor, IDcmlFunctionDescriptor>()
			    .To<IfEvaluableDescriptor>()
			    .InTransientScope();
			
			this.Bind<IIfFunctionEvaluableFactory>()
			    .ToFactory()
			    .InTransientScope();
		}
	}
}
