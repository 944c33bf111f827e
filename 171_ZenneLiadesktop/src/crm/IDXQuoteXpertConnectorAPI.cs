using System.Windows.Forms;
using RenveRix.common.xml;

namespace ZenneLia.desktop.crm
{

    /// <summary>
    /// 
    /// DX side connector interface. Any connector intended to be plugged to DX deep links HOST, SHOULD implement this interface
    /// 
    /// </summary>
    public interface IDXQuoteXpertConnectorAPI
    {
        #region Methods...
        bool Login(int projectId, string crmXmlPath, long mainWindowHandle);
	    bool ShowDetails(int projectId, string crmXmlPath, long mainWindowHandle);
	    /// <summary>
	    /// The return value says whether the call completed; out result says whether a link was
	    /// made.
	    /// </summary>
	    bool Link(int projectId, string crmXmlPath, string objectTypeName, out bool result, long mainWindowHandle);
	    /// <summary>
	    /// As with Link, result reports whether detaching actually took place.
	    /// </summary>
	    bool Detach(int projectId, string crmXmlPath, out bool result, long mainWindowHandle);
		bool Synchronize(int projectId, string crmXmlPath, long mainWindowHandle);

        #endregion Methods...
    }
}
