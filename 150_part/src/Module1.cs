/*
 * Connects native callers to managed connector objects, and holds the start-up and shutdown
 * support the C++ module needs. Each of the four connector families has a Create method that
 * allocates one 8-byte native object into a global slot, plus action methods. An action method
 * reads a GCHandle stored four bytes into that object and forwards the call with the native path
 * turned into a managed string. The Alloc, Set, Get and Free helpers manage those handle slots,
 * and the same pattern holds the load error message used by Initialize. Module start and unload go
 * through Initialize, Cleanup and DomainUnload, which share domainCount, while a reference-counted
 * lock guards the growable exit-callback lists filled by _atexit_helper.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.ConstrainedExecution;
using System.Security;
using System.Security.Permissions;
using System.Diagnostics;
using System.Threading;
using ATL;
using CrtImplementationDetails;
using ModuleLoadException = CrtImplementationDetails.ModuleLoadException;

internal partial class Module1
{
	/// <summary>
	/// Progress of vtable setup; ResetVtablesInitProgress puts it back to Progress.Before.
	/// FixedAddressValueType keeps this static value at one address for its lifetime, so native
	/// code can hold pointers to it.
	/// </summary>
	[FixedAddressValueType]
	internal static CrtImplementationDetails.Progress vtablesInitProgress;

	/// <summary>
	/// Set to 1 by the first DomainUnload that passes its check, through Interlocked.Exchange, so
	/// later unload events skip the teardown; ResetUninitialized clears it.
	/// </summary>
	[FixedAddressValueType]
	internal static int uninitialized;

	/// <summary>
	/// Progress of native initialization, reset to Progress.Before by ResetNativeInitProgress.
	/// </summary>
	[FixedAddressValueType]
	internal static CrtImplementationDetails.Progress nativeInitProgress;

	/// <summary>
	/// DomainUnload does nothing while this is 0, so teardown only runs once this has been set
	/// non-zero.
	/// </summary>
	[FixedAddressValueType]
	internal static int initialized;

	/// <summary>
	/// Progress of per-process initialization, reset to Progress.Before by
	/// ResetPerProcessInitProgress.
	/// </summary>
	[FixedAddressValueType]
	internal static CrtImplementationDetails.Progress perProcessInitProgress;

	/// <summary>
	/// Cleared by ResetIsDefaultDomain.
	/// </summary>
	[FixedAddressValueType]
	internal static bool isDefaultDomain;

	/// <summary>
	/// Progress of per-app-domain initialization, reset to Progress.Before by
	/// ResetPerAppDomainInitProgress.
	/// </summary>
	[FixedAddressValueType]
	internal static CrtImplementationDetails.Progress perAppDomainInitProgress;

	/// <summary>
	/// Encoded pointer to the next free slot of the per-domain exit list; it equals the begin
	/// pointer while the list is empty.
	/// </summary>
	[FixedAddressValueType]
	internal static unsafe delegate*<void>* __onexitend_app_domain;

	/// <summary>
	/// Holds a GCHandle as a raw pointer; GetLockHandle turns it back into a handle, and null means
	/// no lock object is stored.
	/// </summary>
	[FixedAddressValueType]
	internal static unsafe void* lockHandle;

	/// <summary>
	/// Number of AddLockRef calls not yet matched by RemoveLockRef; the lock object is released
	/// when it falls back to 0.
	/// </summary>
	[FixedAddressValueType]
	internal static int lockRefCount;

	/// <summary>
	/// Capacity of the per-domain exit list in 4-byte entries, starting at 32 for the 128-byte
	/// block from _initatexit_app_domain.
	/// </summary>
	[FixedAddressValueType]
	internal static uint __exit_list_size_app_domain;

	/// <summary>
	/// Encoded pointer to the first entry of the per-domain exit list; it must be passed through
	/// DecodePointer before use.
	/// </summary>
	[FixedAddressValueType]
	internal static unsafe delegate*<void>* __onexitbegin_app_domain;

	/// <summary>
	/// _atexit_helper uses this to recover the list pointers, which are only ever stored in encoded
	/// form.
	/// </summary>
	[DllImport("KERNEL32.dll", EntryPoint = "DecodePointer")]
	[SecurityCritical]
	[SuppressUnmanagedCodeSecurity]
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	public static extern unsafe void* DecodePointer(void* _Ptr);

	/// <summary>
	/// Encodes exit-list pointers before they are stored in the static fields, so a raw address is
	/// never kept there.
	/// </summary>
	[DllImport("KERNEL32.dll", EntryPoint = "EncodePointer")]
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	[SecurityCritical]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void* EncodePointer(void* _Ptr);

	[SuppressUnmanagedCodeSecurity]
	internal static unsafe partial void DestroyCloudConnectorBase(IElterixRalnoTor* self);

	[SuppressUnmanagedCodeSecurity]
	internal static unsafe partial IElterixRalnoTor* ConstructCloudConnectorBase(IElterixRalnoTor* self);

	[SuppressUnmanagedCodeSecurity]
	internal static unsafe partial char* GetStringChars(CSimpleStringT* str);

	/// <summary>
	/// Allocates native memory; the Create*Connector methods request 8 bytes and may receive null.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	internal static unsafe partial void* @new(uint size);

	[SuppressUnmanagedCodeSecurity]
	internal static unsafe partial void FreeBlock(void* block, uint size);

	/// <summary>
	/// Frees a block with its size; the Create*Connector methods call it with the same 8 bytes they
	/// allocated when construction does not complete.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	internal static unsafe partial void delete(void* block, uint size);

	[SuppressUnmanagedCodeSecurity]
	internal static unsafe partial void DestroyQuoteXpertConnectorBase(IElterixQuoteXpertConnector* self);

	[SuppressUnmanagedCodeSecurity]
	internal static unsafe partial IElterixQuoteXpertConnector* ConstructQuoteXpertConnectorBase(IElterixQuoteXpertConnector* self);

	[SuppressUnmanagedCodeSecurity]
	internal static unsafe partial void DestroySalesforceConnectorBase(IElterixSalesforceConnector* self);

	[SuppressUnmanagedCodeSecurity]
	internal static unsafe partial IElterixSalesforceConnector* ConstructSalesforceConnectorBase(IElterixSalesforceConnector* self);

	[SuppressUnmanagedCodeSecurity]
	internal static unsafe partial void DestroySharePointConnectorBase(IElterixSharePointConnector* self);

	[SuppressUnmanagedCodeSecurity]
	internal static unsafe partial IElterixSharePointConnector* ConstructSharePointConnectorBase(IElterixSharePointConnector* self);

	[SuppressUnmanagedCodeSecurity]
	internal static unsafe partial am* ConstructString(am* self, char* text);

	[SuppressUnmanagedCodeSecurity]
	internal static unsafe partial IAtlStringMgr* AfxGetStringManager();

	[SuppressUnmanagedCodeSecurity]
	internal static unsafe partial CSimpleStringT* ConstructStringWithManager(CSimpleStringT* self, IAtlStringMgr* manager);

	[SuppressUnmanagedCodeSecurity]
	internal static unsafe partial void DestroySimpleString(CSimpleStringT* self);

	[SuppressUnmanagedCodeSecurity]
	internal static unsafe partial void DestroyString(am* self);

	[SuppressUnmanagedCodeSecurity]
	internal static unsafe partial am* ConstructString(am* self, am* source);

	[SuppressUnmanagedCodeSecurity]
	internal static unsafe partial am* ConstructEmptyString(am* self);

	[SuppressUnmanagedCodeSecurity]
	internal static partial void AfxThrowMemoryException();

	/// <summary>
	/// CopyBstrValue uses this length in bytes, not characters, so the copy keeps the exact byte
	/// length of the source.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	internal static unsafe partial uint SysStringByteLen(char* bstr);

	[SuppressUnmanagedCodeSecurity]
	internal static partial void AfxThrowOleException(int hr);

	[SuppressUnmanagedCodeSecurity]
	internal static unsafe partial char* SysAllocStringByteLen(sbyte* source, uint length);

	/// <summary>
	/// Both variant copy helpers rely on this; a negative return is treated as failure.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	internal static unsafe partial int VariantCopy(tagVARIANT* destination, tagVARIANT* source);

	[SuppressUnmanagedCodeSecurity]
	internal static unsafe partial void* _getFiberPtrId();

	[SuppressUnmanagedCodeSecurity]
	internal static partial void _cexit();

	[SuppressUnmanagedCodeSecurity]
	internal static partial void Sleep(uint milliseconds);

	[SuppressUnmanagedCodeSecurity]
	internal static partial void abort();

	[SuppressUnmanagedCodeSecurity]
	internal static partial void __security_init_cookie();

	[SuppressUnmanagedCodeSecurity]
	internal static unsafe partial int __FrameUnwindFilter(_EXCEPTION_POINTERS* exceptionPointers);

	[SuppressUnmanagedCodeSecurity]
	internal static unsafe partial void** __current_exception_context();

	[SuppressUnmanagedCodeSecurity]
	internal static partial void terminate();

	[SuppressUnmanagedCodeSecurity]
	internal static unsafe partial void** __current_exception();

	/// <summary>
	/// Lazily creates the cloud connector and stores its address as an int in the cloudConnector
	/// slot. When the slot is already non-zero nothing is allocated, and the method returns 1 on
	/// every normal exit.
	/// </summary>
	internal static unsafe int CreateCloudConnector()
	{
		if (*(int*)cloudConnector == 0)
		{
			// The completed flag makes the finally block free this block only when
			// ConstructCloudConnector throws; the exception then propagates and the slot stays 0.
			ElterixRalnoTorImpl* ptr = (ElterixRalnoTorImpl*)@new(8u);
			bool completed = false;
			ElterixRalnoTorImpl* result;
			try
			{
				if (ptr != null)
				{
					result = ConstructCloudConnector(ptr);
					completed = true;
				}
				else
				{
					// When allocation returns null the slot is written with 0, so a later call
					// tries again.
					result = null;
					completed = true;
				}
			}
			finally
			{
				if (!completed)
				{
					delete(ptr, 8u);
				}
			}
			*(int*)cloudConnector = (int)result;
		}
		return 1;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool CloudUpload(ElterixRalnoTorImpl* s, int projectId, am* ecmXmlPath, int mainWindowHandle)
	{
		ElterixRalnoTorImpl* ptr = (ElterixRalnoTorImpl*)((nint)s + 4);
		if (CloudApiTarget((CloudApiRoot*)ptr) != null)
		{
			// GetStringChars supplies the native characters, and new string copies them into a
			// managed string before the call.
			return GetCloudApi((CloudApiRoot*)ptr).Upload(projectId, new string(GetStringChars((CSimpleStringT*)ecmXmlPath)), mainWindowHandle);
		}
		return false;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool CloudUploadSettings(ElterixRalnoTorImpl* s, int projectId, am* ecmXmlPath, int mainWindowHandle)
	{
		ElterixRalnoTorImpl* ptr = (ElterixRalnoTorImpl*)((nint)s + 4);
		if (CloudApiTarget((CloudApiRoot*)ptr) != null)
		{
			return GetCloudApi((CloudApiRoot*)ptr).UploadSettings(projectId, new string(GetStringChars((CSimpleStringT*)ecmXmlPath)), mainWindowHandle);
		}
		return false;
	}

	[SecuritySafeCritical]
	internal static unsafe ZenneLia.desktop.ecm.IDXRalnoTorAPI GetCloudApi(CloudApiRoot* s)
	{
		nint val = new IntPtr(*(void**)s);
		GCHandle gCHandle = (GCHandle)val;
		return (ZenneLia.desktop.ecm.IDXRalnoTorAPI)gCHandle.Target;
	}

	[SecuritySafeCritical]
	internal static unsafe ZenneLia.desktop.ecm.IDXRalnoTorAPI CloudApiTarget(CloudApiRoot* s)
	{
		nint val = new IntPtr(*(void**)s);
		GCHandle gCHandle = (GCHandle)val;
		return (ZenneLia.desktop.ecm.IDXRalnoTorAPI)gCHandle.Target;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal static unsafe CloudApiRoot* SetCloudApi(CloudApiRoot* s, ZenneLia.desktop.ecm.IDXRalnoTorAPI t)
	{
		nint val = new IntPtr(*(void**)s);
		GCHandle gCHandle = (GCHandle)val;
		gCHandle.Target = t;
		return s;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal static unsafe void FreeCloudApi(CloudApiRoot* s)
	{
		nint val = new IntPtr(*(void**)s);
		GCHandle gCHandle = (GCHandle)val;
		gCHandle.Free();
		*(void**)s = null;
	}

	[DebuggerStepThrough]
	[SecuritySafeCritical]
	internal static unsafe CloudApiRoot* AllocCloudApi(CloudApiRoot* s)
	{
		IntPtr val = (IntPtr)GCHandle.Alloc(null);
		*(void**)s = val.ToPointer();
		return s;
	}

	/// <summary>
	/// Same lazy, one-time creation as CreateCloudConnector, for the quoteXpertConnector slot: an
	/// 8-byte block is freed if construction throws, and a null allocation leaves the slot at 0.
	/// </summary>
	internal static unsafe int CreateQuoteXpertConnector()
	{
		if (*(int*)quoteXpertConnector == 0)
		{
			ElterixQuoteXpertConnectorImpl* ptr = (ElterixQuoteXpertConnectorImpl*)@new(8u);
			bool completed = false;
			ElterixQuoteXpertConnectorImpl* result;
			try
			{
				if (ptr != null)
				{
					result = ConstructQuoteXpertConnector(ptr);
					completed = true;
				}
				else
				{
					result = null;
					completed = true;
				}
			}
			finally
			{
				if (!completed)
				{
					delete(ptr, 8u);
				}
			}
			*(int*)quoteXpertConnector = (int)result;
		}
		return 1;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool QuoteXpertLogin(ElterixQuoteXpertConnectorImpl* s, int projectId, am* crmXmlPath, int mainWindowHandle)
	{
		ElterixQuoteXpertConnectorImpl* ptr = (ElterixQuoteXpertConnectorImpl*)((nint)s + 4);
		if (QuoteXpertApiTarget((QuoteXpertApiRoot*)ptr) != null)
		{
			return GetQuoteXpertApi((QuoteXpertApiRoot*)ptr).Login(projectId, new string(GetStringChars((CSimpleStringT*)crmXmlPath)), mainWindowHandle);
		}
		return false;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool QuoteXpertShowDetails(ElterixQuoteXpertConnectorImpl* s, int projectId, am* crmXmlPath, int mainWindowHandle)
	{
		ElterixQuoteXpertConnectorImpl* ptr = (ElterixQuoteXpertConnectorImpl*)((nint)s + 4);
		if (QuoteXpertApiTarget((QuoteXpertApiRoot*)ptr) != null)
		{
			return GetQuoteXpertApi((QuoteXpertApiRoot*)ptr).ShowDetails(projectId, new string(GetStringChars((CSimpleStringT*)crmXmlPath)), mainWindowHandle);
		}
		return false;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool QuoteXpertSynchronize(ElterixQuoteXpertConnectorImpl* s, int projectId, am* crmXmlPath, int mainWindowHandle)
	{
		ElterixQuoteXpertConnectorImpl* ptr = (ElterixQuoteXpertConnectorImpl*)((nint)s + 4);
		if (QuoteXpertApiTarget((QuoteXpertApiRoot*)ptr) != null)
		{
			return GetQuoteXpertApi((QuoteXpertApiRoot*)ptr).Synchronize(projectId, new string(GetStringChars((CSimpleStringT*)crmXmlPath)), mainWindowHandle);
		}
		return false;
	}

	[SecuritySafeCritical]
	internal static unsafe ZenneLia.desktop.crm.IDXQuoteXpertConnectorAPI GetQuoteXpertApi(QuoteXpertApiRoot* s)
	{
		nint val = new IntPtr(*(void**)s);
		GCHandle gCHandle = (GCHandle)val;
		return (ZenneLia.desktop.crm.IDXQuoteXpertConnectorAPI)gCHandle.Target;
	}

	[SecuritySafeCritical]
	internal static unsafe ZenneLia.desktop.crm.IDXQuoteXpertConnectorAPI QuoteXpertApiTarget(QuoteXpertApiRoot* s)
	{
		nint val = new IntPtr(*(void**)s);
		GCHandle gCHandle = (GCHandle)val;
		return (ZenneLia.desktop.crm.IDXQuoteXpertConnectorAPI)gCHandle.Target;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal static unsafe QuoteXpertApiRoot* SetQuoteXpertApi(QuoteXpertApiRoot* s, ZenneLia.desktop.crm.IDXQuoteXpertConnectorAPI t)
	{
		nint val = new IntPtr(*(void**)s);
		GCHandle gCHandle = (GCHandle)val;
		gCHandle.Target = t;
		return s;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal static unsafe void FreeQuoteXpertApi(QuoteXpertApiRoot* s)
	{
		nint val = new IntPtr(*(void**)s);
		GCHandle gCHandle = (GCHandle)val;
		gCHandle.Free();
		*(void**)s = null;
	}

	[SecuritySafeCritical]
	[DebuggerStepThrough]
	internal static unsafe QuoteXpertApiRoot* AllocQuoteXpertApi(QuoteXpertApiRoot* s)
	{
		IntPtr val = (IntPtr)GCHandle.Alloc(null);
		*(void**)s = val.ToPointer();
		return s;
	}

	/// <summary>
	/// Same lazy, one-time creation as the other connectors, for the salesforceConnector slot; it
	/// returns 1 whether or not an object was created.
	/// </summary>
	internal static unsafe int CreateSalesforceConnector()
	{
		if (*(int*)salesforceConnector == 0)
		{
			ElterixSalesforceConnectorImpl* ptr = (ElterixSalesforceConnectorImpl*)@new(8u);
			bool completed = false;
			ElterixSalesforceConnectorImpl* result;
			try
			{
				if (ptr != null)
				{
					result = ConstructSalesforceConnector(ptr);
					completed = true;
				}
				else
				{
					result = null;
					completed = true;
				}
			}
			finally
			{
				if (!completed)
				{
					delete(ptr, 8u);
				}
			}
			*(int*)salesforceConnector = (int)result;
		}
		return 1;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool SalesforceLogin(ElterixSalesforceConnectorImpl* s, int projectId, am* crmXmlPath, int mainWindowHandle)
	{
		ElterixSalesforceConnectorImpl* ptr = (ElterixSalesforceConnectorImpl*)((nint)s + 4);
		if (SalesforceApiTarget((SalesforceApiRoot*)ptr) != null)
		{
			return GetSalesforceApi((SalesforceApiRoot*)ptr).Login(projectId, new string(GetStringChars((CSimpleStringT*)crmXmlPath)), mainWindowHandle);
		}
		return false;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool SalesforceShowDetails(ElterixSalesforceConnectorImpl* s, int projectId, am* crmXmlPath, int mainWindowHandle)
	{
		ElterixSalesforceConnectorImpl* ptr = (ElterixSalesforceConnectorImpl*)((nint)s + 4);
		if (SalesforceApiTarget((SalesforceApiRoot*)ptr) != null)
		{
			return GetSalesforceApi((SalesforceApiRoot*)ptr).ShowDetails(projectId, new string(GetStringChars((CSimpleStringT*)crmXmlPath)), mainWindowHandle);
		}
		return false;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool SalesforceSynchronize(ElterixSalesforceConnectorImpl* s, int projectId, am* crmXmlPath, int mainWindowHandle)
	{
		ElterixSalesforceConnectorImpl* ptr = (ElterixSalesforceConnectorImpl*)((nint)s + 4);
		if (SalesforceApiTarget((SalesforceApiRoot*)ptr) != null)
		{
			return GetSalesforceApi((SalesforceApiRoot*)ptr).Synchronize(projectId, new string(GetStringChars((CSimpleStringT*)crmXmlPath)), mainWindowHandle);
		}
		return false;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool SalesforceCustomize(ElterixSalesforceConnectorImpl* s, int projectId, am* crmXmlPath, int mainWindowHandle)
	{
		ElterixSalesforceConnectorImpl* ptr = (ElterixSalesforceConnectorImpl*)((nint)s + 4);
		if (SalesforceApiTarget((SalesforceApiRoot*)ptr) != null)
		{
			return GetSalesforceApi((SalesforceApiRoot*)ptr).Customize(projectId, new string(GetStringChars((CSimpleStringT*)crmXmlPath)), mainWindowHandle);
		}
		return false;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool SalesforceGenerateDefaultXml(ElterixSalesforceConnectorImpl* s, am* sfFilePath)
	{
		ElterixSalesforceConnectorImpl* ptr = (ElterixSalesforceConnectorImpl*)((nint)s + 4);
		if (SalesforceApiTarget((SalesforceApiRoot*)ptr) != null)
		{
			return GetSalesforceApi((SalesforceApiRoot*)ptr).GenerateDefaultXml(new string(GetStringChars((CSimpleStringT*)sfFilePath)));
		}
		return false;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool SalesforceUpgradeXml(ElterixSalesforceConnectorImpl* s, int projectId, am* crmXmlPath)
	{
		ElterixSalesforceConnectorImpl* ptr = (ElterixSalesforceConnectorImpl*)((nint)s + 4);
		if (SalesforceApiTarget((SalesforceApiRoot*)ptr) != null)
		{
			return GetSalesforceApi((SalesforceApiRoot*)ptr).UpgradeXml(projectId, new string(GetStringChars((CSimpleStringT*)crmXmlPath)));
		}
		return false;
	}

	[SecuritySafeCritical]
	internal static unsafe ZenneLia.desktop.crm.IDXSalesforceConnectorAPI GetSalesforceApi(SalesforceApiRoot* s)
	{
		nint val = new IntPtr(*(void**)s);
		GCHandle gCHandle = (GCHandle)val;
		return (ZenneLia.desktop.crm.IDXSalesforceConnectorAPI)gCHandle.Target;
	}

	[SecuritySafeCritical]
	internal static unsafe ZenneLia.desktop.crm.IDXSalesforceConnectorAPI SalesforceApiTarget(SalesforceApiRoot* s)
	{
		nint val = new IntPtr(*(void**)s);
		GCHandle gCHandle = (GCHandle)val;
		return (ZenneLia.desktop.crm.IDXSalesforceConnectorAPI)gCHandle.Target;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal static unsafe SalesforceApiRoot* SetSalesforceApi(SalesforceApiRoot* s, ZenneLia.desktop.crm.IDXSalesforceConnectorAPI t)
	{
		nint val = new IntPtr(*(void**)s);
		GCHandle gCHandle = (GCHandle)val;
		gCHandle.Target = t;
		return s;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal static unsafe void FreeSalesforceApi(SalesforceApiRoot* s)
	{
		nint val = new IntPtr(*(void**)s);
		GCHandle gCHandle = (GCHandle)val;
		gCHandle.Free();
		*(void**)s = null;
	}

	[SecuritySafeCritical]
	[DebuggerStepThrough]
	internal static unsafe SalesforceApiRoot* AllocSalesforceApi(SalesforceApiRoot* s)
	{
		IntPtr val = (IntPtr)GCHandle.Alloc(null);
		*(void**)s = val.ToPointer();
		return s;
	}

	/// <summary>
	/// Same lazy, one-time creation as the other connectors, for the sharePointConnector slot.
	/// </summary>
	internal static unsafe int CreateSharePointConnector()
	{
		if (*(int*)sharePointConnector == 0)
		{
			ElterixSharePointConnectorImpl* ptr = (ElterixSharePointConnectorImpl*)@new(8u);
			bool completed = false;
			ElterixSharePointConnectorImpl* result;
			try
			{
				if (ptr != null)
				{
					result = ConstructSharePointConnector(ptr);
					completed = true;
				}
				else
				{
					result = null;
					completed = true;
				}
			}
			finally
			{
				if (!completed)
				{
					delete(ptr, 8u);
				}
			}
			*(int*)sharePointConnector = (int)result;
		}
		return 1;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool SharePointLogin(ElterixSharePointConnectorImpl* s, int projectId, am* ecmXmlPath, int mainWindowHandle)
	{
		ElterixSharePointConnectorImpl* ptr = (ElterixSharePointConnectorImpl*)((nint)s + 4);
		if (SharePointApiTarget((SharePointApiRoot*)ptr) != null)
		{
			return GetSharePointApi((SharePointApiRoot*)ptr).Login(projectId, new string(GetStringChars((CSimpleStringT*)ecmXmlPath)), mainWindowHandle);
		}
		return false;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool SharePointPublish(ElterixSharePointConnectorImpl* s, int projectId, am* ecmXmlPath, int mainWindowHandle, [MarshalAs(UnmanagedType.U1)] bool forceMode, [MarshalAs(UnmanagedType.U1)] bool preventCheckOutAfterPublish)
	{
		if (SharePointApiTarget((SharePointApiRoot*)((nint)s + 4)) != null)
		{
			return GetSharePointApi((SharePointApiRoot*)((nint)s + 4)).Publish(projectId, new string(GetStringChars((CSimpleStringT*)ecmXmlPath)), mainWindowHandle, forceMode, preventCheckOutAfterPublish);
		}
		return false;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool SharePointCheckOut(ElterixSharePointConnectorImpl* s, int projectId, am* ecmXmlPath, int mainWindowHandle)
	{
		ElterixSharePointConnectorImpl* ptr = (ElterixSharePointConnectorImpl*)((nint)s + 4);
		if (SharePointApiTarget((SharePointApiRoot*)ptr) != null)
		{
			return GetSharePointApi((SharePointApiRoot*)ptr).CheckOut(projectId, new string(GetStringChars((CSimpleStringT*)ecmXmlPath)), mainWindowHandle);
		}
		return false;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool SharePointDiscardCheckOut(ElterixSharePointConnectorImpl* s, int projectId, am* ecmXmlPath, int mainWindowHandle)
	{
		ElterixSharePointConnectorImpl* ptr = (ElterixSharePointConnectorImpl*)((nint)s + 4);
		if (SharePointApiTarget((SharePointApiRoot*)ptr) != null)
		{
			return GetSharePointApi((SharePointApiRoot*)ptr).DiscardCheckOut(projectId, new string(GetStringChars((CSimpleStringT*)ecmXmlPath)), mainWindowHandle);
		}
		return false;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool SharePointCheckIn(ElterixSharePointConnectorImpl* s, int projectId, am* ecmXmlPath, int mainWindowHandle)
	{
		ElterixSharePointConnectorImpl* ptr = (ElterixSharePointConnectorImpl*)((nint)s + 4);
		if (SharePointApiTarget((SharePointApiRoot*)ptr) != null)
		{
			return GetSharePointApi((SharePointApiRoot*)ptr).CheckIn(projectId, new string(GetStringChars((CSimpleStringT*)ecmXmlPath)), mainWindowHandle);
		}
		return false;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool SharePointSettings(ElterixSharePointConnectorImpl* s, int projectId, am* ecmXmlPath, int mainWindowHandle)
	{
		ElterixSharePointConnectorImpl* ptr = (ElterixSharePointConnectorImpl*)((nint)s + 4);
		if (SharePointApiTarget((SharePointApiRoot*)ptr) != null)
		{
			return GetSharePointApi((SharePointApiRoot*)ptr).Settings(projectId, new string(GetStringChars((CSimpleStringT*)ecmXmlPath)), mainWindowHandle);
		}
		return false;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool SharePointVersionHistory(ElterixSharePointConnectorImpl* s, int projectId, am* ecmXmlPath, int mainWindowHandle)
	{
		ElterixSharePointConnectorImpl* ptr = (ElterixSharePointConnectorImpl*)((nint)s + 4);
		if (SharePointApiTarget((SharePointApiRoot*)ptr) != null)
		{
			return GetSharePointApi((SharePointApiRoot*)ptr).VersionHistory(projectId, new string(GetStringChars((CSimpleStringT*)ecmXmlPath)), mainWindowHandle);
		}
		return false;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool SharePointUpgradeXml(ElterixSharePointConnectorImpl* s, int projectId, am* ecmXmlPath)
	{
		ElterixSharePointConnectorImpl* ptr = (ElterixSharePointConnectorImpl*)((nint)s + 4);
		if (SharePointApiTarget((SharePointApiRoot*)ptr) != null)
		{
			return GetSharePointApi((SharePointApiRoot*)ptr).UpgradeXml(projectId, new string(GetStringChars((CSimpleStringT*)ecmXmlPath)));
		}
		return false;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool SharePointSetEditLocallyMode(ElterixSharePointConnectorImpl* s, int projectId, am* ecmXmlPath)
	{
		ElterixSharePointConnectorImpl* ptr = (ElterixSharePointConnectorImpl*)((nint)s + 4);
		if (SharePointApiTarget((SharePointApiRoot*)ptr) != null)
		{
			return GetSharePointApi((SharePointApiRoot*)ptr).SetEditLocallyMode(projectId, new string(GetStringChars((CSimpleStringT*)ecmXmlPath)));
		}
		return false;
	}

	[SecuritySafeCritical]
	internal static unsafe ZenneLia.desktop.ecm.IDXSharePointConnectorAPI GetSharePointApi(SharePointApiRoot* s)
	{
		nint val = new IntPtr(*(void**)s);
		GCHandle gCHandle = (GCHandle)val;
		return (ZenneLia.desktop.ecm.IDXSharePointConnectorAPI)gCHandle.Target;
	}

	[SecuritySafeCritical]
	internal static unsafe ZenneLia.desktop.ecm.IDXSharePointConnectorAPI SharePointApiTarget(SharePointApiRoot* s)
	{
		nint val = new IntPtr(*(void**)s);
		GCHandle gCHandle = (GCHandle)val;
		return (ZenneLia.desktop.ecm.IDXSharePointConnectorAPI)gCHandle.Target;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal static unsafe SharePointApiRoot* SetSharePointApi(SharePointApiRoot* s, ZenneLia.desktop.ecm.IDXSharePointConnectorAPI t)
	{
		nint val = new IntPtr(*(void**)s);
		GCHandle gCHandle = (GCHandle)val;
		gCHandle.Target = t;
		return s;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal static unsafe void FreeSharePointApi(SharePointApiRoot* s)
	{
		nint val = new IntPtr(*(void**)s);
		GCHandle gCHandle = (GCHandle)val;
		gCHandle.Free();
		*(void**)s = null;
	}

	[SecuritySafeCritical]
	[DebuggerStepThrough]
	internal static unsafe SharePointApiRoot* AllocSharePointApi(SharePointApiRoot* s)
	{
		IntPtr val = (IntPtr)GCHandle.Alloc(null);
		*(void**)s = val.ToPointer();
		return s;
	}

	internal static unsafe IAtlStringMgr* GetStringManager()
	{
		return AfxGetStringManager();
	}

	/// <summary>
	/// This one code is routed to AfxThrowMemoryException; AfxThrowOleException follows for every
	/// code, and is reached for that code too only if the first call returns.
	/// </summary>
	internal static void ThrowHResult(int hr)
	{
		if (hr == -2147024882)
		{
			AfxThrowMemoryException();
		}
		AfxThrowOleException(hr);
	}

	[SpecialName]
	internal static unsafe CComBSTR* CopyBstr(CComBSTR* s, CComBSTR* src)
	{
		char* ptr = CopyBstrValue(src);
		*(void**)s = ptr;
		if (!((byte)((*(void**)src == null) ? 1 : 0) != 0) && !((byte)((ptr == null) ? 1 : 0) == 0))
		{
			ThrowHResult(-2147024882);
		}
		return s;
	}

	internal static unsafe char* CopyBstrValue(CComBSTR* s)
	{
		// Only the low 32 bits of the stored pointer are tested, matching the 4-byte pointers used
		// throughout this code.
		uint pointerBits = (uint)(*(void**)s);
		if ((byte)((pointerBits == 0) ? 1 : 0) != 0)
		{
			return null;
		}
		if (pointerBits != 0)
		{
			// Allocates a new string with the same byte length as the source, so embedded data is
			// copied as bytes rather than stopping at a terminator.
			return SysAllocStringByteLen(*(sbyte**)s, SysStringByteLen(*(char**)s));
		}
		return SysAllocStringByteLen(null, 0u);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool IsBstrNull(CComBSTR* s)
	{
		return (byte)((*(void**)s == null) ? 1 : 0) != 0;
	}

	[SpecialName]
	internal static unsafe CComVariant* CopyVariant(CComVariant* s, CComVariant* varSrc)
	{
		*(short*)s = 0;
		int hr = VariantCopy((tagVARIANT*)s, (tagVARIANT*)varSrc);
		// On failure the destination is marked as an error variant (type 10) with hr stored at
		// offset 8, and then the error is thrown.
		if (hr < 0)
		{
			*(short*)s = 10;
			*(int*)((nint)s + 8) = hr;
			ThrowHResult(hr);
		}
		return s;
	}

	internal static unsafe int CopyVariantNoThrow(CComVariant* s, tagVARIANT* pSrc)
	{
		return VariantCopy((tagVARIANT*)s, pSrc);
	}

	internal static unsafe void InternalCopyVariant(CComVariant* s, tagVARIANT* pSrc)
	{
		int hr = VariantCopy((tagVARIANT*)s, pSrc);
		if (hr < 0)
		{
			*(short*)s = 10;
			*(int*)((nint)s + 8) = hr;
			ThrowHResult(hr);
		}
	}

	[SpecialName]
	internal static unsafe CFileTimeSpan* CopyFileTimeSpan(CFileTimeSpan* s, CFileTimeSpan* span)
	{
		*(long*)s = *(long*)span;
		return s;
	}

	internal static int _AfxInitManaged()
	{
		return 0;
	}

	[SpecialName]
	internal static unsafe CArchive* CopyArchive(CArchive* s, CArchive* arSrc)
	{
		ConstructEmptyString((am*)((nint)s + 20));
		return s;
	}

	[SpecialName]
	internal static unsafe CDumpContext* CopyDumpContext(CDumpContext* s, CDumpContext* dcSrc)
	{
		return s;
	}

	/// <summary>
	/// This overload and the ones after it return s unchanged and ignore the name pointer.
	/// </summary>
	internal static unsafe bx* InitTraceCategory(bx* s, char* pszCategoryName)
	{
		return s;
	}

	internal static unsafe ca* InitTraceCategory(ca* s, char* pszCategoryName)
	{
		return s;
	}

	internal static unsafe cc* InitTraceCategory(cc* s, char* pszCategoryName)
	{
		return s;
	}

	internal static unsafe ce* InitTraceCategory(ce* s, char* pszCategoryName)
	{
		return s;
	}

	internal static unsafe cg* InitTraceCategory(cg* s, char* pszCategoryName)
	{
		return s;
	}

	internal static unsafe ci* InitTraceCategory(ci* s, char* pszCategoryName)
	{
		return s;
	}

	internal static unsafe ck* InitTraceCategory(ck* s, char* pszCategoryName)
	{
		return s;
	}

	internal static unsafe cm* InitTraceCategory(cm* s, char* pszCategoryName)
	{
		return s;
	}

	internal static unsafe co* InitTraceCategory(co* s, char* pszCategoryName)
	{
		return s;
	}

	internal static unsafe cq* InitTraceCategory(cq* s, char* pszCategoryName)
	{
		return s;
	}

	internal static unsafe cs* InitTraceCategory(cs* s, char* pszCategoryName)
	{
		return s;
	}

	internal static unsafe cu* InitTraceCategory(cu* s, char* pszCategoryName)
	{
		return s;
	}

	internal static unsafe cw* InitTraceCategory(cw* s, char* pszCategoryName)
	{
		return s;
	}

	internal static unsafe cy* InitTraceCategory(cy* s, char* pszCategoryName)
	{
		return s;
	}

	internal static unsafe da* InitTraceCategory(da* s, char* pszCategoryName)
	{
		return s;
	}

	internal static unsafe dc* InitTraceCategory(dc* s, char* pszCategoryName)
	{
		return s;
	}

	internal static unsafe de* InitTraceCategory(de* s, char* pszCategoryName)
	{
		return s;
	}

	internal static unsafe dg* InitTraceCategory(dg* s, char* pszCategoryName)
	{
		return s;
	}

	internal static unsafe di* InitTraceCategory(di* s, char* pszCategoryName)
	{
		return s;
	}

	internal static unsafe dk* InitTraceCategory(dk* s, char* pszCategoryName)
	{
		return s;
	}

	internal static unsafe dm* InitTraceCategory(dm* s, char* pszCategoryName)
	{
		return s;
	}

	internal static unsafe dp* InitTraceCategory(dp* s, char* pszCategoryName)
	{
		return s;
	}

	internal static unsafe dr* InitTraceCategory(dr* s, char* pszCategoryName)
	{
		return s;
	}

	internal static void ThrowNestedModuleLoadException(Exception innerException, Exception nestedException)
	{
		throw new ModuleLoadExceptionHandlerException("A nested exception occurred after the primary exception that caused the C++ module to fail to load.\n", innerException, nestedException);
	}

	internal static void ThrowModuleLoadException(string errorMessage)
	{
		throw new ModuleLoadException(errorMessage);
	}

	internal static void ThrowModuleLoadException(string errorMessage, Exception innerException)
	{
		throw new ModuleLoadException(errorMessage, innerException);
	}

	/// <summary>
	/// Adds the handler to the shared uninitializer, so it runs on module unload;
	/// InitializeUninitializer uses it to hook DomainUnload.
	/// </summary>
	internal static void RegisterModuleUninitializer(EventHandler handler)
	{
		ModuleUninitializer._ModuleUninitializer.AddHandler(handler);
	}

	[SecuritySafeCritical]
	internal static unsafe Guid ToGuid(_GUID* guid)
	{
		return new Guid(*(uint*)guid, *(ushort*)((nint)guid + 4), *(ushort*)((nint)guid + 6), *(byte*)((nint)guid + 8), *(byte*)((nint)guid + 9), *(byte*)((nint)guid + 10), *(byte*)((nint)guid + 11), *(byte*)((nint)guid + 12), *(byte*)((nint)guid + 13), *(byte*)((nint)guid + 14), *(byte*)((nint)guid + 15));
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool __scrt_is_safe_for_managed_code()
	{
		uint reason = __scrt_native_dllmain_reason;
		if (reason != 0 && reason != 1)
		{
			return true;
		}
		return false;
	}

	[SecuritySafeCritical]
	internal static unsafe int KeepAliveCallback(void* cookie)
	{
		GC.KeepAlive(int.MaxValue);
		return 0;
	}

	[SecuritySafeCritical]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool NeedsNativeInitialization()
	{
		int needed;
		if ((HasPerProcessInitialization() && !perProcessInitialized) || (HasNativeInitialization() && !nativeInitialized && __scrt_current_native_startup_state == __scrt_native_startup_state.__scrt_native_startup_not_started))
		{
			needed = 1;
		}
		else
		{
			needed = 0;
		}
		return (byte)needed != 0;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool IsModuleFlagSet()
	{
		return moduleFlag;
	}

	internal static void ResetInitialized()
	{
		initialized = 0;
	}

	internal static void ResetUninitialized()
	{
		uninitialized = 0;
	}

	internal static void ResetIsDefaultDomain()
	{
		isDefaultDomain = false;
	}

	internal static void ResetPerAppDomainInitProgress()
	{
		perAppDomainInitProgress = Progress.Before;
	}

	internal static void ResetPerProcessInitProgress()
	{
		perProcessInitProgress = Progress.Before;
	}

	internal static void ResetVtablesInitProgress()
	{
		vtablesInitProgress = Progress.Before;
	}

	internal static void ResetNativeInitProgress()
	{
		nativeInitProgress = Progress.Before;
	}

	[SecuritySafeCritical]
	internal static unsafe void InitializeDefaultAppDomain(LanguageSupport* s)
	{
		SetErrorMessage((ErrorMessageRoot*)s, "The C++ module failed to load while attempting to initialize the default appdomain.\n");
		InitializeDefaultDomain();
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal static unsafe void InitializeUninitializer(LanguageSupport* s)
	{
		SetErrorMessage((ErrorMessageRoot*)s, "The C++ module failed to load during registration for the unload events.\n");
		RegisterModuleUninitializer(DomainUnload);
	}

	[SecurityCritical]
	internal static void RunAppExitCallbacks()
	{
		_app_exit_callback();
	}

	[SecurityCritical]
	internal static unsafe int NativeExitCallback(void* cookie)
	{
		_exit_callback();
		perProcessInitialized = false;
		if (nativeStartedByModule)
		{
			_cexit();
			__scrt_current_native_startup_state = __scrt_native_startup_state.__scrt_native_startup_not_started;
			nativeStartedByModule = false;
		}
		nativeInitialized = false;
		return 0;
	}

	[SecurityCritical]
	[PrePrepareMethod]
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	internal static void DomainUnload(object sender, EventArgs e)
	{
		if (initialized != 0 && Interlocked.Exchange(ref uninitialized, 1) == 0)
		{
			bool lastDomain = Interlocked.Decrement(ref domainCount) == 0;
			RunAppExitCallbacks();
			if ((byte)(lastDomain ? 1 : 0) != 0)
			{
				UninitializeDefaultDomain();
			}
		}
	}

	[DebuggerStepThrough]
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	[SecurityCritical]
	internal static unsafe void Cleanup(LanguageSupport* s, Exception innerException)
	{
		try
		{
			bool lastDomain = Interlocked.Decrement(ref domainCount) == 0;
			RunAppExitCallbacks();
			if (lastDomain)
			{
				UninitializeDefaultDomain();
			}
		}
		catch (Exception ex)
		{
			ThrowNestedModuleLoadException(innerException, ex);
		}
		catch
		{
			ThrowNestedModuleLoadException(innerException, null);
		}
	}

	[SecurityCritical]
	internal static unsafe LanguageSupport* ConstructLanguageSupport(LanguageSupport* s)
	{
		AllocErrorMessage((ErrorMessageRoot*)s);
		return s;
	}

	[SecurityCritical]
	internal static unsafe void DestroyLanguageSupport(LanguageSupport* s)
	{
		FreeErrorMessage((ErrorMessageRoot*)s);
	}

	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	[DebuggerStepThrough]
	[SecurityCritical]
	internal static unsafe void Initialize(LanguageSupport* s)
	{
		bool countRaised = false;
		RuntimeHelpers.PrepareConstrainedRegions();
		try
		{
			SetErrorMessage((ErrorMessageRoot*)s, "The C++ module failed to load.\n");
			RuntimeHelpers.PrepareConstrainedRegions();
			// The increment and the flag sit in a finally block of an empty try inside a
			// constrained region, so an asynchronous exception cannot separate the count change
			// from the flag that records it.
			try
			{
			}
			finally
			{
				Interlocked.Increment(ref domainCount);
				countRaised = true;
			}
			InitializeLanguageSupport(s);
		}
		catch (Exception innerException)
		{
			// Cleanup runs only when the increment happened; otherwise the failure came before the
			// count changed, and decrementing would unbalance it.
			if (countRaised)
			{
				Cleanup(s, innerException);
			}
			ThrowModuleLoadException(GetErrorMessage((ErrorMessageRoot*)s), innerException);
		}
		catch
		{
			if (countRaised)
			{
				Cleanup(s, null);
			}
			ThrowModuleLoadException(GetErrorMessage((ErrorMessageRoot*)s), null);
		}
	}

	[SecuritySafeCritical]
	internal static unsafe string GetErrorMessage(ErrorMessageRoot* s)
	{
		nint val = new IntPtr(*(void**)s);
		GCHandle gCHandle = (GCHandle)val;
		return (string)gCHandle.Target;
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal static unsafe ErrorMessageRoot* SetErrorMessage(ErrorMessageRoot* s, string t)
	{
		nint val = new IntPtr(*(void**)s);
		GCHandle gCHandle = (GCHandle)val;
		gCHandle.Target = t;
		return s;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal static unsafe void FreeErrorMessage(ErrorMessageRoot* s)
	{
		nint val = new IntPtr(*(void**)s);
		GCHandle gCHandle = (GCHandle)val;
		gCHandle.Free();
		*(void**)s = null;
	}

	[SecuritySafeCritical]
	[DebuggerStepThrough]
	internal static unsafe ErrorMessageRoot* AllocErrorMessage(ErrorMessageRoot* s)
	{
		IntPtr val = (IntPtr)GCHandle.Alloc(null);
		*(void**)s = val.ToPointer();
		return s;
	}

	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	[SecurityCritical]
	[SecurityPermission(SecurityAction.Assert, UnmanagedCode = true)]
	internal static unsafe int FailFastFilter(_EXCEPTION_POINTERS* pExPtrs)
	{
		EHExceptionRecord* ptr = (EHExceptionRecord*)(*(void**)pExPtrs);
		if (*(int*)ptr != -529697949)
		{
			return 0;
		}
		*__current_exception() = ptr;
		int value = *(int*)((nint)pExPtrs + 4);
		*(int*)__current_exception_context() = value;
		terminate();
		return 0;
	}

	[SecurityCritical]
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	internal static unsafe void __ehvec_dtor(void* ptr, uint size, int count, delegate*<void*, void> destructor)
	{
		__ehvec_dtor(ptr, size, (uint)count, destructor);
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal static unsafe ValueType GetLockHandle()
	{
		if (lockHandle != null)
		{
			nint val = new IntPtr(lockHandle);
			return GCHandle.FromIntPtr(val);
		}
		return null;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal static unsafe void SetLockObject(object value)
	{
		lockHandle = null;
		StoreLockObject(value);
	}

	[SecurityCritical]
	[return: MarshalAs(UnmanagedType.U1)]
	[DebuggerStepThrough]
	internal static bool IsLockCreated()
	{
		int created;
		if (GetLockObject() == null)
		{
			created = 0;
		}
		else
		{
			created = 1;
		}
		return (byte)created != 0;
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal static void AddLockRef()
	{
		if (!IsLockCreated())
		{
			SetLockObject(new object());
			lockRefCount = 0;
		}
		lockRefCount++;
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal static void RemoveLockRef()
	{
		lockRefCount--;
		if (lockRefCount == 0)
		{
			ReleaseLockObject();
		}
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal static void EnterLock()
	{
		Monitor.Enter(GetLockObject());
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal static void ExitLock()
	{
		Monitor.Exit(GetLockObject());
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool TryEnterLock()
	{
		bool result = false;
		if (IsLockCreated())
		{
			EnterLock();
			result = true;
		}
		return result;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool TryExitLock()
	{
		bool result = false;
		if (IsLockCreated())
		{
			ExitLock();
			result = true;
		}
		return result;
	}

	[SecurityCritical]
	[return: MarshalAs(UnmanagedType.U1)]
	[DebuggerStepThrough]
	internal static bool InitializeLock()
	{
		AddLockRef();
		return IsLockCreated();
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal static void TerminateLock()
	{
		RemoveLockRef();
	}

	[SecurityCritical]
	internal static unsafe int _atexit_helper(delegate*<void> func, uint* __pexit_list_size, delegate*<void>** __ponexitend_e, delegate*<void>** __ponexitbegin_e)
	{
		bool flag = true;
		delegate*<void> registered = null;
		if (func == null)
		{
			return -1;
		}
		if (TryEnterLock() == flag)
		{
			try
			{
				delegate*<void>* begin = (delegate*<void>*)DecodePointer(*__ponexitbegin_e);
				delegate*<void>* end = (delegate*<void>*)DecodePointer(*__ponexitend_e);
				// Bytes in use between begin and end; shifting right by 2 turns this into the
				// entry count.
				int usedBytes = (int)((nint)end - (nint)begin);
				// Grows once the entry count reaches the capacity. For example, with capacity 32
				// and 32 entries, 31 < 32 triggers growth.
				if (*__pexit_list_size - 1 < (uint)usedBytes >> 2)
				{
					try
					{
						uint byteSize = *__pexit_list_size * 4;
						// Grows by the current byte size, capped at 2048 bytes. For example, 32
						// entries (128 bytes) become 256 bytes and 64 entries; 1024 entries (4096
						// bytes) gain 2048 bytes and become 1536 entries.
						uint growBytes = byteSize < 2048u ? byteSize : 2048u;
						IntPtr grown = Marshal.ReAllocHGlobal(new IntPtr(begin), new IntPtr((int)(byteSize + growBytes)));
						end = (delegate*<void>*)((nint)grown.ToPointer() + usedBytes);
						begin = (delegate*<void>*)grown.ToPointer();
						uint count = *__pexit_list_size;
						*__pexit_list_size = count + (512u < count ? 512u : count);
					}
					catch (OutOfMemoryException)
					{
						// On out-of-memory this falls back to growing by only 16 bytes past the
						// current size, so the block gains the same 4 entries that the count is
						// raised by.
						IntPtr grown = Marshal.ReAllocHGlobal(new IntPtr(begin), new IntPtr(*__pexit_list_size * 4 + 16));
						// Keeps end at the same byte offset from the new block as it had from the
						// old one.
						end = (delegate*<void>*)((nint)grown.ToPointer() - (nint)begin + (nint)end);
						begin = (delegate*<void>*)grown.ToPointer();
						*__pexit_list_size = *__pexit_list_size + 4;
					}
				}
				*end = func;
				// Advances end by one 4-byte entry after storing func.
				end = (delegate*<void>*)((nint)end + 4);
				registered = func;
				*__ponexitbegin_e = (delegate*<void>*)EncodePointer(begin);
				*__ponexitend_e = (delegate*<void>*)EncodePointer(end);
			}
			catch (OutOfMemoryException)
			{
			}
			finally
			{
				TryExitLock();
			}
			// registered is set only after the entry and both encoded pointers are written, so an
			// out-of-memory failure leaves it null and the method returns -1.
			if (registered != null)
			{
				return 0;
			}
		}
		return -1;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal static unsafe int _initatexit_m()
	{
		bool flag = true;
		int result = 0;
		if (InitializeLock() == flag)
		{
			IntPtr val = Marshal.AllocHGlobal(128);
			__onexitbegin_m = (delegate*<void>*)EncodePointer(val.ToPointer());
			__onexitend_m = __onexitbegin_m;
			__exit_list_size = 32u;
			result = 1;
		}
		return result;
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal static unsafe int _initatexit_app_domain()
	{
		bool flag = true;
		if (InitializeLock() == flag)
		{
			IntPtr val = Marshal.AllocHGlobal(128);
			__onexitbegin_app_domain = (delegate*<void>*)EncodePointer(val.ToPointer());
			__onexitend_app_domain = __onexitbegin_app_domain;
			__exit_list_size_app_domain = 32u;
		}
		return 1;
	}

	[DebuggerStepThrough]
	internal static ModuleHandle GetThisModuleHandle()
	{
		return typeof(ThisModule).Module.ModuleHandle;
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal static unsafe delegate*<void*> ResolveMethodPointer(delegate*<void*> methodToken)
	{
		IntPtr functionPointer = GetThisModuleHandle().ResolveMethodHandle((int)methodToken).GetFunctionPointer();
		return (delegate*<void*>)functionPointer.ToPointer();
	}
}
