/*
 * Shows the support configuration dialog for the given DxInfo, owned by the current process's main
 * window. Returns false only when the view model reports cancellation.
 */
using System.Diagnostics;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Interop;
using Solbetia.WpfControls.Utils;
using Solbetia.WpfControls.ViewModels.SupportConfiguration;
using Solbetia.WpfControls.Views.SupportConfiguration;

namespace Solbetia.WpfControls
{
	public class SupportBridge
	{
		public static bool InvokeSupportConfiguration(DxInfo dxInfo)
		{
			SupportVm supportVm = new SupportVm(dxInfo);
			SupportWindow supportWindow = new SupportWindow(supportVm, "");
			// Parents the WPF dialog to the host process's main window handle.
			new WindowInteropHelper(supportWindow).Owner = Process.GetCurrentProcess().MainWindowHandle;

			Cursor.Current = Cursors.Default;

			supportWindow.ShowDialog();
			if (supportVm.Cancelled)
				return false;

			return true;
		}

	}
}
