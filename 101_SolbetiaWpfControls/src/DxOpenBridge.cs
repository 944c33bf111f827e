/*
 * Lets the user pick a project or template in a modal dialog and reports the choice through
 * DxOpenWinResult. InvokeDxOpenWindow first tries to open a default template when no project is
 * being opened, and that path skips the dialog. Otherwise it builds the view model and window,
 * links the view model back to its window, and parents the window to the host process's main
 * window. After ShowDialog it reads Cancelled, SelectedFile and DxSelection from the view model.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Interop;
using Solbetia.WpfControls.Model.DxOpenWindow;
using Solbetia.WpfControls.Resources;
using Solbetia.WpfControls.Utils;
using Solbetia.WpfControls.ViewModels.DxOpenWindow;
using Solbetia.WpfControls.Views.DxOpenWindow;

namespace Solbetia.WpfControls
{
	public class DxOpenWinResult
	{
		public DxOpenSelection Result;
		public string FileSelected;
	}

	public class DxOpenBridge
	{

		public static bool InvokeDxOpenWindow(
			IEnumerable<DxProject> projectList,
			IEnumerable<DxProject> templateList,
			DxOpenFilter dxOpenFilter,
			out DxOpenWinResult result,
			bool bAdvisorMode = false,
			bool bOpenProject = false,
			string designCentralName = null,
			bool dxAsServiceMode = false,
			string defaultProjectsFolder = null,
			string defaultTemplatesFolder = null)
		{
			// Every return of false leaves result null.
			result = null;

			// Open the default empty project template
			string defaultTemplateFilePath = null;
			// Only when bOpenProject is false. If OpenDefaultTemplate returns true and fills the
			// path, no dialog is shown and the result is reported as NewProj.
			if (bOpenProject == false && Utils.Utils.OpenDefaultTemplate(ref defaultTemplateFilePath))
			{
				result = new DxOpenWinResult() {FileSelected = defaultTemplateFilePath, Result = DxOpenSelection.NewProj};
				return true;
			}

			DxOpenProjectVm dxOpenWindowVm = new DxOpenProjectVm(
				projectList,
				templateList,
				dxOpenFilter,
				bOpenProject,
				bAdvisorMode,
				designCentralName,
				dxAsServiceMode,
				defaultProjectsFolder,
				defaultTemplatesFolder);

			DxOpenWindow dxOpenWindow = new DxOpenWindow(dxOpenWindowVm, Resource.IDS_DX_OPEN_CAPTION);

			// The window's constructor already takes the view model, so the back reference can
			// only be set once both objects exist.
			dxOpenWindowVm.view = dxOpenWindow;

			// Makes the dialog owned by the main window of the current process rather than
			// free-standing.
			new WindowInteropHelper(dxOpenWindow).Owner = Process.GetCurrentProcess().MainWindowHandle;

			Cursor.Current = Cursors.Default;

			dxOpenWindow.ShowDialog();
			// Cancelled is read after the modal loop ends; on cancel, result stays null.
			if (dxOpenWindowVm.Cancelled)
				return false;

			result = new DxOpenWinResult()
				{FileSelected = dxOpenWindowVm.SelectedFile, Result = dxOpenWindowVm.DxSelection};

			return true;

		}


	}
}
