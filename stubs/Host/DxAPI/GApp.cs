// Stands in for the host's GApp, its MFC application object, and the functions DxAPI calls on it
// (edition, validation modes, monitoring, external project source). The module state's
// m_pCurrentWinApp holds it once the host has started; it names the Host.HostMainFrame.
using Host;

public struct GApp
{
}

internal static unsafe partial class Module1
{
    private static AFX_MODULE_STATE* moduleState;
    private static int* externalProjectSource;
    private static int* taaFeaturesEnable;
    private static int monitoring;

    /// <summary>AfxGetModuleState: the host module's state; its application pointer is zero until the host starts.</summary>
    internal static AFX_MODULE_STATE* AfxGetModuleState()
    {
        if (moduleState == null) moduleState = (AFX_MODULE_STATE*)NativeHeap.Alloc((uint)sizeof(AFX_MODULE_STATE));
        moduleState->m_pCurrentWinApp = (int)(long)DxClasses.Of(HostMainFrame.Current);
        return moduleState;
    }

    /// <summary>The process-wide flag "the project comes from an external source" (dt_external_project_source).</summary>
    internal static int* t_dt_external_project_source
    {
        get { return externalProjectSource != null ? externalProjectSource : (externalProjectSource = (int*)NativeHeap.Alloc(4)); }
    }

    /// <summary>The cached environment switch DT_SOLBETIA_TAA_FEATURES_ENABLE (1 when set to 1).</summary>
    internal static int* t_qtf_cached_getenv_dt_solbetia_taa_features_enable
    {
        get
        {
            if (taaFeaturesEnable == null)
            {
                taaFeaturesEnable = (int*)NativeHeap.Alloc(4);
                *taaFeaturesEnable = System.Environment.GetEnvironmentVariable("DT_SOLBETIA_TAA_FEATURES_ENABLE") == "1" ? 1 : 0;
            }
            return taaFeaturesEnable;
        }
    }

    private static HostMainFrame App(void* p)
    {
        return NativeHeap.Get<HostMainFrame>(p);
    }

    /// <summary>GApp::GetProductEdition (the application pointer as the 32-bit value the module state holds).</summary>
    internal static ProductEdition dqr(int app)
    {
        HostMainFrame f = App((void*)app);
        return f == null ? ProductEdition.UndefinedEdition : (ProductEdition)f.Edition;
    }

    /// <summary>GApp: interactive validation mode, forced validation: both on in the host's defaults.</summary>
    internal static int GApp_GetInteractiveValidationMode(GApp* app) { return App(app) != null ? 1 : 0; }

    internal static int GApp_GetForceValidation(GApp* app) { return App(app) != null ? 1 : 0; }

    /// <summary>GApp::StartMonitoring / GetMonitoringResult: counts the monitoring runs started.</summary>
    internal static bool GApp_StartMonitoring(GApp* app)
    {
        if (App(app) == null) return false;
        monitoring++;
        return true;
    }

    internal static int GApp_GetMonitoringResult(GApp* app) { return monitoring; }

    /// <summary>GApp::SetExternalProjectSource.</summary>
    internal static void GApp_SetExternalProjectSource(GApp* app, int value)
    {
        *t_dt_external_project_source = value;
    }

    /// <summary>Whether the licence was downgraded to a lower edition: the stand-in's edition never is.</summary>
    internal static bool OpenDlgApi_IsDowngraded(int app)
    {
        return false;
    }
}

internal static unsafe partial class Module1
{
    private static string currency = "";

    /// <summary>The folder the host program runs from.</summary>
    internal static string GApp_GetAppPath() { return HostMainFrame.AppPath; }

    /// <summary>The currency prices are shown in; "" for the price list's own.</summary>
    internal static bool GApp_SetCurrency(string value)
    {
        currency = value ?? "";
        return true;
    }

    /// <summary>The library folders the library filter leaves shown: it filters none, so no list is given.</summary>
    internal static string GApp_GetFilteredFolders(ref bool includeFolderIds)
    {
        includeFolderIds = false;
        return string.Empty;
    }

    /// <summary>Writes the XML form of a report template: its name and the file it was read from.</summary>
    internal static bool GApp_ExportTemplate(string templatePath, string outputPath)
    {
        new System.Xml.Linq.XElement("Template",
            new System.Xml.Linq.XAttribute("Name", System.IO.Path.GetFileNameWithoutExtension(templatePath)),
            new System.Xml.Linq.XAttribute("Source", templatePath)).Save(outputPath);
        return true;
    }
}
