/*
 * Edits a rack's configuration in a modal dialog and writes the edited BTU, PDU and removed
 * devices back through ref parameters. InvokeRackConfiguration calls LoadRackData to read the rack
 * unit count from the library database. It then picks the starting BTU and PDU text and shows the
 * window. After the window closes, it parses the view model's values back into the caller's
 * variables.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Windows;
using Solbetia.DX.DAL.Utils;
using Solbetia.WpfControls.Model.RackConfiguration;
using Solbetia.WpfControls.Resources;
using Solbetia.WpfControls.Utils;
using Solbetia.WpfControls.ViewModels.RackConfiguration;
using Solbetia.WpfControls.Views.RackConfiguration;

namespace Solbetia.WpfControls
{
	public class RackConfigurationBridge
	{
		public static bool InvokeRackConfiguration(long rackId, List<RackDeviceData> devicesList, string projectConnectionString, string libConnectionString, ref double btu, ref double pdu, ref List<RackDeviceData> removeItemsList)
		{
			// A null or empty connection string returns false before any database access and
			// leaves every ref parameter unchanged.
			if (string.IsNullOrEmpty(projectConnectionString) || string.IsNullOrEmpty(libConnectionString))
				return false;

			LoadRackData(rackId, projectConnectionString, libConnectionString, out var numRackSpaces, out var btuStr, out var pduStr);

			int bT = 0;
			int pd = 0;
			// TryParse yields 0 for empty or non-numeric text. LoadRackData leaves btuStr and
			// pduStr empty, so both parse to 0.
			int.TryParse(btuStr, out bT);
			int.TryParse(pduStr, out pd);

			// A zero parse falls back to the caller's value, truncated by the cast: btu 350.7
			// becomes "350".
			if (bT == 0) btuStr = ((int) btu).ToString();
			if (pd == 0) pduStr = ((int) pdu).ToString();

			RackConfigurationVm rackConfigurationVm = new RackConfigurationVm(rackId, devicesList, btuStr, pduStr, numRackSpaces);

			RackConfigurationWindow rackConfigurationWindow = new RackConfigurationWindow(rackConfigurationVm, Resource.IDS_RACK_CONFIGURATION_CAPTION);
            rackConfigurationWindow.ShowDialog();

            // These run even when the dialog was cancelled. Text that is not a number sets btu or
            // pdu to 0.
            double.TryParse(rackConfigurationVm.BTU, out btu);
            double.TryParse(rackConfigurationVm.PDU, out pdu);

            bool bResult = !rackConfigurationVm.Cancelled;

            // The caller's list is replaced by a new list of the same devices only on confirm with
            // at least one removal. Otherwise it is left as passed in.
            if (bResult && rackConfigurationVm.RemoveItemsList != null && rackConfigurationVm.RemoveItemsList.Count > 0)
            {
	            List<RackDeviceData> removeItemsListTmp = new List<RackDeviceData>();
	            rackConfigurationVm.RemoveItemsList.ForEach(dev =>
	            {
		            removeItemsListTmp.Add(dev);
	            });

	            removeItemsList = removeItemsListTmp;
            }
			return !rackConfigurationVm.Cancelled;

		}

		/// <summary>
		/// Reads the single "No. of rack units" attribute for rackId. The btu and pdu outputs are
		/// set to empty strings and not assigned again.
		/// </summary>
		static bool LoadRackData(long rackId, string projectConnectionString, string libraryConnectionString, out string numRackSpaces, out string btu, out string pdu)
		{
			numRackSpaces = "";
			btu = "";
			pdu = "";

			if (string.IsNullOrEmpty(projectConnectionString) || string.IsNullOrEmpty(libraryConnectionString))
				return false;

			using (LibraryDbAccess libraryDbAccess = LibraryDbAccess.GetLibrary(libraryConnectionString))
			{
				string attrVal = string.Empty;

				List<long> devIdList = new List<long>() {rackId};
				List<string> attrNamesList = new List<string>() {"No. of rack units"};

				var dataTable = libraryDbAccess.GetProductsAttributeValueByName(devIdList, attrNamesList);

				// A null table still returns true, with numRackSpaces left empty.
				if (dataTable == null)
				{
					return true;
				}
				// If several rows come back, the last row's value wins; with no rows, the value
				// stays empty.
				dataTable.AsEnumerable().ToList().ForEach(row =>
				{
					attrVal =  row.Field<string>("ATTRIBUTE_VALUE");
				});

				numRackSpaces = attrVal;
			}

			return true;

		}



	}
}
