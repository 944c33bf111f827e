/*
 * Abstracts the version history view: InitGui receives the context, version list, versions helper,
 * system and library names, file path and draft folder, and Show takes no arguments.
 */
using System.Windows.Forms;
using SolreTo.interfaces.ecm;
using RenveRix.common;
using RenveRix.common.interfaces;
using System.Collections.Generic;

namespace ZenneLia.desktop.ecm.interfaces
{
	public interface IECMVersionHistoryGui
	{
		#region Methods...
        void InitGui(Context context, List<Consts.ECMVersionInfo> versions, IECMVersionsHelper versionsHelper, string systemName, string uploadLibraryName, string filePath, string draftFolder);
		void Show();
		#endregion Methods...
	}
}
