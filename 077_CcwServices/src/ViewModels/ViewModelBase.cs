/*
 * Implements INotifyPropertyChanged for view models. Derived setters raise PropertyChanged either
 * by name or with a lambda that points at the property, and the lambda is reduced to the
 * property's name.
 */
using System;
using System.Linq.Expressions;
using System.ComponentModel;

namespace CcwServices.ViewModels
{
    public abstract class ViewModelBase : INotifyPropertyChanged
    {
        protected ViewModelBase()
        {
            //EmptyMethod
        }
        public event PropertyChangedEventHandler PropertyChanged;

        public static string GetPropertyName<T>(Expression<Func<T>> e)
        {
            // Only a body that is a direct member access works. A lambda such as () => a + b makes
            // this cast throw InvalidCastException.
            MemberExpression member = (MemberExpression)e.Body;
            return member.Member.Name;
        }

        protected virtual void RaisePropertyChanged<T>(Expression<Func<T>> propertyExpression)
        {
            RaisePropertyChanged(GetPropertyName(propertyExpression));
        }

        protected void RaisePropertyChanged(string propertyName)
        {
            // Copying the handler to a local keeps a subscriber removed between the null check and
            // the call from causing a null invocation.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
