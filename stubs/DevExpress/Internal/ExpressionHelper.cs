// Stands in for DevExpress.Internal.ExpressionHelper: the name of the property a lambda reads (x => x.Name gives "Name").
using System;
using System.Linq.Expressions;

namespace DevExpress.Internal
{
    public static class ExpressionHelper
    {
        public static string GetPropertyName<T, TProperty>(Expression<Func<T, TProperty>> expression)
        {
            Expression body = expression.Body;
            if (body is UnaryExpression) body = ((UnaryExpression)body).Operand;
            return ((MemberExpression)body).Member.Name;
        }
    }
}
