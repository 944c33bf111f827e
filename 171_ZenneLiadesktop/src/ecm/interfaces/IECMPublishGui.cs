using System.Windows.Forms;
using SolreTo.interfaces.ecm;
using RenveRix.common;
using QuaraVo.interfaces;

namespace ZenneLia.desktop.ecm.interfaces
{
	public interface IECMPublishGui
	{
		#region Methods...
        /// <summary>
        /// Must be set before the dialogs that browse the server are used.
        /// </summary>
        IECMDesktopUtils ECMDesktopUtils { get; set; }

		/// <summary>
		/// Ask user where to publish
		/// </summary>
		DialogResult AskWhereToPublish(Context context, string url, string systemName);

		/// <summary>
		/// Force-mode version that also shows the project name.
		/// </summary>
		DialogResult AskWhereToPublishForceMode(Context context, string projectName, string url, string systemName);

		/// <summary>
		/// Gets selected folder to publish the project to if the user agrees to publish 
		/// </summary>
		bool GetPublishPathFromDialog(IECMConnector connector, string url, ref string selectedPath, ref string errMsg, ref Consts.ReturnCode rc);

		/// <summary>
		/// Ask if to check out document after publish
		/// </summary>
		DialogResult AskIfToCheckOut(string projectName, string systemName);
		#endregion Methods...
	}
}
