// Stands in for Prism 4's Microsoft.Practices.Prism.ViewModel.NotificationObject: a base class that raises
// INotifyPropertyChanged.PropertyChanged by name or by property expression.
using System;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Reflection;

namespace Microsoft.Practices.Prism.ViewModel
{
    [Serializable]
    public abstract class NotificationObject : INotifyPropertyChanged
    {
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void RaisePropertyChanged(string propertyName)
        {
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        protected void RaisePropertyChanged(params string[] propertyNames)
        {
            if (propertyNames == null) throw new ArgumentNullException("propertyNames");
            foreach (var name in propertyNames)
            {
                RaisePropertyChanged(name);
            }
        }

        protected void RaisePropertyChanged<T>(Expression<Func<T>> propertyExpression)
        {
            RaisePropertyChanged(PropertySupport.ExtractPropertyName(propertyExpression));
        }
    }

    /// <summary>Prism's helper that reads a property name out of a () => Property expression.</summary>
    public static class PropertySupport
    {
        public static string ExtractPropertyName<T>(Expression<Func<T>> propertyExpression)
        {
            if (propertyExpression == null) throw new ArgumentNullException("propertyExpression");
            var memberExpression = propertyExpression.Body as MemberExpression;
            if (memberExpression == null) throw new ArgumentException("The expression is not a member access expression.", "propertyExpression");
            var property = memberExpression.Member as PropertyInfo;
            if (property == null) throw new ArgumentException("The member access expression does not access a property.", "propertyExpression");
            if (property.GetGetMethod(true).IsStatic) throw new ArgumentException("The referenced property is a static property.", "propertyExpression");
            return memberExpression.Member.Name;
        }
    }
}
