// Stands in for the native host's side of the 150 mixed assembly (ElterixConnectors): it creates each
// connector object once through the module (Create*Connector), keeps the pointer the module leaves
// in its slot, and calls the module's entries with the project id, the system XML path as a CString
// and its main window's handle. Session runs several of them in one process, as the host stays up between the
// user's commands (a login holds for the commands after it). Link and Detach of Salesforce, which the host calls on the connector API its
// object holds, go through that object's slot. The host program calls these entries:
//   Host <project.xml> call ElterixConnectors.dll HostConnectors SalesforceLogin 1 <Salesforce.xml>
// started in the connectors' folder (the desktop utilities load from the system XML's relative AssemblyPath);
// Salesforce reads its login and record-page addresses from Host.exe.config (SalesforceProductionUrl, SalesforceInstanceUrl).
using System;
using System.Linq;
using System.Reflection;

internal static unsafe class HostConnectors
{
    private static ElterixRalnoTorImpl* Cloud { get { Module1.CreateCloudConnector(); return (ElterixRalnoTorImpl*)(nint)(*(int*)Module1.cloudConnector); } }
    private static ElterixQuoteXpertConnectorImpl* QuoteXpert { get { Module1.CreateQuoteXpertConnector(); return (ElterixQuoteXpertConnectorImpl*)(nint)(*(int*)Module1.quoteXpertConnector); } }
    private static ElterixSalesforceConnectorImpl* Salesforce { get { Module1.CreateSalesforceConnector(); return (ElterixSalesforceConnectorImpl*)(nint)(*(int*)Module1.salesforceConnector); } }
    private static ElterixSharePointConnectorImpl* SharePoint { get { Module1.CreateSharePointConnector(); return (ElterixSharePointConnectorImpl*)(nint)(*(int*)Module1.sharePointConnector); } }

    // The host's main frame window: each entry gets its handle, and the connectors make it the owner of
    // their message boxes (Mono takes no window of handle 0 as an owner).
    private static readonly System.Windows.Forms.Form Frame = new System.Windows.Forms.Form { Text = "DesignXpert" };
    private static int MainWindow { get { return (int)Frame.Handle; } }

    private static ATL.am* Path(string path) { return Module1.NewString(path ?? ""); }

    internal static bool CloudUpload(int projectId, string xml) { return Module1.CloudUpload(Cloud, projectId, Path(xml), MainWindow); }
    internal static bool CloudUploadSettings(int projectId, string xml) { return Module1.CloudUploadSettings(Cloud, projectId, Path(xml), MainWindow); }

    internal static bool QuoteXpertLogin(int projectId, string xml) { return Module1.QuoteXpertLogin(QuoteXpert, projectId, Path(xml), MainWindow); }
    internal static bool QuoteXpertShowDetails(int projectId, string xml) { return Module1.QuoteXpertShowDetails(QuoteXpert, projectId, Path(xml), MainWindow); }
    internal static bool QuoteXpertSynchronize(int projectId, string xml) { return Module1.QuoteXpertSynchronize(QuoteXpert, projectId, Path(xml), MainWindow); }

    internal static bool SalesforceLogin(int projectId, string xml) { return Module1.SalesforceLogin(Salesforce, projectId, Path(xml), MainWindow); }
    internal static bool SalesforceShowDetails(int projectId, string xml) { return Module1.SalesforceShowDetails(Salesforce, projectId, Path(xml), MainWindow); }
    internal static bool SalesforceSynchronize(int projectId, string xml) { return Module1.SalesforceSynchronize(Salesforce, projectId, Path(xml), MainWindow); }
    internal static bool SalesforceCustomize(int projectId, string xml) { return Module1.SalesforceCustomize(Salesforce, projectId, Path(xml), MainWindow); }
    internal static bool SalesforceGenerateDefaultXml(string sfFilePath) { return Module1.SalesforceGenerateDefaultXml(Salesforce, Path(sfFilePath)); }
    internal static bool SalesforceUpgradeXml(int projectId, string xml) { return Module1.SalesforceUpgradeXml(Salesforce, projectId, Path(xml)); }

    internal static bool SalesforceLink(int projectId, string xml, string objectTypeName)
    {
        bool result;
        return Module1.GetSalesforceApi((SalesforceApiRoot*)((nint)Salesforce + 4)).Link(projectId, xml, objectTypeName, out result, MainWindow) && result;
    }

    internal static bool SalesforceDetach(int projectId, string xml)
    {
        bool result;
        return Module1.GetSalesforceApi((SalesforceApiRoot*)((nint)Salesforce + 4)).Detach(projectId, xml, out result, MainWindow) && result;
    }

    internal static bool SharePointLogin(int projectId, string xml) { return Module1.SharePointLogin(SharePoint, projectId, Path(xml), MainWindow); }
    internal static bool SharePointPublish(int projectId, string xml, bool forceMode, bool preventCheckOutAfterPublish) { return Module1.SharePointPublish(SharePoint, projectId, Path(xml), MainWindow, forceMode, preventCheckOutAfterPublish); }
    internal static bool SharePointCheckOut(int projectId, string xml) { return Module1.SharePointCheckOut(SharePoint, projectId, Path(xml), MainWindow); }
    internal static bool SharePointCheckIn(int projectId, string xml) { return Module1.SharePointCheckIn(SharePoint, projectId, Path(xml), MainWindow); }
    internal static bool SharePointDiscardCheckOut(int projectId, string xml) { return Module1.SharePointDiscardCheckOut(SharePoint, projectId, Path(xml), MainWindow); }
    internal static bool SharePointSettings(int projectId, string xml) { return Module1.SharePointSettings(SharePoint, projectId, Path(xml), MainWindow); }
    internal static bool SharePointVersionHistory(int projectId, string xml) { return Module1.SharePointVersionHistory(SharePoint, projectId, Path(xml), MainWindow); }
    internal static bool SharePointUpgradeXml(int projectId, string xml) { return Module1.SharePointUpgradeXml(SharePoint, projectId, Path(xml)); }
    internal static bool SharePointSetEditLocallyMode(int projectId, string xml) { return Module1.SharePointSetEditLocallyMode(SharePoint, projectId, Path(xml)); }

    /// <summary>
    /// Several entries in turn, as one working session of the host: each named entry gets the
    /// project id, the path, false for a flag and the texts after ':' (SalesforceLink:Opportunity).
    /// Stops at the first that fails.
    /// </summary>
    internal static bool Session(int projectId, string xml, string entries)
    {
        foreach (string entry in entries.Split(','))
        {
            string[] parts = entry.Split(':');
            MethodInfo method = typeof(HostConnectors).GetMethod(parts[0], BindingFlags.Static | BindingFlags.NonPublic);
            if (method == null) throw new MissingMethodException("HostConnectors", parts[0]);
            int extra = 1, paths = 0;
            object[] args = method.GetParameters().Select(p => p.ParameterType == typeof(int) ? projectId
                : p.ParameterType == typeof(bool) ? (object)false : paths++ == 0 ? xml : parts[extra++]).ToArray();
            bool result = (bool)method.Invoke(null, args);
            Console.WriteLine(parts[0] + " returned " + result);
            if (!result) return false;
        }
        return true;
    }
}
