/*
 * Declares downloading an ECM project file, with a logger that can be injected.
 */
using System.Windows.Forms;
using QuaraVo.ui;
using SolreTo.classes.ecm;
using SolreTo.interfaces.ecm;
using RenveRix.common;
using RenveRix.common.xml;
using JalreTix.interfaces;

namespace ZenneLia.desktop.ecm.classes
{
	public interface IECMDownloadProjectFileAction
	{
		#region Properties...
		
		ILogger DependencyLogger{ get; set; }

		#endregion Properties...
		
		#region Methods...

		/// <summary>
		/// Silent and edit modes are set by the caller. The download path, file id, message and
		/// return code come back by reference. openProjectAfterDownload defaults to true.
		/// </summary>
		bool DownloadProjectFile(IECMLoginHandler loginHandler, string fileUrl, bool silentMode, bool editMode, ref string downloadFilePath, ref long fileId, ref string errMsg, ref Consts.ReturnCode rc, bool openProjectAfterDownload = true);
		#endregion Methods...
	}
}
