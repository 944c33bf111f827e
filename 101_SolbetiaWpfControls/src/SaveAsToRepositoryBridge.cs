/*
 * Asks for a project name and description in a modal dialog and returns them through ref
 * parameters when the dialog is accepted.
 */
using Solbetia.WpfControls.Resources;
using Solbetia.WpfControls.ViewModels.HubProjectRepository;
using Solbetia.WpfControls.Views.HubProjectRepository;
using System.Windows.Forms;

namespace Solbetia.WpfControls
{
	public class SaveAsToRepositoryBridge
	{
		public static bool InvokeSaveAsWindow(ref string projectName,ref string projectDescription)
		{
			HubSaveProjectVm hubSaveProjectVm = new HubSaveProjectVm();

			SaveAsToRepositoryWindow hubSaveProjectWindow = new SaveAsToRepositoryWindow(
				hubSaveProjectVm,
				string.Format(Resource.IDS_SAVE_PROJECTS_DIALOG_TITLE));

			Cursor.Current = Cursors.Default;
			bool? bResult = hubSaveProjectWindow.ShowDialog();
			// ShowDialog returns a nullable bool, and both null and false count as cancel, leaving
			// the ref arguments unchanged.
			if (bResult != true)
			{
				return false;
			}

			projectName = hubSaveProjectVm.ProjectName;
			projectDescription = hubSaveProjectVm.ProjectDescription;
			return true;

		}

	}
}
