using System.ComponentModel;
using System.Linq.Expressions;
using System.Windows.Input;

namespace Solbetia.Foundation.WPF.Core.Composite {
    /// <summary>
    /// Command that can refresh its CanExecute by itself when monitored properties change;
    /// ViewModelBase.Commands holds instances by key.
    /// </summary>
    public interface IDelegateCommandWrapper : ICommand {
        /// <summary>
        /// Monitors the property and raisies CanExecuteChanged event if specified property has been changed.
        /// </summary>
        /// <param name="source">The source object instance.</param>
        /// <param name="propertyName">Name of the property.</param>
        /// <returns></returns>
        IDelegateCommandWrapper MonitorProperty(object source, string propertyName);

        /// <summary>
        /// Monitors the property and raisies CanExecuteChanged event if specified property has been changed.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="propertyChanged">The source object instance.</param>
        /// <param name="propertyExpression">The property expression.</param>
        /// <returns></returns>
        IDelegateCommandWrapper MonitorProperty<T>(INotifyPropertyChanged propertyChanged, Expression<System.Func<T>> propertyExpression);
        /// <summary>
        /// Raises the can execute changed.
        /// </summary>
        void RaiseCanExecuteChanged();
    }
}
