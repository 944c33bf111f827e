/*
 * Base class for the view models: it raises PropertyChanged, taking the property name either as a
 * string or from a lambda such as () => Name, whose member name is read from the expression tree.
 */
using System;
using System.Linq.Expressions;
using System.ComponentModel;

namespace MireVo.ViewModel
{
    public abstract class ViewModelBase: INotifyPropertyChanged
    {
        protected ViewModelBase() { }
        public event PropertyChangedEventHandler PropertyChanged;

        public static string GetPropertyName<T>(Expression<Func<T>> propertyExpression)
        {
            // The cast throws InvalidCastException when the body is not a member access, e.g. ()
            // => x + 1.
            return ((MemberExpression)propertyExpression.Body).Member.Name;
        }


        protected virtual void RaisePropertyChanged<T>(Expression<Func<T>> propertyExpression)
        {
            RaisePropertyChanged(GetPropertyName<T>(propertyExpression));
        }



        protected void RaisePropertyChanged(string propertyName)
        {
            // Copying the handler into a local keeps the null check and the call consistent, even
            // if a subscriber leaves in between.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
