/*
 * Exposes the running host application to managed callers by forwarding to native frame-window,
 * application-object and module-state calls. Most members fetch the main frame from AfxGetMainWnd,
 * or the application object from the module state, on each call. When that object is absent they
 * return a neutral value such as null, false, zero or an empty string, so no native pointer is
 * kept between calls. Other members read registry values, per-user data files and a text log, or
 * forward to report, price, service-database and updater helpers. Instances hold no fields, so any
 * instance behaves like any other.
 */
using global::System;
using global::System.Collections.Generic;
using global::System.ComponentModel;
using global::System.Data;
using global::System.IO;
using global::System.Runtime.InteropServices;
using global::ATL;
using global::Microsoft.Win32;
using global::Solbetia.CCWDataManager;
using global::Solbetia.DX.DAL.Utils;
using global::Solbetia.Utils.OnlineDataHelper;
using global::ElterixAPI;
using global::ZenraFen;
using global::NreAPI;
using static global::Module1;

namespace DxAPI;

public partial class Application : IDisposable
{
	/// <summary>
	/// Each access builds a new instance; since the class keeps no fields, separate instances
	/// behave identically.
	/// </summary>
	public static Application ActiveApplication => new Application();

	public static void ResetFloatingPointRegister()
	{
		// Writes the given bits into the CRT floating-point control word, limited to the bits
		// selected by the mask argument.
		_controlfp(589855u, 1048575u);
	}

	public unsafe Drawing? ActiveDrawing
	{
		get
		{
			// Without a main window there can be no active drawing, so null is returned before any
			// native drawing lookup.
			CMainFrame* mainFrame = (CMainFrame*)(void*)AfxGetMainWnd();
			if (mainFrame == null)
			{
				return null;
			}
			GDrawing* drawing = CMainFrame_GetActiveDrawing(mainFrame);
			if (drawing == null)
			{
				return null;
			}
			// A new managed Drawing wraps the native pointer on every read, so two reads give two
			// distinct wrapper objects.
			return new Drawing((NXIBase*)(void*)drawing);
		}
	}

	public string GetRegistrationUserName
	{
		get
		{
			string text = "";
			string name = "SOFTWARE\\SolbeTia\\Solbetia DesignXpert\\Registration";
			// The key is opened read-only, so a user without write access to HKLM can still
			// read the name.
			RegistryKey registryKey = Registry.LocalMachine.OpenSubKey(name, writable: false);
			if (registryKey == null)
			{
				return text;
			}
			// A missing "User Name" value yields an empty string rather than null, matching the
			// missing-key case above.
			string result = ((registryKey.GetValue("User Name") == null) ? string.Empty : ((string)registryKey.GetValue("User Name")));
			registryKey.Close();
			return result;
		}
	}

	public static bool GetPromotionXpertStatus
	{
		[return: MarshalAs(UnmanagedType.U1)]
		get
		{
			string empty = string.Empty;
			string name = "SOFTWARE\\Solbetia\\Solbetia DesignXpert\\Promotion Xpert";
			// When this per-user key does not exist, the status is the inverse of the default
			// disable-alternates setting.
			RegistryKey registryKey = Registry.CurrentUser.OpenSubKey(name, writable: true);
			if (registryKey == null)
			{
				return !ApplicationUtils.GetDisableAlternatesByDefault();
			}
			string text = ((registryKey.GetValue("Enable PromotionXpert") == null) ? string.Empty : ((string)registryKey.GetValue("Enable PromotionXpert")));
			registryKey.Close();
			// Only the exact string "1" enables the feature; "0", "true", a missing value or any
			// other text counts as disabled.
			return text.Equals("1");
		}
	}

	public bool DesignProtected
	{
		[return: MarshalAs(UnmanagedType.U1)]
		get
		{
			bool result = IsDesignProtected() != 0;
			// Keeps this wrapper reachable until the native call has returned; the other getters
			// repeat this pattern.
			GC.KeepAlive(this);
			return result;
		}
	}

	public unsafe void InvalidateNavigator()
	{
		CMainFrame* mainFrame = (CMainFrame*)(void*)AfxGetMainWnd();
		if (mainFrame != null)
		{
			CView* activeView = CMainFrame_GetActiveView(mainFrame);
			// Only a view that passes the MFC runtime-class test for GView is refreshed; other
			// view types are left alone.
			if (activeView != null && CObject_IsKindOf((CObject*)(void*)activeView, GView_GetThisClass()) != 0)
			{
				drj((GView*)(void*)activeView, 0, 1, 1);
			}
		}
	}

	public unsafe void InvalidateDrawingBrowser()
	{
		dre(2, 0, 0);
	}

	public unsafe Project? ActiveProject
	{
		get
		{
			NXIProject* nativeProject = GetActiveProject();
			if (nativeProject != null)
			{
				return new Project(nativeProject);
			}
			return null;
		}
	}

	public string InfologTxt
	{
		get
		{
			string line = null;
			string contents = null;
			string path = null;
			StreamReader streamReader = null;
			line = null;
			contents = string.Empty;
			try
			{
				// Reads infolog.txt from the application folder line by line. ReadLine strips each
				// line ending and every line, including the last, is given a single "\n", so CRLF
				// files come back with LF endings.
				path = AppPath + "\\infolog.txt";
				streamReader = new StreamReader(path);
				while (true)
				{
					line = streamReader.ReadLine();
					if (!(line != null))
					{
						break;
					}
					contents += line + "\n";
				}
				streamReader.Close();
			}
			catch (Exception)
			{
				// Any failure, such as a missing file, yields an empty string and discards any
				// text already read.
				return string.Empty;
			}
			return contents;
		}
	}

	public unsafe DXEdition ProductEdition
	{
		get
		{
			// Reads the int at offset 4 of the MFC module state, maps it through dqr to the native
			// edition, and then casts that value to the managed enum.
			ProductEdition result = dqr(*(int*)((nint)AfxGetModuleState() + 4));
			GC.KeepAlive(this);
			return (DXEdition)result;
		}
	}

	public unsafe bool ShowEol
	{
		[return: MarshalAs(UnmanagedType.U1)]
		get
		{
			bool result = LibraryOptions_GetShowEol(GetLibraryOptions()) != 0;
			GC.KeepAlive(this);
			return result;
		}
	}

	public unsafe bool InteractieValidationMode
	{
		[return: MarshalAs(UnmanagedType.U1)]
		get
		{
			bool interactive = true;
			// The pointer at offset 4 of the module state is used as the application object; if it
			// is null, the property defaults to true.
			GApp* app = *(GApp**)((nint)AfxGetModuleState() + 4);
			if (0 != (nint)app)
			{
				interactive = GApp_GetInteractiveValidationMode(app) != 0;
			}
			return interactive;
		}
	}

	public unsafe bool ForceValidation
	{
		[return: MarshalAs(UnmanagedType.U1)]
		get
		{
			bool forceValidation = true;
			// Same lookup as the validation-mode getter; the flag also defaults to true when there
			// is no application object.
			GApp* app = *(GApp**)((nint)AfxGetModuleState() + 4);
			if (0 != (nint)app)
			{
				forceValidation = GApp_GetForceValidation(app) != 0;
			}
			return forceValidation;
		}
	}

	public unsafe IntPtr MainWindowHandle
	{
		get
		{
			CWnd* mainWnd = AfxGetMainWnd();
			if (mainWnd == null)
			{
				return IntPtr.Zero;
			}
			// Returns the int stored at offset 32 of the window object as the handle;
			// UpdateMainWindow passes the same field to the Win32 paint calls.
			IntPtr result = (IntPtr)(*(int*)((nint)mainWnd + 32));
			GC.KeepAlive(this);
			return result;
		}
	}

	public static unsafe bool EnableTAAFeatures
	{
		[return: MarshalAs(UnmanagedType.U1)]
		get
		{
			// Reads a cached native flag; any nonzero value counts as enabled.
			int num = ((0 != *t_qtf_cached_getenv_dt_solbetia_taa_features_enable) ? 1 : 0);
			return (byte)num != 0;
		}
	}

	[return: MarshalAs(UnmanagedType.U1)]
	public unsafe bool StartMonitoring()
	{
		// Returns false without starting anything when there is no application object.
		GApp* app = *(GApp**)((nint)AfxGetModuleState() + 4);
		if (app == null)
		{
			return false;
		}
		bool result = GApp_StartMonitoring(app);
		GC.KeepAlive(this);
		return result;
	}

	public unsafe int MonitoringResult
	{
		get
		{
			GApp* app = *(GApp**)((nint)AfxGetModuleState() + 4);
			if (app == null)
			{
				// An absent application object also reports zero, so callers cannot tell it apart
				// from a real zero result.
				return 0;
			}
			int result = GApp_GetMonitoringResult(app);
			GC.KeepAlive(this);
			return result;
		}
	}

	public static bool IsDxServiceMode
	{
		[return: MarshalAs(UnmanagedType.U1)]
		get
		{
			return IsRunningAsService() != 0;
		}
	}

	public void InitProtocolsDataTable(ref DataTable tbl)
	{
		// Replaces whatever table the caller passed. The new table holds a unique, read-only
		// Protocol string column and two Boolean columns, View and Edit, and no rows.
		tbl = new DataTable();
		DataColumn dataColumn = new DataColumn();
		dataColumn.DataType = Type.GetType("System.String");
		dataColumn.ColumnName = "Protocol";
		dataColumn.AutoIncrement = false;
		dataColumn.Caption = "Protocol";
		dataColumn.ReadOnly = true;
		dataColumn.Unique = true;
		tbl.Columns.Add(dataColumn);
		DataColumn column = new DataColumn
		{
			DataType = Type.GetType("System.Boolean"),
			ColumnName = "View",
			Caption = "View"
		};
		tbl.Columns.Add(column);
		DataColumn column2 = new DataColumn
		{
			DataType = Type.GetType("System.Boolean"),
			ColumnName = "Edit",
			Caption = "Edit"
		};
		tbl.Columns.Add(column2);
	}

	public unsafe void ProtocolFilterClosed()
	{
		GUFilterBar* filterBar = GetFilterBar();
		if (filterBar != null)
		{
			// The protocol filter is the pointer at offset 12 inside the filter bar; if the bar or
			// that pointer is null, nothing happens.
			GUProtocolFilter* protocolFilter = *(GUProtocolFilter**)((nint)filterBar + 12);
			if (protocolFilter != null)
			{
				GUProtocolFilter_Closed(protocolFilter);
			}
		}
	}

	public unsafe void ProtocolFilterRefreshView([MarshalAs(UnmanagedType.U1)] bool bVisible)
	{
		GUFilterBar* filterBar = GetFilterBar();
		if (filterBar != null)
		{
			// Same lookup as ProtocolFilterClosed; the visibility flag reaches native code as 1 or
			// 0.
			GUProtocolFilter* protocolFilter = *(GUProtocolFilter**)((nint)filterBar + 12);
			if (protocolFilter != null)
			{
				GUProtocolFilter_RefreshView(protocolFilter, bVisible ? 1 : 0);
			}
		}
	}

	public unsafe void OnAssignmentDialogClosed()
	{
		// Stores 0 as the dialog window, which marks it closed.
		SetAssignmentDialogWnd(0);
	}

	public unsafe void OnAccountTeamManagementDialogClosed()
	{
		SetAccountTeamManagementDialogWnd(0);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	public bool SaveProject(int projectID)
	{
		// An unknown project ID returns false without attempting a save.
		Project project = Project.GetProject(projectID);
		if (project == null)
		{
			return false;
		}
		return SaveProject(project);
	}

	public unsafe void UpdateMainWindow()
	{
		CWnd* mainWnd = AfxGetMainWnd();
		if (mainWnd != null)
		{
			// Invalidates the whole client area without erasing the background, then UpdateWindow
			// forces an immediate repaint.
			InvalidateRect(*(int*)((nint)mainWnd + 32), 0, 0);
			UpdateWindow(*(int*)((nint)mainWnd + 32));
		}
	}

	public void ClearGCache()
	{
		GCache_Clear();
	}

	public int SaveProjectExtBi(int projectID, ref ValueType bCanceled)
	{
		bool flag = true;
		Project project = Project.GetProject(projectID);
		if (project == null)
		{
			return 0;
		}
		// The Project overload's true becomes 1 and false becomes 0; an unknown project ID also
		// gives 0, which looks the same as a failed save.
		return (SaveProjectExtBi(project, ref bCanceled) == flag) ? 1 : 0;
	}

	public int SaveProjectExtBi(int projectID)
	{
		bool flag = true;
		Project project = Project.GetProject(projectID);
		if (project == null)
		{
			return 0;
		}
		return (SaveProjectExtBi(project) == flag) ? 1 : 0;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	public static bool RunReport(string xml, string FolderName, ref string OutputFile, int bSilent, ref string ErrMsg)
	{
		// Both RunReport overloads pass NO_RANGE; only RunReportSupporRange forwards a
		// caller-chosen range.
		return RunReportInternal(xml, FolderName, ref OutputFile, bSilent, ref ErrMsg, REPORT_RANGE_CLR.NO_RANGE);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	public static bool RunReport(string xml, string FolderName, ref string OutputFile, int bSilent)
	{
		string ErrMsg = null;
		// This overload gives callers no error text; a local string receives it instead.
		ErrMsg = string.Empty;
		return RunReportInternal(xml, FolderName, ref OutputFile, bSilent, ref ErrMsg, REPORT_RANGE_CLR.NO_RANGE);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	public static bool RunReportSupporRange(string xml, string FolderName, ref string OutputFile, int bSilent, ref string ErrMsg, REPORT_RANGE_CLR reportRange)
	{
		return RunReportInternal(xml, FolderName, ref OutputFile, bSilent, ref ErrMsg, reportRange);
	}

	public static unsafe void ResetPriceList()
	{
		NreRuleEngine* ruleEngine = (NreRuleEngine*)(void*)GetRuleEngine();
		if (ruleEngine != null)
		{
			NreRuleEngine_ResetPriceList(ruleEngine);
		}
	}

	[return: MarshalAs(UnmanagedType.U1)]
	public static unsafe bool HasAdvisorOpen()
	{
		CMainFrame* mainFrame = (CMainFrame*)(void*)AfxGetMainWnd();
		if (mainFrame == null)
		{
			return false;
		}
		// With no main frame, no advisor can be open, so false is returned without a native call.
		return CMainFrame_HasAdvisorOpen(mainFrame, 0, -1) != 0;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	public static bool PrepareForBOM()
	{
		return PrepareProjectForBOM() != 0;
	}

	public static Project? OpenProjectEx(string projectFilePath)
	{
		return OpenProjectEx(projectFilePath, readOnly: false);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	public static bool ResetCurrency()
	{
		return SetCurrency("");
	}

	public static unsafe void RunNAuxiliaryApp(string NAuxiliaryAppXML)
	{
		NativeHandle* handle = null;
		NativeHandle* wParam = null;
		CMainFrame* mainFrame = (CMainFrame*)(void*)AfxGetMainWnd();
		if (mainFrame != null)
		{
			// Allocates the 4-byte native handle with native new and constructs it around the XML
			// string. If construction throws, the finally block frees the memory before the
			// exception propagates.
			handle = (NativeHandle*)@new(4u);
			bool constructed = false;
			try
			{
				if (handle != null)
				{
					wParam = ConstructNativeHandle(handle, NAuxiliaryAppXML);
				}
				constructed = true;
			}
			finally
			{
				if (!constructed)
				{
					delete(handle, 4u);
				}
			}
			// On success nothing here frees the handle: its pointer travels as wParam of the
			// posted message. If allocation returned null, the message is still posted, with a
			// null wParam.
			PostMessageW(*(int*)((nint)mainFrame + 32), 11056u, wParam, 0);
		}
	}

	public static bool ReplaceMode
	{
		[return: MarshalAs(UnmanagedType.U1)]
		get
		{
			// Only the Replace state reads as true; None or any other select-tool state reads as
			// false.
			return CSelectTool_GetInSelect() == CSelectTool.InSelect.Replace;
		}
		[param: MarshalAs(UnmanagedType.U1)]
		set
		{
			bool flag = true;
			// Setting false always writes None, even when the tool was in some other select state.
			if (value == flag)
			{
				CSelectTool_SetInSelect(CSelectTool.InSelect.Replace);
			}
			else
			{
				CSelectTool_SetInSelect(CSelectTool.InSelect.None);
			}
		}
	}

	public unsafe void ShowFindResults(int paneID)
	{
		CMainFrame* mainFrame = (CMainFrame*)(void*)AfxGetMainWnd();
		if (mainFrame != null)
		{
			CMainFrame_ShowFindResults(mainFrame, paneID);
		}
	}

	[return: MarshalAs(UnmanagedType.U1)]
	public static bool ExportTemplateToXML(string templateFilePath, string outputFilePath)
	{
		return GetXmlBasedTemplate(templateFilePath, ref outputFilePath);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	public static unsafe bool UploadToDraviRia()
	{
		CMainFrame_UploadToDraviRia((CMainFrame*)(void*)AfxGetMainWnd());
		return true;
	}

	public static unsafe void ConvertToCppReportRange(REPORT_RANGE_CLR reportRangeCLR, Report_Range* reportRangeCpp)
	{
		// Writes the native integer code for the managed range. For example, CURRENT_DRAWING
		// writes 2 and CURRENT_SITE_LIST writes 5, while NO_RANGE and any value not listed write
		// 0. The target pointer must be valid and writable.
		if (reportRangeCLR == REPORT_RANGE_CLR.CURRENT_PROJECT)
		{
			*(int*)reportRangeCpp = 1;
		}
		else if (reportRangeCLR == REPORT_RANGE_CLR.CURRENT_DRAWING)
		{
			*(int*)reportRangeCpp = 2;
		}
		else if (reportRangeCLR == REPORT_RANGE_CLR.MULTI_DRAWINGS)
		{
			*(int*)reportRangeCpp = 3;
		}
		else if (reportRangeCLR == REPORT_RANGE_CLR.CURRENT_SELECTION)
		{
			*(int*)reportRangeCpp = 4;
		}
		else
		{
			*(int*)reportRangeCpp = ((reportRangeCLR == REPORT_RANGE_CLR.CURRENT_SITE_LIST) ? 5 : 0);
		}
	}

	[return: MarshalAs(UnmanagedType.U1)]
	public static unsafe bool SetFreezePricesMode(FreezePricesMode freezePricesMode)
	{
		CMainFrame* mainFrame = (CMainFrame*)(void*)AfxGetMainWnd();
		if (mainFrame != null)
		{
			// An unrecognised mode changes nothing, yet the method still reports true whenever a
			// main frame exists.
			switch (freezePricesMode)
			{
			case FreezePricesMode.FREEZE_ALL:
				CMainFrame_FreezeAllPrices(mainFrame);
				break;
			case FreezePricesMode.FREEZE_NEW:
				CMainFrame_FreezeNewPrices(mainFrame);
				break;
			default:
				if (freezePricesMode == FreezePricesMode.UNFREEZE)
				{
					CMainFrame_UnfreezePrices(mainFrame);
				}
				break;
			}
		}
		return mainFrame != null;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	public unsafe bool CloseFavorite(string favoriteFullPathName)
	{
		CMainFrame* mainFrame = (CMainFrame*)(void*)AfxGetMainWnd();
		// The result reports only whether a favorites tree can be reached through the main frame.
		GProjectTree* projectTree = ((mainFrame != null) ? CMainFrame_GetFavoritesTree(mainFrame) : null);
		GC.KeepAlive(this);
		if (projectTree == null)
		{
			return false;
		}
		return true;
	}

	public static void InvokeConfigurationDlg(Device device, [MarshalAs(UnmanagedType.U1)] bool bNotToCheckCCWForProj)
	{
		InvokeConfigurationDlgWithStatus(device, bNotToCheckCCWForProj);
	}

	public static void InvokeConfigurationDlg(Device device)
	{
		InvokeConfigurationDlgWithStatus(device, bNotToCheckCCWForProj: false);
	}

	public static unsafe string GetReportTemplatePathOnRunTime()
	{
		// Copies the native CString buffer into a new managed string, reading up to the first null
		// character.
		return new string((char*)(void*)CString_GetString(GetReportTemplatePath()));
	}

	[return: MarshalAs(UnmanagedType.U1)]
	public static bool ReplaceDevice(int srcDevGraphicsID, int targetDevProducrID)
	{
		// The two-argument overloads pass bAllowOnAdd false, so replacement during an add is not
		// allowed.
		return ReplaceDevice(srcDevGraphicsID, targetDevProducrID, bAllowOnAdd: false);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	public static bool ReplaceComponent(int ProductInstanceID, int targetDevProducrID)
	{
		return ReplaceComponent(ProductInstanceID, targetDevProducrID, bAllowOnAdd: false);
	}

	public static unsafe void DisableHelp([MarshalAs(UnmanagedType.U1)] bool disableOldHelp)
	{
		CMainFrame* mainFrame = (CMainFrame*)(void*)AfxGetMainWnd();
		// When a main frame exists, the flag is stored as 1 or 0 at a fixed offset inside the
		// frame object.
		if (mainFrame != null)
		{
			CObject_IsKindOf((CObject*)(void*)mainFrame, CMainFrame_GetThisClass());
			*(int*)((nint)mainFrame + 18188) = (disableOldHelp ? 1 : 0);
		}
	}

	public static unsafe void ShowHideLibraryEOLDevices()
	{
		CMainFrame* mainFrame = (CMainFrame*)(void*)AfxGetMainWnd();
		if (mainFrame != null)
		{
			CMainFrame_ShowHideLibraryEOLDevices(mainFrame);
		}
	}

	public static unsafe void DrawingCountryFlagsChanged()
	{
		CMainFrame* mainFrame = (CMainFrame*)(void*)AfxGetMainWnd();
		if (mainFrame != null)
		{
			CMainFrame_DrawingCountryFlagsChanged(mainFrame, 1);
		}
	}

	public static string GetConnectionString()
	{
		return DBLibManager.GetDefaultConnectionString();
	}

	[return: MarshalAs(UnmanagedType.U1)]
	public static unsafe bool GetCCWOrderingSystemFlexFlagFromAppData()
	{
		CMainFrame* mainFrame = (CMainFrame*)(void*)AfxGetMainWnd();
		if (mainFrame == null)
		{
			return false;
		}
		return CMainFrame_GetCCWOrderingSystemFlexFlag(mainFrame) != 0;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	public static bool SyncProjectForBOM()
	{
		// Makes the same native call as PrepareForBOM, with the same result.
		return PrepareProjectForBOM() != 0;
	}

	/// <summary>
	/// Both file paths sit under the current user's roaming application-data folder, so each
	/// Windows user has separate files.
	/// </summary>
	public static string ServicesDbFilePath => $"{Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData)}\\{"Solbetia\\DesignXpert\\CCWDownloadedData\\services.db"}";

	public static string DefaultLocationJsonFilePath => $"{Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData)}\\{"Solbetia\\DesignXpert\\PREFERENCES\\DXLocationsDefault.json"}";

	public static void RenameCiscoPriceListDB()
	{
		string folder = "Solbetia\\DesignXpert\\CiscoPriceList" + "\\";
		string relativePath = folder + "CiscoPrice" + ".mdb";
		// Copies the old price-list database to its newer path and then deletes the original.
		// File.Copy throws if the destination already exists, and in that case the old file
		// remains.
		string oldPath = $"{Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData)}\\{relativePath}";
		if (File.Exists(oldPath))
		{
			File.Copy(oldPath, CiscoPricesDbFilePath);
			File.Delete(oldPath);
		}
	}

	public static DataTable? GetServiceLevels(string catalogNum)
	{
		// A null or empty catalog number returns null without opening the database;
		// GetServiceOptions uses the same guard.
		if (string.IsNullOrEmpty(catalogNum))
		{
			return null;
		}
		return SqlLiteDbServices.GetServicesLevels(catalogNum, ServicesDbFilePath);
	}

	public static DataTable? GetServiceOptions(string catalogNum)
	{
		if (string.IsNullOrEmpty(catalogNum))
		{
			return null;
		}
		return SqlLiteDbServices.GetServiceOptions(catalogNum, ServicesDbFilePath);
	}

	public static void InitPriceWatcher()
	{
		PriceWatcher_Init();
	}

	public static unsafe bool ExternalProjectSource
	{
		[return: MarshalAs(UnmanagedType.U1)]
		get
		{
			// The getter reads a native global flag, while the setter goes through the application
			// object; with no application object, the setter does nothing.
			byte b = ((*t_dt_external_project_source != 0) ? ((byte)1) : ((byte)0));
			return b != 0;
		}
		[param: MarshalAs(UnmanagedType.U1)]
		set
		{
			GApp* app = *(GApp**)((nint)AfxGetModuleState() + 4);
			if (app != null)
			{
				GApp_SetExternalProjectSource(app, value ? 1 : 0);
			}
		}
	}

	[return: MarshalAs(UnmanagedType.U1)]
	public static bool GetCiscoEoxCredentials(ref string userName, ref string password)
	{
		userName = "<EOX_USER_NAME>";
		password = "<EOX_PASSWORD>";
		return true;
	}

	public static DataTable? GetCiscoServices(string catalogNumber, int limit, int offset)
	{
		string FilePath = null;
		FilePath = string.Empty;
		// Returns null when the services database path cannot be resolved; otherwise limit and
		// offset pass straight through to the query.
		if (!CCWServiceProvider.GetFilePath(out FilePath))
		{
			return null;
		}
		return SqlLiteDbServices.GetServiceByCatalog(FilePath, catalogNumber, limit, offset);
	}

	public static DataTable? GetExactCiscoService(string catalogNumber)
	{
		string FilePath = null;
		FilePath = string.Empty;
		if (!CCWServiceProvider.GetFilePath(out FilePath))
		{
			return null;
		}
		return SqlLiteDbServices.GetExactServiceByCatalog(FilePath, catalogNumber);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	public static bool IsAnyCiscoServiceExists(string catalogNumber)
	{
		string FilePath = null;
		FilePath = string.Empty;
		if (!CCWServiceProvider.GetFilePath(out FilePath))
		{
			return false;
		}
		return SqlLiteDbServices.IsAnyServiceExistsByCatalog(FilePath, catalogNumber);
	}

	public static string GetCiscoServicesDB()
	{
		string FilePath = null;
		FilePath = string.Empty;
		if (!CCWServiceProvider.GetFilePath(out FilePath))
		{
			// An unresolved path is reported as an empty string rather than null.
			return string.Empty;
		}
		return FilePath;
	}

	public static void SendTrackingInformation(string name, string data)
	{
		// This overload always sends tracking version 2.
		UpdaterService.SendTrackingInformation(name, data, 2);
	}

	public static void SendTrackingInformation(string name, string data, int trackingVersion)
	{
		UpdaterService.SendTrackingInformation(name, data, trackingVersion);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	public static bool GetDxUpadterInfo(string updaterVersion, string dbType)
	{
		// The ref arguments are this method's own parameter copies, so values the updater service
		// writes into them do not reach the caller.
		return UpdaterService.GetDxUpadterInfo(ref updaterVersion, ref dbType);
	}

	public static unsafe void EnableProjectRepository(int bStatus)
	{
		// The repository is enabled only when the value at offset 4 of the module state, read
		// elsewhere as the application object, is nonzero.
		if (*(int*)((nint)AfxGetModuleState() + 4) != 0)
		{
			ProjectRepository_Enable(bStatus);
		}
	}

	public static unsafe int AlignUnitsToScaleX(IntPtr wnd, int units)
	{
		return DpiScaleX((HWND__*)wnd.ToPointer(), units);
	}

	public static unsafe int AlignUnitsToScaleY(IntPtr wnd, int units)
	{
		return DpiScaleY((HWND__*)wnd.ToPointer(), units);
	}

	/// <summary>
	/// Protected, so outside code gets instances through ActiveApplication.
	/// </summary>
	protected Application()
	{
	}

	private unsafe GProjectTree* GetFavoritesTree()
	{
		CMainFrame* mainFrame = (CMainFrame*)(void*)AfxGetMainWnd();
		GProjectTree* result = ((mainFrame != null) ? CMainFrame_GetFavoritesTree(mainFrame) : null);
		GC.KeepAlive(this);
		return result;
	}

	/// <summary>
	/// Releases nothing, because the class holds no fields and reaches native objects anew on each
	/// call.
	/// </summary>
	protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
	{
	}

	public void Dispose()
	{
		Dispose(true);
		GC.SuppressFinalize(this);
	}
}
