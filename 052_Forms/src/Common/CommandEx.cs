using System;
using System.Windows.Input;

namespace Forms.Common
{
	/// <summary>
	/// Command that runs the given action with the command parameter; always enabled.
	/// </summary>
	public class CommandEx : ICommand
	{
		private readonly Action<object> execute;

		public CommandEx(Action<object> execute)
		{
			this.execute = execute;
		}

		public event EventHandler CanExecuteChanged
		{
			add { CommandManager.RequerySuggested += value; }
			remove { CommandManager.RequerySuggested -= value; }
		}

		public bool CanExecute(object parameter)
		{
			return true;
		}

		public void Execute(object parameter)
		{
			execute(parameter);
		}
	}
}
