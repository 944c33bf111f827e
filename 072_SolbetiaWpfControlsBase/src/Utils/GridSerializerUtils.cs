/*
 * Saves and restores a grid control's layout as an XML file for each grid and each Windows user,
 * under the roaming application data folder. Both public methods build the path from the grid's
 * Name through GetUserFileSettingFullPath. A layout saved with a given bAdvisors flag is therefore
 * found only when loading with the same flag. Failures are logged and reported as false instead of
 * being thrown.
 */
using DevExpress.Xpf.Grid;
using JalreTix;
using System;
using System.IO;
using System.Text;

namespace Solbetia.WpfControls.Base.Utils
{
	public static class GridSerializerUtils
	{
		private const string FOLDER_TO_SAVE_SERIALIZATION_ADVISOR = @"Solbetia\DesignXpert\AdvisorSerialization\";
		private const string FOLDER_TO_SAVE_SERIALIZATION_DX = @"Solbetia\DesignXpert\PREFERENCES\";
		private const string EXTENSION_FOR_SERIALIZATION = ".XML";

		/// <summary>
		/// Builds the path under the roaming application data folder, for example grid "Orders" and
		/// user "ana" give ...\Solbetia\DesignXpert\PREFERENCES\Orders_ana.XML. Advisor layouts go
		/// to a separate folder so they never overwrite the standard ones.
		/// </summary>
		private static string GetUserFileSettingFullPath(string gridName, bool bAdvisors = false)
		{
			StringBuilder sb = null;
			if( !bAdvisors)
				sb = new StringBuilder(FOLDER_TO_SAVE_SERIALIZATION_DX);
			else
				sb = new StringBuilder(FOLDER_TO_SAVE_SERIALIZATION_ADVISOR);
			// Grids with the same Name, or with an empty Name, share one file per user.
			sb.Append(gridName).Append("_").Append(Environment.UserName);
			string strAppData = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
			return Path.Combine(strAppData, sb + EXTENSION_FOR_SERIALIZATION);
		}

		/// <summary>
		/// Returns true only after the layout has been written. Returns false for a null grid, an
		/// unresolvable directory or any exception.
		/// </summary>
		public static bool SaveGridSerializationToXml(GridDataControlBase pGridControl, bool bAdvisors = false)
		{
			if (pGridControl == null)
				return false;
			try
			{
				string nombreArchivo = GetUserFileSettingFullPath(pGridControl.Name, bAdvisors);
				string dirName = Path.GetDirectoryName(nombreArchivo);
				if (string.IsNullOrEmpty(dirName))
					return false;
				// Creates the whole nested folder chain and does nothing when it already exists,
				// so the first save succeeds.
				Directory.CreateDirectory(dirName);

				pGridControl.SaveLayoutToXml(nombreArchivo);
			}
			catch (Exception e)
			{
				ElterixLogger.Instance.DefaultLogger.WriteError("GridSerializerUtils.SaveGridSerializationToXml", e);
				return false;
			}
			return true;
		}

		public static bool LoadGridSerializationFromXml(GridDataControlBase pGridControl, DevExpress.Xpf.Grid.GridSortInfoCollection pCollectionDefaultSort = null, bool bAdvisors = false)
		{
			if (pGridControl == null)
				return false;
			try
			{
				var nombreArchivo = GetUserFileSettingFullPath(pGridControl.Name, bAdvisors);
				// A missing file, for example before any save, leaves the grid's current layout as
				// it is and returns false.
				if (!File.Exists(nombreArchivo))
					return false;
				
				pGridControl.RestoreLayoutFromXml(nombreArchivo);
				// Forces a synchronous WPF layout pass, so the restored layout is measured and
				// arranged before the method returns.
				pGridControl.UpdateLayout();
			}
			catch (Exception e)
			{
				ElterixLogger.Instance.DefaultLogger.WriteError("GridSerializerUtils.LoadGridSerializationFromXml", e);
				return false;
			}
			return true;
		}
	}
}
