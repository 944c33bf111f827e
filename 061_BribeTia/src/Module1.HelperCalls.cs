/*
 * Bridges native, pointer-based helper calls to managed CCWMediator profile, upload and CORE
 * services, and returns each bool result to the native caller as 1 or 0. Many entry points first
 * build a ConfigSetRequestParam, either from the native order request or from the engine defaults.
 * Managed objects cross the boundary as GCHandle IntPtrs stored inside native structs, so
 * SetWrappedParam and ToIntermediateState read raw memory at fixed pointer-sized offsets.
 */
using System;
using System.Runtime.InteropServices;
using NreAPI;
using BeldeTia;
using BeldeTia.Contract;
using CCWMediator;
using Solbetia.CiscoCORE.Translator.Implementation;
using BribeTia;

internal static unsafe partial class Module1
{
	internal static int IsConfigUsingTCC(ElterixCCWHelperImpl* helper, ElterixOrderRequest* orderRequest)
	{
		// The helper pointer is not used here; the result depends only on the param built from the
		// order request.
		int bRet = CCWMediator.ProfileService.Is2Tier(
			(GenerateConfigSetRequestParam(orderRequest))) ? 1 : 0;
		return  bRet;
	}

	internal static int HasSupportCoreRestApi(ElterixCCWHelperImpl* helper)
	{
		ServerConfig serverInstance = ServerConfig.GetInstance();
		// If GetInstance yields null, core REST support is reported as 0, the same as a disabled
		// flag.
		if (null != serverInstance)
		{
			return serverInstance.UseCCWCoreSupport ? 1 : 0;
		}

		return 0;
	}

	internal static void Callback1(string str, ref bool bCanceled)
	{
		// The registered callback is read once into a local, so the null check and the call use
		// the same delegate; with none registered, bCanceled keeps the caller's value.
		ElterixAPI.ProgressCallbackMethod.MethodStruct pCB = ElterixAPI.ProgressCallbackMethod.CallbackMethod;

		if (pCB != null)
		{
			pCB(str, ref bCanceled);
		}
	}

	internal static void InitParamWrapper(ParamWrapper* wrapper, ElterixOrderRequest* orderRequest)
	{
		SetWrappedParam(wrapper, GenerateConfigSetRequestParam(orderRequest));
	}

	internal static void InitParamWrapper(ParamWrapper* wrapper, ElterixOrderRequest* orderRequest, int bTakePL)
	{
		ConfigSetRequestParam p = GenerateConfigSetRequestParam(orderRequest);
		// When bTakePL is nonzero, the generated price list info replaces the param's own; a null
		// param is still stored in the wrapper.
		if (bTakePL != 0 && null != p)
			p.PriceListInfo = GeneratePLInfo();

		SetWrappedParam(wrapper, p);
	}

	private static void SetWrappedParam(ParamWrapper* wrapper, ConfigSetRequestParam param)
	{
		// The wrapper's first pointer-sized field must already hold an allocated GCHandle;
		// FromIntPtr throws on a zero value. Only the handle's target is swapped, so the native
		// side keeps the same handle.
		GCHandle handle = GCHandle.FromIntPtr(*(IntPtr*)wrapper);
		handle.Target = param;
	}

	internal static UploadServiceInputParam CreateUploadServiceInputParam()
	{
		return new UploadServiceInputParam();
	}

	internal static int GetPriceListXML(ElterixCCWHelperImpl* helper, char* filePathToSave, ElterixOrderRequest* pOrderRequest, int bInvalidateAllCache, ElterixOrderResponse* response)
	{
		ConfigSetRequestParam p = GenerateConfigSetRequestParam(pOrderRequest);
		if (null == p)
			return 0;

		// filePathToSave is read as a null-terminated UTF-16 string.
		string filePath = new string(filePathToSave);

		return CCWMediator.ProfileService.GetPriceListXML(p, filePath, bInvalidateAllCache != 0) ? 1 : 0;
	}

	internal static void SetupUserProfile(ElterixCCWHelperImpl* helper)
	{
		ConfigSetRequestParam p = ParamsExplorer.GetDefaultConfigSetRequestParam();
		// The asynchronous profile start is skipped when there is no default param or it has no
		// user name.
		if (null == p || System.String.IsNullOrEmpty(p.UserName))
			return;

		CCWMediator.ProfileService.StartAsync(p);
	}

	internal static int HasDiscountViolation(ElterixCCWHelperImpl* helper, ElterixCCWIntermidateState* state)
	{
		byte* intermediateObject = (byte*)state->IntermediateObject;
		if (null == intermediateObject)
			return 0;
		IntemidiateState stateObj = ToIntermediateState(intermediateObject);
		if (null == stateObj)
			return 0;
		return CCWMediator.UploadService.HasDiscountViolation(stateObj) ? 1 : 0;
	}

	private static IntemidiateState ToIntermediateState(byte* intermediateObject)
	{
		// The GCHandle IntPtr sits in the second pointer-sized slot, at offset 8 on 64-bit or 4 on
		// 32-bit. If the handle's target is not an IntemidiateState, the cast throws.
		IntPtr handle = *(IntPtr*)(intermediateObject + sizeof(IntPtr));
		return (IntemidiateState)GCHandle.FromIntPtr(handle).Target;
	}

	internal static int IsPartNumberSupportedEx(ElterixCCWHelperImpl* helper, char* partNum)
	{
		ConfigSetRequestParam p = null;
		ICommunicator ipCommunicator = null;

		ParamsExplorer.GetCCWParamsFromEngine(ref p, ref ipCommunicator);
		// The price list ID comes from the engine's param when it carries PriceListInfo; otherwise
		// the device's vendor price list ID for 88 is used.
		int nPLIDUsed = null != p && null != p.PriceListInfo ? p.PriceListInfo.PLID : NreAPI.Device.GetVendorPriceListID(88);

		return CCWMediator.COREInvoker.IsPartNumberSupportedEx(new string(partNum), nPLIDUsed, ipCommunicator) ? 1 : 0;
	}

	internal static int LoadLocations(ElterixCCWHelperImpl* helper, ElterixDeviceList* devList)
	{
		// This always reports success, whatever the overload does with the null second argument.
		LoadLocations(devList, null);

		return 1;
	}

	internal static int GenerateXMLFile(ElterixCCWHelperImpl* helper, ElterixDeviceList* devList, ATL.CString* filePath)
	{
		UploadServiceInputParam param = GenerateParamForXML(devList);
		if (null == param)
			return 0;

		// The ATL.CString's first field is dereferenced as a char pointer to its text.
		return UploadService.GenerateXMLFile(param, new string(*(char**)filePath)) ? 1 : 0;
	}

	internal static void CopyLocationInfo(ElterixCCWHelperImpl* helper, ElterixDevice* pSrc, ElterixDevice* pDest)
	{
		if (pSrc == null || pDest == null)
			return;

		// Get away location set
		Variable srcVariable = NreAPI.Device.GetVariableByPtr(pSrc, false);
		if (srcVariable == null)
			return;
		// The location set object is copied by reference under the same key, and only when the
		// source has one.
		object var = srcVariable[".CCWLocationSet"];
		if (var != null)
		{
			Variable destVariable = NreAPI.Device.GetVariableByPtr(pDest, true);
			if (destVariable != null)
				destVariable[".CCWLocationSet"] = var;
		}
	}

	internal static int IsMissingBillToSite(ElterixCCWHelperImpl* helper, [MarshalAs(UnmanagedType.U1)] bool bAsyncOrCached)
	{
		ConfigSetRequestParam p = ParamsExplorer.GetDefaultConfigSetRequestParam();
		if (null == p)
			return 0;

		UserProfileResponse profile;
		if (bAsyncOrCached)
		{
			profile = CCWMediator.ProfileService.GetUserProfileAsyncOrCached(p);
		}
		else
		{
			profile = CCWMediator.ProfileService.GetUserProfile(p);
		}

		// A null profile reports 0, the same result as a profile whose sites are set.
		if (null == profile)
			return 0;

		// Now check whether the BillTo/ShipTo Site was set
		return BeldeTia.Contract.Extensions.MissingBillToSite(profile) ? 1 : 0;
	}
}
