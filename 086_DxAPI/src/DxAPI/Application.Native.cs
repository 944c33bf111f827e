using System;
using System.IO;
using System.Runtime.InteropServices;
using NreAPI;

namespace DxAPI;

/// <summary>
/// The other half of Application: the host's project commands DxAPI passes on (open, save, replace a
/// device or component, run a report, currency, template export), its folders, and its favourites.
/// </summary>
public partial class Application
{
	/// <summary>The folder the host program runs from.</summary>
	public string AppPath => Module1.GApp_GetAppPath();

	/// <summary>The Cisco price list database in the user's application data.</summary>
	public static string CiscoPricesDbFilePath => $"{Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData)}\\{"Solbetia\\DesignXpert\\CiscoPriceList\\CiscoPrices.mdb"}";

	/// <summary>Opens a project file and makes it the active project; null when it cannot be opened.</summary>
	public static unsafe Project? OpenProjectEx(string projectFilePath, [MarshalAs(UnmanagedType.U1)] bool readOnly)
	{
		NXIProject* project = Module1.NXIProject_Open(projectFilePath, readOnly);
		return project == null ? null : new Project(project);
	}

	/// <summary>Saves the project to its file; false for a project no longer open or opened read-only.</summary>
	[return: MarshalAs(UnmanagedType.U1)]
	public unsafe bool SaveProject(Project project)
	{
		NXIProject* p = project == null ? null : project.GetNXIProject();
		return p != null && Module1.NXIProject_Save(p);
	}

	/// <summary>Saves the project with its extended data; bCanceled tells whether the user cancelled (never here).</summary>
	[return: MarshalAs(UnmanagedType.U1)]
	public bool SaveProjectExtBi(Project project, ref ValueType bCanceled)
	{
		bCanceled = false;
		return SaveProjectExtBi(project);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	public bool SaveProjectExtBi(Project project)
	{
		return SaveProject(project);
	}

	/// <summary>
	/// Replaces the device placed with that graphics id by a device of the target product; false when
	/// there is no such device or product, or the project is protected.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	public static bool ReplaceDevice(int srcDevGraphicsID, int targetDevProducrID, [MarshalAs(UnmanagedType.U1)] bool bAllowOnAdd)
	{
		return Module1.NXIProject_ReplaceDevice(srcDevGraphicsID, targetDevProducrID, false);
	}

	/// <summary>Replaces a component (a device inside another) by one of the target product.</summary>
	[return: MarshalAs(UnmanagedType.U1)]
	public static bool ReplaceComponent(int ProductInstanceID, int targetDevProducrID, [MarshalAs(UnmanagedType.U1)] bool bAllowOnAdd)
	{
		return Module1.NXIProject_ReplaceDevice(ProductInstanceID, targetDevProducrID, true);
	}

	/// <summary>
	/// Runs the report the definition describes over the range, into the folder; OutputFile is the
	/// report written, ErrMsg why it failed.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	private static unsafe bool RunReportInternal(string xml, string FolderName, ref string OutputFile, int bSilent, ref string ErrMsg, REPORT_RANGE_CLR reportRange)
	{
		int range = 0;
		ConvertToCppReportRange(reportRange, (Report_Range*)&range);
		string output;
		string error;
		bool result = Module1.CMainFrame_RunReport(xml, FolderName, range, out output, out error);
		OutputFile = output ?? OutputFile;
		ErrMsg = error ?? string.Empty;
		return result;
	}

	/// <summary>
	/// Opens the configuration dialog of a device and tells whether it was configured. The host has
	/// no dialog to show in service mode, so nothing is configured.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	public static bool InvokeConfigurationDlgWithStatus(Device device, [MarshalAs(UnmanagedType.U1)] bool bNotToCheckCCWForProj)
	{
		if (device == null || IsDxServiceMode)
		{
			return false;
		}
		return Module1.CMainFrame_ConfigureDevice(device.GetDeviceIndex());
	}

	/// <summary>Sets the currency prices are shown in ("" for the price list's own).</summary>
	[return: MarshalAs(UnmanagedType.U1)]
	public static bool SetCurrency(string currency)
	{
		return Module1.GApp_SetCurrency(currency);
	}

	/// <summary>Exports a report template as XML; outputFilePath names the file written.</summary>
	[return: MarshalAs(UnmanagedType.U1)]
	public static bool GetXmlBasedTemplate(string templateFilePath, ref string outputFilePath)
	{
		if (string.IsNullOrEmpty(templateFilePath) || !File.Exists(templateFilePath))
		{
			return false;
		}
		if (string.IsNullOrEmpty(outputFilePath))
		{
			outputFilePath = Path.ChangeExtension(templateFilePath, ".xml");
		}
		return Module1.GApp_ExportTemplate(templateFilePath, outputFilePath);
	}

	/// <summary>The library folders the library filter leaves shown, as a list of ids.</summary>
	public string GetFilteredFolders(ref bool IncludeFolderIDs)
	{
		return Module1.GApp_GetFilteredFolders(ref IncludeFolderIDs);
	}

	/// <summary>Removes the device from the favourites tree.</summary>
	public unsafe void RemoveFromFavorites(FavoritesDevice device)
	{
		GProjectTree* tree = GetFavoritesTree();
		if (tree != null && device != null)
		{
			Module1.GProjectTree_RemoveFavorite(tree, device.ProjectPath, device.InstanceId);
		}
	}

	/// <summary>The GUID the host gives a project id: the number in the GUID's first field, the rest zero.</summary>
	public static Guid ConvertIntToGUID(int num)
	{
		return new Guid(num, 0, 0, new byte[8]);
	}
}
