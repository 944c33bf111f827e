// Stands in for Prism 4's Microsoft.Practices.Prism.Commands.DelegateCommand and DelegateCommand<T>:
// ICommand over an execute delegate and an optional can-execute delegate, with RaiseCanExecuteChanged.
using System;
using System.Windows.Input;

namespace Microsoft.Practices.Prism.Commands
{
    /// <summary>
    /// Prism 4's class also implements IActiveAware, with IsActive and IsActiveChanged; this one
    /// does not.
    /// </summary>
    public abstract class DelegateCommandBase : ICommand
    {
        private readonly Action<object> _executeMethod;
        private readonly Func<object, bool> _canExecuteMethod;

        protected DelegateCommandBase(Action<object> executeMethod, Func<object, bool> canExecuteMethod)
        {
            if (executeMethod == null || canExecuteMethod == null)
                throw new ArgumentNullException("executeMethod", "Neither the executeMethod nor the canExecuteMethod delegates can be null.");
            _executeMethod = executeMethod;
            _canExecuteMethod = canExecuteMethod;
        }

        /// <summary>
        /// Handlers are held by strong references and called on the thread that raises the event.
        /// Prism 4 keeps them as weak references and posts the call to the UI dispatcher when there
        /// is one.
        /// </summary>
        public event EventHandler CanExecuteChanged;

        public void RaiseCanExecuteChanged()
        {
            OnCanExecuteChanged();
        }

        protected virtual void OnCanExecuteChanged()
        {
            var handler = CanExecuteChanged;
            if (handler != null) handler(this, EventArgs.Empty);
        }

        void ICommand.Execute(object parameter) { Execute(parameter); }

        bool ICommand.CanExecute(object parameter) { return CanExecute(parameter); }

        protected void Execute(object parameter) { _executeMethod(parameter); }

        protected bool CanExecute(object parameter) { return _canExecuteMethod(parameter); }
    }

    public class DelegateCommand : DelegateCommandBase
    {
        public DelegateCommand(Action executeMethod)
            : this(executeMethod, () => true)
        {
        }

        public DelegateCommand(Action executeMethod, Func<bool> canExecuteMethod)
            : base(o => executeMethod(), o => canExecuteMethod())
        {
            if (executeMethod == null || canExecuteMethod == null)
                throw new ArgumentNullException("executeMethod", "Neither the executeMethod nor the canExecuteMethod delegates can be null.");
        }

        public void Execute() { Execute(null); }

        public bool CanExecute() { return CanExecute(null); }
    }

    public class DelegateCommand<T> : DelegateCommandBase
    {
        public DelegateCommand(Action<T> executeMethod)
            : this(executeMethod, o => true)
        {
        }

        public DelegateCommand(Action<T> executeMethod, Func<T, bool> canExecuteMethod)
            : base(o => executeMethod((T)o), o => canExecuteMethod((T)o))
        {
            if (executeMethod == null || canExecuteMethod == null)
                throw new ArgumentNullException("executeMethod", "Neither the executeMethod nor the canExecuteMethod delegates can be null.");
        }

        public bool CanExecute(T parameter) { return base.CanExecute(parameter); }

        public void Execute(T parameter) { base.Execute(parameter); }
    }
}
