/*
 * Returns the member a lambda's body accesses, first unwrapping one UnaryExpression such as a
 * boxing conversion.
 */
namespace Melrotra.Dcml.TemplateChooser
{
	using System.Reflection;
	using System.Linq.Expressions;

	public static class NotifyPropertyChangedExtensionMethods
	{
		public static MemberInfo GetMemberInfo( this LambdaExpression lambdaExpression )
		{
			MemberExpression expression;

			// Any other body shape throws InvalidCastException.
			if( lambdaExpression.Body is UnaryExpression )
			{
				expression = (MemberExpression)( (UnaryExpression)lambdaExpression.Body ).Operand;
			}
			else
			{
				expression = (MemberExpression)lambdaExpression.Body;
			}

			return expression.Member;
		}
	}
}
