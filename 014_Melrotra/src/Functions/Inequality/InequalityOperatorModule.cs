/*
 * Registers an inequality operator with Ninject: the operator, its descriptor for the grammar, and
 * a generated factory that resolves the operator by name.
 */
using Ninject.Extensions.Factory;
using Ninject.Modules;

namespace Melrotra.Functions.Inequality
{
	public class InequalityOperatorModule : NinjectModule
	{
		public override void Load()
		{
			// The name taken from GetInequalityOperator links the factory method to this transient
			// binding, so each call returns a new operator.
			this.Bind<IEvaluable, IFunction>()
			    .To<InequalityOperator>()
			    .InTransientScope()
			    .NamedLikeFactoryMethod((IInequalityEvaluableFactory f) => f.GetInequalityOperator());

			this.Bind<Melrotra.Functions.Operators.IBinaryOperatorDescriptor>()
			    .To<InequalityOperatorDescriptor>()
			    .InTransientScope();
			
			this.Bind<IInequalityEvaluableFactory>()
			    .ToFactory()
			    .InTransientScope();
		}
	}
}
