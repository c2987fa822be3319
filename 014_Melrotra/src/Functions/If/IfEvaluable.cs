/*
 * Evaluates a three-argument conditional: it evaluates the first argument, then evaluates and
 * returns only the second argument if that result is true, otherwise the third.
 */
using System.Linq;

namespace Melrotra.Functions.If
{
	public class IfEvaluable : Function, IEvaluable
	{
		private const int IndexOfConditionArgument = 0;
		private const int IndexOfConsequentArgument = 1;
		private const int IndexOfAlternativeArgument = 2;

		public string Evaluate()
		{
			// Only the chosen branch is evaluated; the other argument's Evaluate is never called.
			return EvaluateCondition().IsTrue()
				       ? EvaluateConsequent()
				       : EvaluateAlternative();
		}

		private string EvaluateCondition()
		{
			// Arguments come in call order, so the condition is the first one; a call with fewer
			// than three arguments fails here.
			IEvaluable condition = this.Arguments.ElementAt(IndexOfConditionArgument);

			return condition.Evaluate();
		}

		private string EvaluateConsequent()
		{
			IEvaluable consequent = this.Arguments.ElementAt(IndexOfConsequentArgument);

			return consequent.Evaluate();
		}

		private string EvaluateAlternative()
		{
			IEvaluable alternative = this.Arguments.ElementAt(IndexOfAlternativeArgument);

			return alternative.Evaluate();
		}
	}
}
