/*
 * Base for view models: raises INotifyPropertyChanged by property name and carries a HasChanged
 * flag that derived classes set.
 */
using System;
using System.ComponentModel;
using System.Linq.Expressions;

namespace UpdaterClientUI.ViewModels
{
    public abstract class ViewModelBase : INotifyPropertyChanged
    {
        public bool HasChanged { get; set; }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string strPropertyName)
        {
            // Copying the delegate first means a concurrent unsubscribe cannot leave null between
            // the check and the invoke.
            PropertyChangedEventHandler handler = PropertyChanged;

            if (handler != null)
            {
                handler.Invoke(this, new PropertyChangedEventArgs(strPropertyName));
            }
        }

        /// <summary>
        /// The property named by a member access such as () =&gt; Name.
        /// </summary>
        protected void RaisePropertyChanged<T>(Expression<Func<T>> propertyExpression)
        {
            // Any body other than a member access throws InvalidCastException.
            RaisePropertyChanged(((MemberExpression)propertyExpression.Body).Member.Name);
        }
    }
}
