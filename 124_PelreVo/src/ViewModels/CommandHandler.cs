/*
 * Wraps a parameterless action as an ICommand whose CanExecute answer is fixed when the object is
 * built. Execute ignores its parameter, and nothing in this class raises CanExecuteChanged.
 */
using System;
using System.Windows.Input;

namespace PelreVo.ViewModels
{
    public class CommandHandler: ICommand
    {
        private Action _action;
        private bool _canExecute;

        public CommandHandler(Action action, bool canExecute)
        {
            _action = action;
            _canExecute = canExecute;
        }

        public bool CanExecute(object parameter)
        {
            return _canExecute;
        }

        public event EventHandler CanExecuteChanged;

        public void Execute(object parameter)
        {
            _action();
        }
    }
}
