/*
 * Shows a login dialog with empty starting fields and, on acceptance, copies the entered user,
 * password and token into the ref parameters.
 */
using System;
using Solbetia.WpfControls.ViewModels.HubProjectRepository;
using Solbetia.WpfControls.Views.HubProjectRepository;
using System.Windows.Forms;
using Solbetia.WpfControls.Resources;

namespace Solbetia.WpfControls
{
	public class SfBridge
	{
		public static bool InvokeSfLogIn(ref string user, ref string password, ref string token)
		{
			SfLoginVm sfLoginVm = new SfLoginVm("", "", "");
			SfLoginWindow sfLoginWindow = new SfLoginWindow(sfLoginVm, "Salesforce Login");
			Cursor.Current = Cursors.Default;
			bool? bResult = sfLoginWindow.ShowDialog();
			// Convert.ToBoolean turns a null result into false, so a dialog closed without a
			// result returns false.
			if (Convert.ToBoolean(bResult) != true)
				return false;

			user = sfLoginVm.UserName;
			password = sfLoginVm.Password;
			token = sfLoginVm.Token;
			return true;

		}

	}
}
