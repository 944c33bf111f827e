using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Xml.Serialization;
using WinRectangle = System.Drawing.Rectangle;

/// <summary>
/// This module contains implementations of the various native APIs, using the CCW
/// design central/NRE API.
/// </summary>
static partial class Module1
{
	internal static unsafe GApp* GetTheApp()
	{
		return (GApp*)AfxGetModuleState()->m_pCurrentWinApp;
	}

	/// <summary>
	/// This method fills the results with the attribute values of the passed-in device.
	/// </summary>
	internal static void FillDeviceInfo(NreAPI.Device device, System.Collections.Generic.List<string> attrList, ref System.Collections.Generic.Dictionary<string, string> results)
	{
		object attrValue;
		string attrString;
		double bomPrice;
		int numPortsByStdFamily;
		int vendorId;
		int intQuantity;

		if (attrList != null) {
			System.Collections.Generic.List<string>.Enumerator attrEnumerator = attrList.GetEnumerator();
			if (attrEnumerator.MoveNext()) {
				do {
					attrString = attrEnumerator.Current;
					{
						attrValue = device.GetAttribute(attrString).Value;
						// Attributes whose value is null or renders as an empty string are
						// skipped, so an entry already in results under that key keeps its old
						// value.
						if (attrValue != null && !string.IsNullOrEmpty(attrValue.ToString())) {
							results[attrString] = attrValue.ToString();
						}
					}
				} while (attrEnumerator.MoveNext());
			}
		}
		//  Since DeviceName attribute is Reserved, we must call the non-attr version here...
		results["DeviceName"] = device.DeviceName;
		// These fixed keys are written after the attribute loop, so they overwrite any requested
		// attribute with the same name.
		intQuantity = device.GetIntAccumulatedQuantityForBOM();
		results["Quantity"] = intQuantity.ToString();
		vendorId = device.VendorID;
		results["VendorId"] = vendorId.ToString();
		string lastValidationTime = device.GetAttribute("LastValidationTime")?.Value as string;
		results["LastValidationTime"] = lastValidationTime;
		// A non-empty LastValidationTime counts as "Valid"; null or empty gives "Invalid".
		if (lastValidationTime != null && lastValidationTime != string.Empty) {
			results["ValidationStatus"] = "Valid";
		} else {
			results["ValidationStatus"] = "Invalid";
		}
		numPortsByStdFamily = device.GetNumOfPortsbyStandardFamily("LAN", true);
		results["NumOfPortsbyStandardFamily"] = numPortsByStdFamily.ToString();
		bomPrice = device.GetBOMPrice();
		// ToString uses the current culture, so the decimal separator depends on the machine's
		// locale.
		results["BomPrice"] = bomPrice.ToString();

	}

	/// <summary>
	/// This function takes a list of attributes to search for, along with a generic device and
	/// fills the dictionary with the entries.
	/// </summary>
	/// <param name="device">The NreApi.Device to query for the requested values</param>
	/// <param name="attrList">The list of attributes to retrieve values for</param>
	/// <param name="results">The values returned from querying the device</param>
	/// <returns>Always True</returns>
	internal static bool CollectDeviceInfoInternal(NreAPI.Device device, System.Collections.Generic.List<string> attrList, ref System.Collections.Generic.Dictionary<string, string> results)
	{
		if (device != null) {
			// Replaces the caller's dictionary only when a device is given; with a null device the
			// caller's dictionary is left as passed in, yet true is still returned.
			results = new System.Collections.Generic.Dictionary<string, string>();
			FillDeviceInfo(device, attrList, ref results);
		}
		return true;
	}
	//================================================================================================================================
	/// <summary>
	/// This function converts a DXAPI.Layer value to a GListId value (as defined in the DXLIcenses.cpp file in CCW).
	/// *bViolation is set to true when the layer is unknown or has no matching list.
	/// </summary>
	internal static unsafe GListId ConverToCPPLayer(DxAPI.Layer layer, bool* bViolation)
	{
		*bViolation = true;
		// Starts as LIST_FOREGROUND with *bViolation true, so an unknown layer returns
		// LIST_FOREGROUND and still reports a violation.
		GListId listId = GListId.LIST_FOREGROUND;
		if (layer == DxAPI.Layer.DXAPI_LAYER_UNKNOWN) {
			return listId;
		} else {
			*bViolation = false;
			if (layer == DxAPI.Layer.DXAPI_LAYER_FOREGROUND) {
				listId = GListId.LIST_FOREGROUND;
			} else if (layer == DxAPI.Layer.DXAPI_LAYER_PHYSICAL) {
				listId = GListId.LIST_ROOT;
			} else if (layer == DxAPI.Layer.DXAPI_LAYER_VIRTUAL) {
				listId = GListId.LIST_BACKGROUND;
			} else {
				*bViolation = true;
			}
			// An unmatched, non-unknown layer falls through with *bViolation set back to true and
			// listId still LIST_FOREGROUND.
			return listId;
		}
	}
}
