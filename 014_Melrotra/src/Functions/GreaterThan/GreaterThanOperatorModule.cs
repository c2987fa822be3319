/*
 * Registers the greater-than operator with Ninject: the operator, its descriptor for the grammar,
 * and a generated factory that resolves the operator binding by name.
 */
using Ninject.Extensions.Factory;
using Ninject.Modules;

namespace Melrotra.Functions.GreaterThan
{
	public class GreaterThanOperatorModule : NinjectModule
	{
		public override void Load()
		{
			// The name taken from GetGreaterThanOperator links the factory method to this
			// transient binding.
			this.Bind<IEvaluable, IFunction>()
			    .To<GreaterThanOperator>()
			    .InTransientScope()
			    .NamedLikeFactoryMethod((IGreaterThanEvaluableFactory f) => f.GetGreaterThanOperator());

			// Adds ">" to the descriptor list the grammar receives.
			this.Bind<Melrotra.Functions.Operators.IBinaryOperatorDescriptor>()
			    .To<GreaterThanOperatorDescriptor>()
			    .InTransientScope();
			
			this.Bind<IGreaterThanEvaluableFactory>()
			    .ToFactory()
			    .InTransientScope();
		}
	}
}
