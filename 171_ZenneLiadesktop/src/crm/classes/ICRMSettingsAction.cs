/*
 * Declares a single parameterless Customize step that returns a success flag.
 */
using System.Windows.Forms;

namespace ZenneLia.desktop.crm.classes
{
	public interface ICRMSettingsAction
	{
		bool Customize();
	}
}
