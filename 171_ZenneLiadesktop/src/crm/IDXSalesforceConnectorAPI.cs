using System.Windows.Forms;
using RenveRix.common.xml;

namespace ZenneLia.desktop.crm
{

    /// <summary>
    /// 
    /// DX side connector interface. Any connector intended to be plugged to DX deep links HOST, SHOULD implement this interface
    /// 
    /// </summary>
    public interface IDXSalesforceConnectorAPI
	{
		#region Methods...
		bool Login(int projectId, string crmXmlPath, long mainWindowHandle);
		bool ShowDetails(int projectId, string crmXmlPath, long mainWindowHandle);
		bool Link(int projectId, string crmXmlPath, string objectTypeName, out bool result, long mainWindowHandle);
		bool Detach(int projectId, string crmXmlPath, out bool result, long mainWindowHandle);
		bool Synchronize(int projectId, string crmXmlPath, long mainWindowHandle);
		bool Customize(int projectId, string crmXmlPath, long mainWindowHandle);
		/// <summary>
		/// Writes a default xml to sfFilePath.
		/// </summary>
		bool GenerateDefaultXml(string sfFilePath);
		/// <summary>
		/// Works on the xml file only and takes no window handle.
		/// </summary>
		bool UpgradeXml(int projectId, string crmXmlPath);
        #endregion Methods...
	}
}
