using System;
using System.Linq.Expressions;

namespace Solbetia.Foundation.WPF.Core.Composite
{
    /// <summary>
    /// Reads the property name out of a property expression such as () => Name or vm => vm.Name, for
    /// change notifications, command monitoring and dependency rules.
    /// </summary>
    public static class PropertyNameHelper
    {
        public static string GetPropertyName(LambdaExpression propertyExpression)
        {
            if (propertyExpression == null)
            {
                throw new ArgumentNullException("propertyExpression");
            }
            Expression body = propertyExpression.Body;
            // A value-type property read as object comes wrapped in a conversion.
            var unary = body as UnaryExpression;
            if (unary != null && (unary.NodeType == ExpressionType.Convert || unary.NodeType == ExpressionType.ConvertChecked))
            {
                body = unary.Operand;
            }
            var member = body as MemberExpression;
            if (member == null)
            {
                throw new ArgumentException("The expression is not a property access expression.", "propertyExpression");
            }
            return member.Member.Name;
        }
    }
}
