/*
 * An ICommand that forwards Execute to a supplied delegate and CanExecute to an optional
 * predicate, so a view model can expose a command without writing a subclass.
 */
using System;
using System.Windows.Input;
using System.Linq.Expressions;

namespace Solbetia.Configuration.Commands
{
   public class RelayCommand : ICommand
   {
      readonly Action<object> _execute;
      readonly Predicate<object> _canExecute;

      public RelayCommand(Action<object> execute)
         : this(execute, null)
      {

      }

      public RelayCommand(Action<object> execute, Predicate<object> canExecute)
      {
         if (execute == null)
            throw new ArgumentNullException("execute");

         _execute = execute;
         _canExecute = canExecute;
      }

      public bool CanExecute(object parameter)
      {
         // With no predicate the command is always enabled.
         return _canExecute == null ? true : _canExecute(parameter);
      }

      public event EventHandler CanExecuteChanged
      {
         // Handlers go to WPF's global CommandManager requery, so enabled state is re-checked on
         // its schedule rather than raised by this class.
         add { CommandManager.RequerySuggested += value; }
         remove { CommandManager.RequerySuggested -= value; }
      }

      public void Execute(object parameter)
      {
         _execute(parameter);
      }
   }
}
