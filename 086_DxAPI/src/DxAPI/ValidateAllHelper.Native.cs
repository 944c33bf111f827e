using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;
using DxAPI;
using NreAPI;

/// <summary>The other half of ValidateAllHelper: the list of devices a "validate all" run shows.</summary>
public partial class ValidateAllHelper
{
	/// <summary>
	/// Builds the validation items of a scope (0 the whole project, 1 the active drawing): one per
	/// device placed on a drawing, with its name, a hash of its configuration (its components), its
	/// catalog number, vendor, validation attribute (empty until validated) and quantity. False when
	/// the scope holds no device.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	public bool CreateValidationItems(int scope)
	{
		m_scope = scope;
		m_validationItems = new List<ValidateAllItem>();
		DxAPI.Application app = DxAPI.Application.ActiveApplication;
		List<Device> devices = new List<Device>();
		if (scope == 1)
		{
			Drawing drawing = app.ActiveDrawing;
			if (drawing != null)
			{
				devices.AddRange(drawing.GetShapeList(Layer.DXAPI_LAYER_FOREGROUND).OfType<DeviceShape>().Select(s => s.GetDevice()).Where(d => d != null));
			}
		}
		else if (app.ActiveProject != null)
		{
			devices.AddRange(app.ActiveProject.InvokeDeviceListMethod(1, collection => collection.ToList()));
		}
		foreach (Device device in devices)
		{
			string catalogNumber = Convert.ToString(device.GetPropertyValue("CatalogNumber"));
			string lastValidation = device.GetAttribute("LastValidationTime")?.Value as string;
			m_validationItems.Add(new ValidateAllItem(device.DeviceName, ConfigurationHashCode(device), catalogNumber,
				Convert.ToString(device.GetPropertyValue("Vendor")), lastValidation ?? string.Empty,
				device.GetDeviceIndex().ToString(), lastValidation, device.GetIntAccumulatedQuantityForBOM()));
		}
		return m_validationItems.Count > 0;
	}

	/// <summary>A hash of the catalog numbers of the device and its components, in tree order.</summary>
	private static string ConfigurationHashCode(Device device)
	{
		StringBuilder text = new StringBuilder(Convert.ToString(device.GetPropertyValue("CatalogNumber")));
		foreach (object son in device.GetSons(true))
		{
			text.Append('/').Append(Convert.ToString(((Device)son).GetPropertyValue("CatalogNumber")));
		}
		using (MD5 md5 = MD5.Create())
		{
			return BitConverter.ToString(md5.ComputeHash(Encoding.UTF8.GetBytes(text.ToString()))).Replace("-", "");
		}
	}
}
