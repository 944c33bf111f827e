/*
 * Base for view models that implements INotifyPropertyChanged and lets setters name a property
 * with a lambda such as () => Logo instead of a string literal.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq.Expressions;

namespace Launcher.ViewModels
{
    public abstract class ViewModelBase : INotifyPropertyChanged
    {
        protected ViewModelBase()
        {
        }

        public static string GetPropertyName<T>(Expression<Func<T>> e)
        {
            // Only a direct member-access lambda works here. Without the debug assert, any other
            // shape fails with InvalidCastException at the cast.
            Debug.Assert(e.Body is MemberExpression);
            return ((MemberExpression) e.Body).Member.Name;
        }

        protected virtual void RaisePropertyChanged<T>(Expression<Func<T>> propertyExpression)
        {
            RaisePropertyChanged(GetPropertyName(propertyExpression));
        }

        protected void RaisePropertyChanged(string propertyName)
        {
            // Copying the delegate to a local keeps the null check and the call on the same
            // delegate instance.
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
    }
}
