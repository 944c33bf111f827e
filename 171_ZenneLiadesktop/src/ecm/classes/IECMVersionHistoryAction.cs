/*
 * Declares a single parameterless Show step for version history that returns a success flag.
 */
using System.Windows.Forms;
using SolreTo.classes.ecm;
using RenveRix.common;

namespace ZenneLia.desktop.ecm.classes
{
	public interface IECMVersionHistoryAction
	{
       #region Methods...
		bool Show();
		#endregion Methods...
	}
}
