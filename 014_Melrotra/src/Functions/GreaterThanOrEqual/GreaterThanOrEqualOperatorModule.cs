/*
 * Registers the greater-than-or-equal operator with Ninject: the operator, its descriptor for the
 * grammar, and a generated factory that resolves the operator binding by name.
 */
using Ninject.Extensions.Factory;
using Ninject.Modules;

namespace Melrotra.Functions.GreaterThanOrEqual
{
	public class GreaterThanOrEqualOperatorModule : NinjectModule
	{
		public override void Load()
		{
			// The name taken from GetGreaterThanOrEqualOperator links the factory method to this
			// transient binding, so each call returns a new operator.
			this.Bind<IEvaluable, IFunction>()
			    .To<GreaterThanOrEqualOperator>()
			    .InTransientScope()
			    .NamedLikeFactoryMethod((IGreaterThanOrEqualEvaluableFactory f) => f.GetGreaterThanOrEqualOperator());

			// Adds ">=" to the descriptor list the grammar receives.
			this.Bind<Melrotra.Functions.Operators.IBinaryOperatorDescriptor>()
			    .To<GreaterThanOrEqualOperatorDescriptor>()
			    .InTransientScope();
			
			this.Bind<IGreaterThanOrEqualEvaluableFactory>()
			    .ToFactory()
			    .InTransientScope();
		}
	}
}
