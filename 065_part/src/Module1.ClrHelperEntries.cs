/*
 * Native callers use these static entry points to reach managed code. Each one turns native
 * strings, lists and maps into managed values and calls a managed service: import-failure
 * reporting, XML upload, help, promotion pane refresh, support data, configuration values, and
 * project and library database queries. Most return 1 or 0 as a flag. A second group keeps managed
 * objects behind GCHandles whose integer value sits in the first 4 bytes of a native struct. Alloc
 * creates the handle, Set or Assign replaces its Target, Get returns the cast Target, and Free
 * releases it and zeroes the slot, so Alloc must come first and Free only once. The rest are small
 * helpers that read a count at offset 12 of native collections and advance a progress counter.
 */
using System.IO;
using System.Data;
using ATL;
using BeldeTia;
using BeldeTia.Contract;
using BeldeTia.Services;
using CCWMediator;
using DxAPI;
using Microsoft.Win32;
using Solbetia.CiscoCORE.Translator.Contracts;
using Solbetia.CiscoCORE.Translator.Contracts.Extensions;
using Solbetia.Configuration;
using Solbetia.ConfigurationEngine;
using Solbetia.DeviceConfiguration;
using Solbetia.DX.DAL.Utils;
using Solbetia.DX.Net.Integ;
using Solbetia.DX.Net.Integ.Helpers;
using Solbetia.DXHubDAL;
using Solbetia.WpfControls;
using Solbetia.WpfControls.Model.LocationsConfiguration;
using Solbetia.WpfControls.Utils;
using MireVo;
using ElterixAPI;
using BribeTia;
using JalreTix;
using JalreTix.interfaces;
using ZenraFen;
using DaldeTix;
using SoldaLin;
using SoldaLin.Find;
using NreAPI;
using ProxySettingHelper;
using ProxySettingHelper.Utils;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Drawing.Design;
using System.Net;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.Remoting.Metadata.W3cXsd2001;
using System.Security;
using System.Text;
using System.Web;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Windows.Forms.VisualStyles;
using Device = NDEngine.Output.Device;
using ImportCiscoConfigSetXMLWrapper = LibraryWrapper.ImportConfigurationWrapper.ImportCiscoConfigSetXMLWrapper;

internal unsafe partial class Module1
{
	/// <summary>
	/// Reports device names that failed to import as one numbered block of text, e.g. ["A","B"]
	/// gives "1. A." and "2. B." under the heading line.
	/// </summary>
	internal static unsafe void ReportUnloadedDevices(NreDXClrHelperImplEx* e, List<string> unloadDevices)
	{
		int num = 0;
		// An empty list produces no output at all, not even the heading.
		if (unloadDevices.Count != num)
		{
			StringBuilder stringBuilder = new StringBuilder();
			stringBuilder.AppendLine("Failed to import device:");
			// The counter starts at 0 and is incremented before each line, so numbering starts at
			// 1.
			decimal number = num;
			using (List<string>.Enumerator enumerator = unloadDevices.GetEnumerator())
			{
				// The do-while guarded by a first MoveNext visits every element once, the same as
				// a foreach.
				if (enumerator.MoveNext())
				{
					do
					{
						string current = enumerator.Current;
						number++;
						stringBuilder.AppendLine(number.ToString() + ". " + current + ".");
					}
					while (enumerator.MoveNext());
				}
			}
			stringBuilder.AppendLine();
			stringBuilder.AppendLine("Device/s doesn't exists in Solbetia Knowledgebase library.");
			// The whole report goes out in a single call, after the trailing explanation line has
			// been appended.
			DxAPI.Application.SendOutputData(stringBuilder.ToString(), 0);
		}
	}

	/// <summary>
	/// Returns 0 without any network work when the path converted from the native string names no
	/// existing file.
	/// </summary>
	internal static unsafe int UploadXmlToProjectXpert(NreDXClrHelperImplEx* e, eh* fileName)
	{
		string text = new string(GetString((gh*)fileName));
		if (!File.Exists(text))
		{
			return 0;
		}
		IWebProxy proxy = ProxySetting.Instance.GetProxy(default(ProxyType));
		ILogger defaultLogger = ElterixLogger.Instance.DefaultLogger;
		(new ProjectXpert()).UploadXmlToProjectXpertAsync(text, true, proxy, defaultLogger);
		return 1;
	}

	internal static unsafe void RunScreenHelp(NreDXClrHelperImplEx* e, eh* screenName)
	{
		// The native string is copied into a managed string before it is passed to the help
		// system.
		HelpManager.RunHelp(new string(GetString((gh*)screenName)));
	}

	internal static unsafe void RefreshPromotionXpertData(NreDXClrHelperImplEx* e)
	{
		// Thin native-facing wrapper so managed code can also call RefreshPromotionXpert directly.
		RefreshPromotionXpert();
	}

	internal static unsafe void RefreshPromotionXpert()
	{
		// Nothing is refreshed unless the promotion status flag is set or an advisor is open.
		if (DxAPI.Application.GetPromotionXpertStatus || DxAPI.Application.HasAdvisorOpen())
		{
			IWebProxy proxy = ProxySetting.Instance.GetProxy(default(ProxyType));
			ILogger defaultLogger = ElterixLogger.Instance.DefaultLogger;
			new PromotionXpert();
			// FavoritesPath is static and is set from the active application before RefreshVipData
			// runs.
			PromotionXpert.FavoritesPath = DxAPI.Application.ActiveApplication.FavoritesFolderPath;
			PromotionXpert.RefreshVipData(proxy, defaultLogger);
			// The pane update is skipped when there is no main window, for example before it
			// exists.
			CMainFrame* ptr = (CMainFrame*)AfxGetMainWnd();
			if (ptr != null)
			{
				CMainFrame_UpdatePromotionXpertPane(ptr);
			}
		}
	}

	/// <summary>
	/// Collects application, disk, registry and license details into DxInfo and hands them to the
	/// support bridge.
	/// </summary>
	internal static unsafe void InvokeSupportConfiguration(NreDXClrHelperImplEx* e)
	{
		string updaterVersion = null;
		string dbType = null;
		DxAPI.Application.GetDxUpadterInfo(updaterVersion, dbType);
		DxAPI.Application activeApplication = DxAPI.Application.ActiveApplication;
		// Each of the next four values falls back to an empty string when there is no active
		// application.
		string appPath = (activeApplication != null) ? activeApplication.AppPath : string.Empty;
		string libVersion = (activeApplication != null) ? activeApplication.LibVersion : string.Empty;
		string productVersion = (activeApplication != null) ? activeApplication.ProductVersion : string.Empty;
		string serialNumber = (activeApplication != null) ? activeApplication.SerialNumber : string.Empty;
		string dxFileVersion = new DXLogHelper().GetDxFileVersion(appPath);
		DriveInfo driveInfo = new DriveInfo(Path.GetPathRoot(appPath));
		// Shifting by 30 divides by 2^30 and rounds down to whole gigabytes, e.g. 53,687,091,200
		// bytes gives 50, so the text reads "<drive> - 50Gb".
		string freeSpace = driveInfo.ToString() + " - " + (driveInfo.AvailableFreeSpace >> 30) + "Gb";
		string timeLastBoot = DXUtils.GetLocalMachineRegistryValue("SOFTWARE\\SolbeTia\\Solbetia DesignXpert\\LastBoot", "TimeOfLastBoot");
		DxInfo val;
		val = new DxInfo();
		// These DxInfo members are set on the type itself; the instance created above is the
		// object passed to the bridge.
		DxInfo.ApplicationPath = appPath;
		DxInfo.LibVersion = libVersion;
		DxInfo.ProductVersion = productVersion;
		DxInfo.DxFileVersion = dxFileVersion;
		DxInfo.SerialNumber = serialNumber;
		DxInfo.DbType = dbType;
		DxInfo.UpdaterVersion = updaterVersion;
		DxInfo.FreeSpace = freeSpace;
		DxInfo.TimeLastBoot = timeLastBoot;
		DxInfo.DxLicense = DXUtils.GetDxLicense();
		DxInfo.IsAppstream = DxAPI.Application.IsDxServiceMode;
		SupportBridge.InvokeSupportConfiguration(val);
	}

	/// <summary>
	/// Assignment, not +=, so each call replaces any earlier handlers with those of a new
	/// HelpBridge.
	/// </summary>
	internal static unsafe void InitializeHelpEvents(NreDXClrHelperImplEx* e)
	{
		HelpBridge helpBridge = new HelpBridge();
		Events.LogError = helpBridge.LogError;
		Events.DisableHelp = helpBridge.DisableHelp;
	}

	/// <summary>
	/// Sets the in-memory flag and refreshes the main frame before touching the registry, so a
	/// failed registry write still leaves those two changes in place.
	/// </summary>
	internal static unsafe int SetPromotionXpertEnable(NreDXClrHelperImplEx* e, int bEnable)
	{
		PromotionXpert.PromotionXpertEnable = bEnable != 0;
		CWnd* ptr = AfxGetMainWnd();
		// The int at offset 32 of the main window is the same field ShowRFReplacementSummary uses
		// as a parent handle; 0 is passed when there is no main window.
		new RefreshMainframe((ptr != null) ? (*(int*)((nint)ptr + 32)) : 0).Refresh(bEnable != 0);
		RegistryKey registryKey = null;
		string keyPath = "SOFTWARE\\Solbetia\\Solbetia DesignXpert\\" + "Promotion Xpert";
		try
		{
			// CreateSubKey opens the key under HKCU, creating it when absent.
			registryKey = Registry.CurrentUser.CreateSubKey(keyPath);
			if (registryKey != null)
			{
				// The flag is stored as the string "1" or "0", not as a DWORD.
				string enableValue = (bEnable == 0) ? "0" : "1";
				registryKey.SetValue("Enable PromotionXpert", enableValue);
				registryKey.Close();
				return 1;
			}
			// A null key returns 0 without writing anything.
			return 0;
		}
		catch (Exception ex)
		{
			Exception e2 = ex;
			// Exceptions are passed to MyCatch and the method returns 0.
			MyCatch(e2);
		}
		return 0;
	}

	internal static unsafe int GetPromotionXpertState(NreDXClrHelperImplEx* e)
	{
		// 1 when the application's promotion status is true, else 0.
		return (DxAPI.Application.GetPromotionXpertStatus ? true : false) ? 1 : 0;
	}

	internal static unsafe int IsPromotionXpertEnabled(NreDXClrHelperImplEx* e)
	{
		// Reports the in-memory flag last set by SetPromotionXpertEnable, not the stored registry
		// value.
		if (!PromotionXpert.PromotionXpertEnable)
		{
			return 0;
		}
		return 1;
	}

	internal static unsafe int ShowRFReplacementSummary(NreDXClrHelperImplEx* e, CWnd* pWnd, ElterixCCWIntermidateState* state)
	{
		// Reads the int at offset 8 of the state, adds 4, and uses the result as the address of
		// the handle slot that holds the managed intermediate state.
		IntemidiateState intemidiateState = GetIntermediateState((zs*)(*(int*)((nint)state + 8) + 4));
		// The dialog is shown only when the candidate tuple, its second item and a non-zero count
		// are all present.
		if (intemidiateState.RFReplacmentCandiates != null && intemidiateState.RFReplacmentCandiates!.Item2 != null && intemidiateState.RFReplacmentCandiates!.Item2!.Count > 0)
		{
			IntPtr parent = new IntPtr(*(int*)((nint)pWnd + 32));
			RFReplacementSummuryInvoker.Invoke(parent, intemidiateState);
			// The count is read again after Invoke returns, so the result reflects the list as it
			// stands after the dialog.
			return (intemidiateState.RFReplacmentCandiates!.Item2!.Count > 0 ? true : false) ? 1 : 0;
		}
		return 0;
	}

	internal static unsafe int VerifyEngine(NreDXClrHelperImplEx* e)
	{
		// Starts at 0 and is filled by the bridge through ref; this value is returned as is.
		int result = 0;
		ConfigurationBridge.VerifyNDEngine(ref result);
		return result;
	}

	internal static unsafe void VerifyEngineOnLoad(NreDXClrHelperImplEx* e)
	{
		ConfigurationBridge.VerifyNDEngineOnLoad();
	}

	internal static unsafe int SetConfigurationData(NreDXClrHelperImplEx* e, eh* groupName, eh* nodeName, eh* value)
	{
		// Group and node must both be non-empty; the value may be empty.
		if (!IsEmpty((gh*)groupName) && !IsEmpty((gh*)nodeName))
		{
			string groupNameText = new string(GetString((gh*)groupName));
			string nodeNameText = new string(GetString((gh*)nodeName));
			string valueText = new string(GetString((gh*)value));
			XmlConfigurationManager.TrySetData(groupNameText, nodeNameText, valueText);
			// Returns 1 whatever TrySetData reports.
			return 1;
		}
		return 0;
	}

	internal static unsafe int GetProjectDeviceCount(NreDXClrHelperImplEx* e, CStringList* vendorIDS)
	{
		List<string> vendorStrIDList = null;
		// The int at offset 12 is the native list count; an empty list returns 0 without opening
		// the database.
		if (*(int*)((nint)vendorIDS + 12) == 0)
		{
			return 0;
		}
		vendorStrIDList = new List<string>();
		CopyStringList(vendorIDS, ref vendorStrIDList);
		if (vendorStrIDList != null && vendorStrIDList.Count != 0)
		{
			ProjectDbAccess projectDbAccess = new ProjectDbAccess(GetProjectConnectionString());
			if ((object)projectDbAccess == null)
			{
				return 0;
			}
			// The database object is created, used for one count query, and disposed before the
			// count is returned.
			int numOfDevices = projectDbAccess.GetNumOfDevices(vendorStrIDList);
			projectDbAccess.Dispose();
			return numOfDevices;
		}
		return 0;
	}

	internal static unsafe int GetProjectAllDeviceCount(NreDXClrHelperImplEx* e)
	{
		ProjectDbAccess projectDbAccess = new ProjectDbAccess(GetProjectConnectionString());
		if ((object)projectDbAccess == null)
		{
			return 0;
		}
		// Counts every device in the project, with no vendor filter.
		int numOfAllDevices = projectDbAccess.GetNumOfAllDevices();
		projectDbAccess.Dispose();
		return numOfAllDevices;
	}

	/// <summary>
	/// Loads saved locations from JSON and makes sure exactly one Default entry is added when none
	/// of the loaded entries is of type Default.
	/// </summary>
	internal static List<LocationData>? GetDefaultLocations()
	{
		List<LocationData> locations = null;
		IEnumerable<LocationData> storedLocations = SerializerData.DeserializeLocationsJson(DxAPI.Application.DefaultLocationJsonFilePath);
		// A null result from deserialization becomes an empty list, so the fallback below then
		// adds a single default location.
		locations = ((storedLocations != null) ? new List<LocationData>(storedLocations) : new List<LocationData>());
		bool hasDefault = false;
		using (List<LocationData>.Enumerator enumerator = locations.GetEnumerator())
		{
			if (enumerator.MoveNext())
			{
				do
				{
					LocationData current = enumerator.Current;
					// Each Country is rebuilt from its own code and name, so every loaded entry
					// must already have a non-null Country.
					current.Country = new Country(current.Country.CountryCode, current.Country.CountryName);
					bool seenDefault;
					// hasDefault becomes true at the first Default entry and stays true for the
					// rest of the loop.
					if (!current.LocationType.Equals(LocationTypeOptions.Default))
					{
						seenDefault = hasDefault;
					}
					else
					{
						seenDefault = true;
					}
					hasDefault = seenDefault;
				}
				while (enumerator.MoveNext());
			}
		}
		if (!hasDefault)
		{
			string countryCode = null;
			string countryName = null;
			// Tries the branding install country first and the CCW default only if that returns
			// false; "US"/"UNITED STATES" is used only when both fail.
			if (!DxAPI.Application.GetBrandingInfoInstallCountry(ref countryName, ref countryCode) && !DxAPI.Application.GetCCWDefaultCountry(ref countryName, ref countryCode))
			{
				countryCode = "US";
				countryName = "UNITED STATES";
			}
			locations.Add(new LocationData
			{
				Country = new Country(countryCode, countryName),
				LocationType = LocationTypeOptions.Default
			});
		}
		return locations;
	}

	/// <summary>
	/// Zeroes the 8-byte field at offset 0, the byte at 8 and the int at 12, then returns the same
	/// pointer for chaining.
	/// </summary>
	internal static unsafe SyncCCWNode* InitSyncCCWNode(SyncCCWNode* e)
	{
		*(long*)e = 0L;
		*(sbyte*)((nint)e + 8) = default(sbyte);
		*(int*)((nint)e + 12) = 0;
		return e;
	}

	/// <summary>
	/// Counts calls in the int at offset 8 and fires StepIt on every multiple of the int at offset
	/// 12, e.g. with 5 it fires on calls 5, 10 and 15; the value at 12 must not be 0, because
	/// modulus by zero throws.
	/// </summary>
	internal static unsafe void StepProgress(NreDXProgessMethodImpl* e)
	{
		*(int*)((nint)e + 8) = *(int*)((nint)e + 8) + 1;
		if (*(int*)((nint)e + 8) % *(int*)((nint)e + 12) == 0)
		{
			uint num = (uint)(*(int*)((nint)e + 4));
			// StepIt is skipped when the value at offset 4 is 0.
			if (num != 0)
			{
				StepIt(num);
			}
		}
	}

	internal static string? GetBytesToString(byte[] value)
	{
		// SoapHexBinary prints two uppercase hex digits per byte, e.g. {0x0A, 0xFF} becomes
		// "0AFF".
		return new SoapHexBinary(value).ToString();
	}

	internal static unsafe int GetReportTemplateFlags(NreDXClrHelperImplEx* e, eh* fileName, CMapStringToString* reportTemplateFlagsMap)
	{
		// A null or empty native map returns 0 and the template file is never read.
		if (reportTemplateFlagsMap == null)
		{
			return 0;
		}
		if (*(int*)((nint)reportTemplateFlagsMap + 12) == 0)
		{
			return 0;
		}
		Dictionary<string, string> dictionary = new Dictionary<string, string>();
		// The native map is copied, the wrapper reads the template's flags into the copy, and
		// every entry of the copy is written back to the native map.
		CopyStringMap(reportTemplateFlagsMap, dictionary);
		AsposeWrapper.GetReportTempalteFlags(new string(GetString((gh*)fileName)), dictionary);
		foreach (KeyValuePair<string, string> flag in dictionary)
		{
			// fixed pins both strings so their char pointers stay valid during SetAt.
			fixed (char* key = flag.Key, value = flag.Value)
			{
				SetAt(reportTemplateFlagsMap, key, value);
			}
		}
		return 1;
	}

	internal static unsafe int OpenDeviceConfigurator(NreDXClrHelperImplEx* e, int deviceIndex)
	{
		// The handle slot for the configuration engine sits 8 bytes into the helper, and it must
		// already be allocated.
		NreDXClrHelperImplEx* ptr = (NreDXClrHelperImplEx*)((nint)e + 8);
		if (GetConfigurationEngineConst((zq*)ptr) != null)
		{
			// Any previous engine is disposed before it is replaced, so each call starts from a
			// fresh ConfigurationEngine.
			if ((GetConfigurationEngineConst((zq*)ptr) as IDisposable) is IDisposable disposable)
			{
				disposable.Dispose();
			}
		}
		SetConfigurationEngine((zq*)ptr, new ConfigurationEngine());
		return GetConfigurationEngine((zq*)ptr).OpenConfigurator(deviceIndex) ? 1 : 0;
	}

	internal static unsafe int AdvancedFindApplicationIdle(NreDXClrHelperImplEx* e)
	{
		AdvancedFindForm.Application_Idle();
		// Always returns 1.
		return 1;
	}

	internal static unsafe int GetNonEmptyFolders(NreDXClrHelperImplEx* e, zi* folders, int bDevices)
	{
		LibraryDbAccess library = LibraryDbAccess.GetLibrary(DxAPI.Application.GetConnectionString());
		// false selects ordinary folders, while GetNonEmptyCustomFolders passes true; bDevices
		// chooses "Devices" or "Components".
		List<long> obj = library.Query_GetNonEmptyFolders((bDevices != 0) ? "Devices" : "Components", false);
		using (List<long>.Enumerator enumerator = obj.GetEnumerator())
		{
			if (enumerator.MoveNext())
			{
				do
				{
					// Each folder id is cut to int and used as both key and value in the native
					// map; the method returns 1 even when no folder qualifies.
					int num = (int)enumerator.Current;
					*op_Subscript(folders, num) = num;
				}
				while (enumerator.MoveNext());
			}
		}
		return 1;
	}

	internal static unsafe int GetNonEmptyCustomFolders(NreDXClrHelperImplEx* e, zi* folders, int bDevices)
	{
		LibraryDbAccess library = LibraryDbAccess.GetLibrary(DxAPI.Application.GetConnectionString());
		// Same as GetNonEmptyFolders but for custom folders.
		List<long> obj = library.Query_GetNonEmptyFolders((bDevices != 0) ? "Devices" : "Components", true);
		using (List<long>.Enumerator enumerator = obj.GetEnumerator())
		{
			if (enumerator.MoveNext())
			{
				do
				{
					int num = (int)enumerator.Current;
					*op_Subscript(folders, num) = num;
				}
				while (enumerator.MoveNext());
			}
		}
		return 1;
	}

	internal static unsafe int IsServiceMode(NreDXClrHelperImplEx* e)
	{
		return DXUtils.IsDxServiceMode ? 1 : 0;
	}

	internal static unsafe int GetAllProjectNonGenericDevices(NreDXClrHelperImplEx* e, zk* pMap)
	{
		// Returns 0 without a database query when no project is active.
		if (GetActiveProject() == null)
		{
			return 0;
		}
		ProjectDbAccess projectDbAccess = new ProjectDbAccess(GetProjectConnectionString());
		if ((object)projectDbAccess == null)
		{
			return 0;
		}
		Dictionary<long, bool> dictionary = projectDbAccess.Query_GetAllProjectNonGenericDevices();
		if (dictionary == null)
		{
			projectDbAccess.Dispose();
			return 0;
		}
		using (Dictionary<long, bool>.KeyCollection.Enumerator enumerator = dictionary.Keys.GetEnumerator())
		{
			if (enumerator.MoveNext())
			{
				do
				{
					long current = enumerator.Current;
					// Each device id, cut to int, maps to 1 or 0 from its bool value.
					int item = (dictionary[current] ? true : false) ? 1 : 0;
					*op_Subscript(pMap, (int)current) = item;
				}
				while (enumerator.MoveNext());
			}
		}
		projectDbAccess.Dispose();
		return 1;
	}

	/// <summary>
	/// Shows the missing bill-to address dialog when a warning URL is configured and the profile
	/// lacks the address.
	/// </summary>
	internal static unsafe void CheckMissingBillToAddress(NreDXClrHelperImplEx* e, int bOpenProj)
	{
		byte bCheckForChanges;
		string missingBillToAddressWarningURL = null;
		missingBillToAddressWarningURL = DxAPI.Application.GetMissingBillToAddressWarningURL();
		if (!string.IsNullOrEmpty(missingBillToAddressWarningURL))
		{
			if (bOpenProj != 0)
			{
				bool result = false;
				string settingValue = null;
				// When a project is being opened, a stored setting that parses as true suppresses
				// the check entirely.
				XmlConfigurationManager.TryGetData((CONFIGURATION_GROUP_PARAMS)4, (CONFIGURATION_PARAMS)34, out settingValue);
				if (bool.TryParse(settingValue, out result) && result)
				{
					return;
				}
				// The opening-project path asks the profile check to look for changes; the other
				// path does not.
				bCheckForChanges = 1;
			}
			else
			{
				bCheckForChanges = 0;
			}
			if (DxAPI.Application.MissingBillAddressInProfile(bCheckForChanges != 0))
			{
				// The second argument is true only when the call is not made while opening a
				// project.
				Services.InvokeValidationErrorDialog(missingBillToAddressWarningURL, bOpenProj == 0);
			}
		}
	}

	internal static unsafe int IsOnlineCoreEnabled(NreDXClrHelperImplEx* e)
	{
		ConfigSetRequestParam defaultConfigSetRequestParam = ParamsExplorer.GetDefaultConfigSetRequestParam();
		// 1 only when the default parameters, their endpoint and its UseOnlineCORE flag are all
		// present and true.
		return ((defaultConfigSetRequestParam != null && defaultConfigSetRequestParam.ccw_ws_endpointAddress != null && defaultConfigSetRequestParam.ccw_ws_endpointAddress!.UseOnlineCORE) ? true : false) ? 1 : 0;
	}

	[SecuritySafeCritical]
	internal static unsafe CCWLocationSet GetLocationSet(zl* e)
	{
		// The first 4 bytes hold the GCHandle as an int; casting Target returns null for an empty
		// handle and throws if a different type was stored.
		IntPtr address = new IntPtr(*(int*)e);
		GCHandle gCHandle = (GCHandle)address;
		return (CCWLocationSet)gCHandle.Target;
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal static unsafe zl* SetLocationSet(zl* e, CCWLocationSet t)
	{
		IntPtr address = new IntPtr(*(int*)e);
		GCHandle gCHandle = (GCHandle)address;
		// Replaces the object held by the existing handle, so the slot value itself does not
		// change.
		gCHandle.Target = t;
		return e;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal static unsafe void FreeLocationSetHandle(zl* e)
	{
		IntPtr address = new IntPtr(*(int*)e);
		GCHandle gCHandle = (GCHandle)address;
		// Free releases the handle and the slot is then set to 0; any later Get, Set or second
		// Free on this slot throws, because a zero handle is invalid.
		gCHandle.Free();
		*(int*)e = 0;
	}

	[SecuritySafeCritical]
	[DebuggerStepThrough]
	internal static unsafe zl* AllocLocationSetHandle(zl* e)
	{
		// Allocates a normal handle with no target; a Set call fills it in later, and it keeps its
		// target alive until Free.
		IntPtr value = (nint)GCHandle.Alloc(null);
		*(int*)e = (int)value.ToPointer();
		return e;
	}

	[SecuritySafeCritical]
	internal static unsafe DrawingSyncCompound GetDrawingSyncCompound(zm* e)
	{
		IntPtr address = new IntPtr(*(int*)e);
		GCHandle gCHandle = (GCHandle)address;
		return (DrawingSyncCompound)gCHandle.Target;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal static unsafe zm* SetDrawingSyncCompound(zm* e, DrawingSyncCompound t)
	{
		IntPtr address = new IntPtr(*(int*)e);
		GCHandle gCHandle = (GCHandle)address;
		gCHandle.Target = t;
		return e;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal static unsafe void FreeDrawingSyncCompoundHandle(zm* e)
	{
		IntPtr address = new IntPtr(*(int*)e);
		GCHandle gCHandle = (GCHandle)address;
		gCHandle.Free();
		*(int*)e = 0;
	}

	[DebuggerStepThrough]
	[SecuritySafeCritical]
	internal static unsafe zm* AllocDrawingSyncCompoundHandle(zm* e)
	{
		IntPtr value = (nint)GCHandle.Alloc(null);
		*(int*)e = (int)value.ToPointer();
		return e;
	}

	[SecuritySafeCritical]
	internal static unsafe ImportCiscoConfigSetXMLWrapper GetImportConfigSetWrapper(zn* e)
	{
		IntPtr address = new IntPtr(*(int*)e);
		GCHandle gCHandle = (GCHandle)address;
		return (ImportCiscoConfigSetXMLWrapper)gCHandle.Target;
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal static unsafe zn* SetImportConfigSetWrapper(zn* e, ImportCiscoConfigSetXMLWrapper t)
	{
		IntPtr address = new IntPtr(*(int*)e);
		GCHandle gCHandle = (GCHandle)address;
		gCHandle.Target = t;
		return e;
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal static unsafe void FreeImportConfigSetWrapperHandle(zn* e)
	{
		IntPtr address = new IntPtr(*(int*)e);
		GCHandle gCHandle = (GCHandle)address;
		gCHandle.Free();
		*(int*)e = 0;
	}

	internal static unsafe zn* AllocImportConfigSetWrapperHandle(zn* e, ImportCiscoConfigSetXMLWrapper t)
	{
		// Unlike the other Alloc helpers, the target is set at allocation time.
		IntPtr value = (nint)GCHandle.Alloc(t);
		*(int*)e = (int)value.ToPointer();
		return e;
	}

	internal static unsafe OutputDeviceRoot* AssignDevice(OutputDeviceRoot* e, OutputDeviceRoot* r)
	{
		Device device;
		// Both slots end up referring to the same Device object, and each handle still needs its
		// own Free.
		IntPtr address = new IntPtr(*(int*)e);
		GCHandle gCHandle = (GCHandle)address;
		device = GetDevice(r);
		gCHandle.Target = (object)device;
		return e;
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal static unsafe void FreeDeviceHandle(OutputDeviceRoot* e)
	{
		IntPtr address = new IntPtr(*(int*)e);
		GCHandle gCHandle = (GCHandle)address;
		gCHandle.Free();
		*(int*)e = 0;
	}

	[SecuritySafeCritical]
	[DebuggerStepThrough]
	internal static unsafe OutputDeviceRoot* AllocDeviceHandle(OutputDeviceRoot* e)
	{
		IntPtr value = (nint)GCHandle.Alloc(null);
		*(int*)e = (int)value.ToPointer();
		return e;
	}

	[SecuritySafeCritical]
	internal static unsafe UploadResultContext GetUploadResultContext(zp* e)
	{
		IntPtr address = new IntPtr(*(int*)e);
		GCHandle gCHandle = (GCHandle)address;
		return (UploadResultContext)gCHandle.Target;
	}

	[SecuritySafeCritical]
	internal static unsafe UploadResultContext GetUploadResultContextConst(zp* e)
	{
		// Identical to GetUploadResultContext; both read the same Target.
		IntPtr address = new IntPtr(*(int*)e);
		GCHandle gCHandle = (GCHandle)address;
		return (UploadResultContext)gCHandle.Target;
	}

	[SecuritySafeCritical]
	internal static unsafe GetConfigSetServiceResponse GetConfigSetResponse(yh* e)
	{
		IntPtr address = new IntPtr(*(int*)e);
		GCHandle gCHandle = (GCHandle)address;
		return (GetConfigSetServiceResponse)gCHandle.Target;
	}

	[SecuritySafeCritical]
	internal static unsafe GetConfigSetServiceResponse GetConfigSetResponseConst(yh* e)
	{
		IntPtr address = new IntPtr(*(int*)e);
		GCHandle gCHandle = (GCHandle)address;
		return (GetConfigSetServiceResponse)gCHandle.Target;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal static unsafe yh* SetConfigSetResponse(yh* e, GetConfigSetServiceResponse t)
	{
		IntPtr address = new IntPtr(*(int*)e);
		GCHandle gCHandle = (GCHandle)address;
		gCHandle.Target = t;
		return e;
	}

	[SecuritySafeCritical]
	internal static unsafe ConfigurationEngine GetConfigurationEngine(zq* e)
	{
		IntPtr address = new IntPtr(*(int*)e);
		GCHandle gCHandle = (GCHandle)address;
		return (ConfigurationEngine)gCHandle.Target;
	}

	[SecuritySafeCritical]
	internal static unsafe ConfigurationEngine GetConfigurationEngineConst(zq* e)
	{
		IntPtr address = new IntPtr(*(int*)e);
		GCHandle gCHandle = (GCHandle)address;
		return (ConfigurationEngine)gCHandle.Target;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal static unsafe zq* SetConfigurationEngine(zq* e, ConfigurationEngine t)
	{
		IntPtr address = new IntPtr(*(int*)e);
		GCHandle gCHandle = (GCHandle)address;
		gCHandle.Target = t;
		return e;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal static unsafe void FreeConfigurationEngineHandle(zq* e)
	{
		IntPtr address = new IntPtr(*(int*)e);
		GCHandle gCHandle = (GCHandle)address;
		gCHandle.Free();
		*(int*)e = 0;
	}

	[DebuggerStepThrough]
	[SecuritySafeCritical]
	internal static unsafe zq* AllocConfigurationEngineHandle(zq* e)
	{
		IntPtr value = (nint)GCHandle.Alloc(null);
		*(int*)e = (int)value.ToPointer();
		return e;
	}

	[SecuritySafeCritical]
	internal static unsafe ConfigSetRequestParam GetConfigSetRequestParam(zr* e)
	{
		IntPtr address = new IntPtr(*(int*)e);
		GCHandle gCHandle = (GCHandle)address;
		return (ConfigSetRequestParam)gCHandle.Target;
	}

	[SecuritySafeCritical]
	internal static unsafe IntemidiateState GetIntermediateState(zs* e)
	{
		IntPtr address = new IntPtr(*(int*)e);
		GCHandle gCHandle = (GCHandle)address;
		return (IntemidiateState)gCHandle.Target;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal static unsafe zs* SetIntermediateState(zs* e, IntemidiateState t)
	{
		IntPtr address = new IntPtr(*(int*)e);
		GCHandle gCHandle = (GCHandle)address;
		gCHandle.Target = t;
		return e;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool StringsEqual(eh* str1, eh* str2)
	{
		// True when Compare returns 0 for str1 against the characters of str2.
		return Compare(str1, GetString((gh*)str2)) == 0;
	}

	[SecuritySafeCritical]
	internal static unsafe Device GetDevice(OutputDeviceRoot* e)
	{
		IntPtr address = new IntPtr(*(int*)e);
		GCHandle gCHandle = (GCHandle)address;
		return (Device)gCHandle.Target;
	}

	internal static unsafe int GetCount(zi* e)
	{
		// The element count is kept at offset 12.
		return *(int*)((nint)e + 12);
	}

	internal static unsafe __POSITION* GetStartPosition(zi* e)
	{
		int num = 0;
		// Returns null for an empty collection and the all-ones value ~0 otherwise; the result
		// only tells empty from non-empty and carries no node address.
		if (*(int*)((nint)e + 12) != 0)
		{
			num = ~num;
		}
		return (__POSITION*)num;
	}

	internal static unsafe int IsEmpty(abb* e)
	{
		// 1 when the count at offset 12 is 0.
		return (*(int*)((nint)e + 12) == 0) ? 1 : 0;
	}

	internal static unsafe __POSITION* GetStartPosition(abb* e)
	{
		int num = 0;
		if (*(int*)((nint)e + 12) != 0)
		{
			num = ~num;
		}
		return (__POSITION*)num;
	}

	internal static unsafe int IsEmpty(abc* e)
	{
		return (*(int*)((nint)e + 12) == 0) ? 1 : 0;
	}

	internal static unsafe void SetAt(dh* e, NXISafePtr* key, NXISafePtr* newValue)
	{
		// Looks up or creates the slot for key and assigns newValue to it.
		op_Assign(op_Subscript(e, key), newValue);
	}

	internal static unsafe __POSITION* GetStartPosition(dh* e)
	{
		int num = 0;
		if (*(int*)((nint)e + 12) != 0)
		{
			num = ~num;
		}
		return (__POSITION*)num;
	}

	internal static unsafe void AddTailList(ha* e, ha* pNewList)
	{
		// A null source list raises the invalid-argument exception before any node is read.
		if (pNewList == null)
		{
			AfxThrowInvalidArgException();
		}
		// Walks from the head stored at offset 4; each node's first int links to the next node.
		for (__POSITION* ptr = (__POSITION*)(*(int*)((nint)pNewList + 4)); ptr != null; )
		{
			ha.CNode* ptr2 = (ha.CNode*)ptr;
			// The next link is read before AddTail, and the data at node+8 is appended to the
			// target list.
			ptr = (__POSITION*)(*(int*)ptr);
			AddTail(e, (NreDevice**)((nint)ptr2 + 8));
		}
	}
}
