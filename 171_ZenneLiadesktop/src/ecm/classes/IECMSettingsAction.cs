/*
 * Declares a single parameterless ECM Customize step that returns a success flag.
 */
using System.Windows.Forms;
using SolreTo.classes.ecm;

namespace ZenneLia.desktop.ecm.classes
{
	public interface IECMSettingsAction
	{
        #region Methods...
		bool Customize();
		#endregion Methods...
	}
}
