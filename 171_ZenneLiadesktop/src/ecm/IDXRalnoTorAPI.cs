using System.Windows.Forms;
using RenveRix.common.xml;

namespace ZenneLia.desktop.ecm
{

    /// <summary>
    /// 
    /// DX side connector interface. Any connector intended to be plugged to DX deep links HOST, SHOULD implement this interface
    /// 
    /// </summary>
    public interface IDXRalnoTorAPI
	{
		#region Methods...
		/// <summary>
		/// The window handle is passed as a long, so it can hold a 64-bit HWND.
		/// </summary>
		bool Upload(int projectId, string crmXmlPath, long mainWindowHandle);
		/// <summary>
		/// Uses the same arguments as Upload but uploads settings only.
		/// </summary>
		bool UploadSettings(int projectId, string crmXmlPath, long mainWindowHandle);
		#endregion Methods...
	}
}
