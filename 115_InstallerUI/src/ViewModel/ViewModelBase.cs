using System;
using System.ComponentModel;
using System.Linq.Expressions;

namespace InstallerUI.ViewModel
{
    /// <summary>
    /// Base of the wizard's view models: property change notification by name or by a member
    /// access such as () =&gt; Name.
    /// </summary>
    public abstract class ViewModelBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        protected void RaisePropertyChanged<T>(Expression<Func<T>> propertyExpression)
        {
            RaisePropertyChanged(((MemberExpression)propertyExpression.Body).Member.Name);
        }
    }
}
