using System.Windows.Forms;
using RenveRix.common;
using RenveRix.common.xml;

namespace ZenneLia.desktop.ecm
{
	    /// <summary>
	    /// NoInternetConnection means the status could not be determined, not that the file is
	    /// free.
	    /// </summary>
	    public enum DxProjectCheckOutStatus
    {
        None,
        CheckOutByCurrentUser,
        CheckOutByOtherUser,
        NoInternetConnection
    }

    /// <summary>
    /// None means no document-management system is configured.
    /// </summary>
    public enum ECMSystemType
    {
        None,
        SharePoint,
        DravoVex
    }

    /// <summary>
    /// Shows the completion message with parent as the owner window.
    /// </summary>
    public delegate void ShowFinishMessageDelegate(Form parent);


    /// <summary>
    /// 
    /// DX side connector interface. Any connector intended to be plugged to DX deep links HOST, SHOULD implement this interface
    /// 
    /// </summary>
    public interface IDXSharePointConnectorAPI
	{
		#region Methods...

		/// <summary>
		/// Each call takes the project id, the ecm xml path and a window handle held in a long, so
		/// a 64-bit HWND fits.
		/// </summary>
		bool Login(int projectId, string ecmXmlPath, long mainWindowHandle);
		/// <summary>
		/// Both flags default to false, so a plain call asks where to publish and may offer a
		/// check-out afterwards.
		/// </summary>
		bool Publish(int projectId, string ecmXmlPath, long mainWindowHandle, bool forceMode = false, bool preventCheckOutAfterPublish = false);
		bool CheckOut(int projectId, string ecmXmlPath, long mainWindowHandle);
		bool DiscardCheckOut(int projectId, string ecmXmlPath, long mainWindowHandle);
		bool CheckIn(int projectId, string ecmXmlPath, long mainWindowHandle);
		bool Settings(int projectId, string ecmXmlPath, long mainWindowHandle);
		bool VersionHistory(int projectId, string ecmXmlPath, long mainWindowHandle);

        /// <summary>
        /// Unlike the other calls, this one shows no UI and takes no window handle.
        /// </summary>
        bool UpgradeXml(int projectId, string ecmXmlPath);

        /// <summary>
        /// loggedOnUser is set even on failure, because it is an out parameter.
        /// </summary>
        bool GetECMLoggedOnUser(int projectId, string ecmXmlPath, out string loggedOnUser);

		/// <summary>
		/// Returns SharePoint url from DX  @status attribute
		/// </summary>
		string GetSharePointFileUrlFromStatusAttribute();

		/// <summary>
		/// Determines if project is in publish mode
		/// </summary>
		bool IsPublish();

		/// <summary>
		/// Saves the project to the recent-projects list.
		/// </summary>
		void PersistProject();

		/// <summary>
		/// Project status attribute
		/// </summary>
		DxSharePointApplication.DxProjectStatus ProjectSharePointStatus { get; }

		/// <summary>
		/// fileUrl is an in/out parameter and holds the chosen URL when the result is OK.
		/// </summary>
		DialogResult BrowseProjectFile(Form parent, string ecmXmlPath, ref string fileUrl);

        /// <summary>
        /// The result includes NoInternetConnection, which callers must not treat as not checked
        /// out.
        /// </summary>
        GetProjectCheckOutStatusResult GetDXProjectCheckOutStatus(string fileUrl);

		bool IsEditLocallyMode();
		/// <summary>
		/// Switches the project to local editing.
		/// </summary>
		bool SetEditLocallyMode(int projectId, string ecmXmlPath);

        /// <summary>
        /// Read per call, so it can change between calls.
        /// </summary>
        bool IsSharePointSiteAvailable { get; }

        #endregion Methods...
    }
}
