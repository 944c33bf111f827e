/*
 * Wraps a delegate pair as an ICommand: Execute calls the action, CanExecute calls the optional
 * predicate, and WPF's CommandManager decides when CanExecute is asked again.
 */
using System;
using System.Windows.Input;

namespace Solbetia.WpfControls.Base.Commands
{
    public class RelayCommand : ICommand
    {
        private readonly Action<object> _execute;
        private readonly Predicate<object> _canExecute;

        public RelayCommand(Action<object> execute) : this(execute, null) { }

        public RelayCommand(Action<object> execute, Predicate<object> canExecute)
        {
            // The action is required; without it every Execute call would dereference null.
            if (execute == null)
                throw new ArgumentNullException("execute");
            _execute = execute;
            _canExecute = canExecute;
        }

        public bool CanExecute(object parameter)
        {
            // A null predicate means the command is always enabled, whatever the parameter.
            return _canExecute == null || _canExecute(parameter);
        }

        public event EventHandler CanExecuteChanged
        {
            // Handlers go straight to CommandManager.RequerySuggested, so WPF re-queries after
            // input and focus changes; nothing here raises the event on demand.
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        public void Execute(object parameter)
        {
            _execute(parameter);
        }
    }
}
