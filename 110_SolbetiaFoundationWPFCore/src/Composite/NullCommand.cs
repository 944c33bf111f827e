/*
 * Command that can never run: CanExecute always returns false, Execute does nothing, and
 * CanExecuteChanged is never raised.
 */
using System;
using System.Windows.Input;

namespace Solbetia.Foundation.WPF.Core.Composite
{
    public class NullCommand : ICommand
    {
        public bool CanExecute(object parameter)
        {
            return false;
        }

        public void Execute(object parameter) 
        {
        }

        public event EventHandler CanExecuteChanged;
    }
}
