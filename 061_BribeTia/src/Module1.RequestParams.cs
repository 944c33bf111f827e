using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using NreAPI;
using BeldeTia;
using BeldeTia.Contract;
using CCWMediator;
using BribeTia;

internal static unsafe partial class Module1
{
	private static bool initialized;

	/// <summary>
	/// The module's start (run once): makes the communicator cache that every order request shares.
	/// </summary>
	internal static void Initializer()
	{
		if (initialized)
			return;
		initialized = true;
		ElterixCommuicatorCacheImpl.GetGlobal();
	}

	/// <summary>
	/// The request parameters of an order: those the order's request holds, else the engine's
	/// default ones, with the application's logger and the shared communicator cache attached.
	/// Null when there are none.
	/// </summary>
	internal static ConfigSetRequestParam GenerateConfigSetRequestParam(ElterixOrderRequest* orderRequest)
	{
		ConfigSetRequestParam p = null;
		if (orderRequest != null && orderRequest->Handle != IntPtr.Zero)
			p = GCHandle.FromIntPtr(orderRequest->Handle).Target as ConfigSetRequestParam;
		if (null == p)
			p = ParamsExplorer.GetDefaultConfigSetRequestParam();
		if (null == p)
			return null;
		if (null == p.AppLogger)
			p.AppLogger = new AppLoggerImpl();
		if (null == p.CommunicatorCache)
			p.CommunicatorCache = ElterixCommuicatorCacheImpl.GetGlobal();
		return p;
	}

	/// <summary>The price list the host prices Cisco devices with (vendor 88).</summary>
	internal static PriceListInfo GeneratePLInfo()
	{
		return new PriceListInfo() { PLID = NreAPI.Device.GetVendorPriceListID(88) };
	}

	/// <summary>The upload parameters for an XML export of the listed devices; null when there are none.</summary>
	internal static UploadServiceInputParam GenerateParamForXML(ElterixDeviceList* devList)
	{
		List<NreAPI.Device> devices = DeviceList(devList);
		ConfigSetRequestParam p = GenerateConfigSetRequestParam(null);
		if (null == devices || devices.Count == 0 || null == p)
			return null;
		UploadServiceInputParam param = CreateUploadServiceInputParam();
		param.ConfigSetRequestParam = p;
		param.DeviceList = devices;
		return param;
	}

	/// <summary>
	/// Gives each listed device without CCW locations of its own a location set: the one given,
	/// else the project's. False when there is no list.
	/// </summary>
	internal static bool LoadLocations(ElterixDeviceList* devList, CCWLocationSet locationSet)
	{
		List<NreAPI.Device> devices = DeviceList(devList);
		if (null == devices)
			return false;
		if (null == locationSet)
		{
			NreAPI.Device.LoadLocations(devices);
			return true;
		}
		foreach (NreAPI.Device dev in devices.Where(cur => cur != null))
		{
			Variable variable = dev.Variable;
			if (variable != null && variable[".CCWLocationSet"] == null)
				variable[".CCWLocationSet"] = locationSet;
		}
		return true;
	}
}
