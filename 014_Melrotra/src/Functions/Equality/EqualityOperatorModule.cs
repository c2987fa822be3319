/*
 * Registers the equality operator with Ninject: the operator itself, its descriptor for the
 * grammar, and a generated factory that produces the operator.
 */
using Ninject.Extensions.Factory;
using Ninject.Modules;

namespace Melrotra.Functions.Equality
{
	public class EqualityOperatorModule : NinjectModule
	{
		public override void Load()
		{
			// The binding name comes from GetEqualityOperator, so the generated factory's method
			// resolves to this transient binding and returns a new instance per call.
			this.Bind<IEvaluable, IFunction>()
			    .To<EqualityOperator>()
			    .InTransientScope()
			    .NamedLikeFactoryMethod((IEqualityEvaluableFactory f) => f.GetEqualityOperator());

			// The grammar receives every IBinaryOperatorDescriptor binding as a list, so this line
			// is what adds "=" to the parsed language.
			this.Bind<Melrotra.Functions.Operators.IBinaryOperatorDescriptor>()
			    .To<EqualityOperatorDescriptor>()
			    .InTransientScope();
			
			this.Bind<IEqualityEvaluableFactory>()
			    .ToFactory()
			    .InTransientScope();
		}
	}
}
