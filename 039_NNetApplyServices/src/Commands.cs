using System;
using System.Windows.Forms;
using System.Windows.Input;

namespace NNetApplyServices
{
	/// <summary>
	/// OK of the apply-services dialog (ApplyServices.OKCmd): closes the dialog given as the
	/// parameter with DialogResult.OK.
	/// </summary>
	public class OkCommand : ICommand
	{
		public event EventHandler CanExecuteChanged { add { } remove { } }

		public bool CanExecute(object parameter)
		{
			return true;
		}

		public void Execute(object parameter)
		{
			Form dialog = parameter as Form;
			if (dialog != null)
			{
				dialog.DialogResult = DialogResult.OK;
			}
		}
	}

	/// <summary>
	/// Cancel of the apply-services dialog (ApplyServices.CancelCmd): closes the dialog given as
	/// the parameter with DialogResult.Cancel.
	/// </summary>
	public class CancelCommand : ICommand
	{
		public event EventHandler CanExecuteChanged { add { } remove { } }

		public bool CanExecute(object parameter)
		{
			return true;
		}

		public void Execute(object parameter)
		{
			Form dialog = parameter as Form;
			if (dialog != null)
			{
				dialog.DialogResult = DialogResult.Cancel;
			}
		}
	}
}
