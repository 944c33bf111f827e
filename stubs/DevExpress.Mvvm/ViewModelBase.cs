// Stands in for DevExpress.Mvvm's view-model base (BindableBase, ViewModelBase), the generic DelegateCommand<T>
// and the POCO command attribute (DevExpress.Mvvm.DataAnnotations), as 075 (NDUIApp.WPF) uses them: property
// change notification by name (all properties at once when no name is given), the design-mode flag (false outside
// a designer), commands over delegates.
using System;
using System.ComponentModel;
using System.Windows.Input;

namespace DevExpress.Mvvm
{
    public abstract class BindableBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>Tells listeners that every property may have changed (an empty property name).</summary>
        protected void RaisePropertiesChanged()
        {
            RaisePropertyChanged(string.Empty);
        }

        protected void RaisePropertiesChanged(params string[] propertyNames)
        {
            foreach (string name in propertyNames)
                RaisePropertyChanged(name);
        }
    }

    public abstract class ViewModelBase : BindableBase
    {
        private static readonly bool designMode = LicenseManager.UsageMode == LicenseUsageMode.Designtime;

        public bool IsInDesignMode { get { return designMode; } }
    }

    public class DelegateCommand<T> : ICommand
    {
        private readonly Action<T> _execute;
        private readonly Func<T, bool> _canExecute;

        public DelegateCommand(Action<T> execute) : this(execute, null)
        {
        }

        public DelegateCommand(Action<T> execute, Func<T, bool> canExecute)
        {
            if (execute == null) throw new ArgumentNullException("execute");
            _execute = execute;
            _canExecute = canExecute;
        }

        public event EventHandler CanExecuteChanged;

        public bool CanExecute(T parameter)
        {
            return _canExecute == null || _canExecute(parameter);
        }

        public void Execute(T parameter)
        {
            if (CanExecute(parameter)) _execute(parameter);
        }

        bool ICommand.CanExecute(object parameter)
        {
            return CanExecute(Cast(parameter));
        }

        void ICommand.Execute(object parameter)
        {
            Execute(Cast(parameter));
        }

        // A parameter given as text in XAML (CommandParameter="1") is converted to T, as DevExpress does.
        static T Cast(object parameter)
        {
            if (parameter is string s && typeof(T) != typeof(string) && typeof(T) != typeof(object))
                return (T)TypeDescriptor.GetConverter(typeof(T)).ConvertFromInvariantString(s);
            return parameter == null ? default(T) : (T)parameter;
        }

        public void RaiseCanExecuteChanged()
        {
            CanExecuteChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}

namespace DevExpress.Mvvm.DataAnnotations
{
    [AttributeUsage(AttributeTargets.Method)]
    public class CommandAttribute : Attribute
    {
        public CommandAttribute()
        {
        }

        public CommandAttribute(bool isCommand)
        {
            IsCommand = isCommand;
        }

        public bool IsCommand { get; private set; }
    }
}
