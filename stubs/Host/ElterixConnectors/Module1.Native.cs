// Stands in for the native half of the 150 mixed assembly (ElterixConnectors): the constructors of
// the host's connector objects (each takes the singleton of its managed connector API into its slot),
// the slots where the host keeps the objects it created, the MFC/ATL/CRT helpers the module calls
// (heap, strings, BSTR/VARIANT copies, exceptions) on the host stand-in's heap and strings, and the
// module's start-up state. Compiled into 150.
using System;
using System.Runtime.InteropServices;
using System.Threading;
using ATL;
using Host;
using ZenneLia.desktop.crm;
using ZenneLia.desktop.ecm;

internal partial class Module1
{
    // ---- the host's connector objects, created once each (CreateCloudConnector, ...)

    internal static unsafe void* cloudConnector = NativeHeap.Alloc(4);
    internal static unsafe void* quoteXpertConnector = NativeHeap.Alloc(4);
    internal static unsafe void* salesforceConnector = NativeHeap.Alloc(4);
    internal static unsafe void* sharePointConnector = NativeHeap.Alloc(4);

    /// <summary>ElterixRalnoTorImpl constructor: the cloud connector holds DxDravoVexApplication.</summary>
    internal static unsafe ElterixRalnoTorImpl* ConstructCloudConnector(ElterixRalnoTorImpl* self)
    {
        ConstructCloudConnectorBase((IElterixRalnoTor*)self);
        SetCloudApi(AllocCloudApi((CloudApiRoot*)((nint)self + 4)), DxDravoVexApplication.Instance);
        return self;
    }

    /// <summary>ElterixQuoteXpertConnectorImpl constructor: it holds DxQuoteXpertApplication.</summary>
    internal static unsafe ElterixQuoteXpertConnectorImpl* ConstructQuoteXpertConnector(ElterixQuoteXpertConnectorImpl* self)
    {
        ConstructQuoteXpertConnectorBase((IElterixQuoteXpertConnector*)self);
        SetQuoteXpertApi(AllocQuoteXpertApi((QuoteXpertApiRoot*)((nint)self + 4)), DxQuoteXpertApplication.Instance);
        return self;
    }

    /// <summary>ElterixSalesforceConnectorImpl constructor: it holds DxSfdcApplication.</summary>
    internal static unsafe ElterixSalesforceConnectorImpl* ConstructSalesforceConnector(ElterixSalesforceConnectorImpl* self)
    {
        ConstructSalesforceConnectorBase((IElterixSalesforceConnector*)self);
        SetSalesforceApi(AllocSalesforceApi((SalesforceApiRoot*)((nint)self + 4)), DxSfdcApplication.Instance);
        return self;
    }

    /// <summary>ElterixSharePointConnectorImpl constructor: it holds DxSharePointApplication.</summary>
    internal static unsafe ElterixSharePointConnectorImpl* ConstructSharePointConnector(ElterixSharePointConnectorImpl* self)
    {
        ConstructSharePointConnectorBase((IElterixSharePointConnector*)self);
        SetSharePointApi(AllocSharePointApi((SharePointApiRoot*)((nint)self + 4)), DxSharePointApplication.Instance);
        return self;
    }

    // The abstract bases only set their vtable (the host's, not kept here) and have nothing to release.
    internal static unsafe partial IElterixRalnoTor* ConstructCloudConnectorBase(IElterixRalnoTor* self) { return self; }
    internal static unsafe partial void DestroyCloudConnectorBase(IElterixRalnoTor* self) { }
    internal static unsafe partial IElterixQuoteXpertConnector* ConstructQuoteXpertConnectorBase(IElterixQuoteXpertConnector* self) { return self; }
    internal static unsafe partial void DestroyQuoteXpertConnectorBase(IElterixQuoteXpertConnector* self) { }
    internal static unsafe partial IElterixSalesforceConnector* ConstructSalesforceConnectorBase(IElterixSalesforceConnector* self) { return self; }
    internal static unsafe partial void DestroySalesforceConnectorBase(IElterixSalesforceConnector* self) { }
    internal static unsafe partial IElterixSharePointConnector* ConstructSharePointConnectorBase(IElterixSharePointConnector* self) { return self; }
    internal static unsafe partial void DestroySharePointConnectorBase(IElterixSharePointConnector* self) { }

    // ---- heap

    internal static unsafe partial void* @new(uint size) { return NativeHeap.Alloc(size); }
    internal static unsafe partial void delete(void* block, uint size) { NativeHeap.Free(block); }
    internal static unsafe partial void FreeBlock(void* block, uint size) { NativeHeap.Free(block); }

    // ---- ATL strings: a CString slot holds the handle of a host string

    internal static unsafe partial char* GetStringChars(CSimpleStringT* str) { return NativeHeap.Chars(str->Handle); }
    internal static unsafe partial am* ConstructString(am* self, char* text) { self->Handle = NativeHeap.NewString(new string(text)); return self; }
    internal static unsafe partial am* ConstructString(am* self, am* source) { self->Handle = source->Handle; return self; }
    internal static unsafe partial am* ConstructEmptyString(am* self) { self->Handle = 0; return self; }
    internal static unsafe partial CSimpleStringT* ConstructStringWithManager(CSimpleStringT* self, IAtlStringMgr* manager) { self->Handle = 0; return self; }
    internal static unsafe partial void DestroyString(am* self) { }
    internal static unsafe partial void DestroySimpleString(CSimpleStringT* self) { }
    internal static unsafe partial IAtlStringMgr* AfxGetStringManager() { return null; }

    /// <summary>A native CString holding text, as the host passes paths to the connector objects.</summary>
    internal static unsafe am* NewString(string text)
    {
        am* s = (am*)NativeHeap.Alloc(4);
        s->Handle = NativeHeap.NewString(text);
        return s;
    }

    // ---- BSTR and VARIANT (the length in bytes sits in the 4 bytes before the characters)

    internal static unsafe partial uint SysStringByteLen(char* bstr) { return bstr == null ? 0u : ((uint*)bstr)[-1]; }

    internal static unsafe partial char* SysAllocStringByteLen(sbyte* source, uint length)
    {
        byte* block = (byte*)NativeHeap.Alloc(length + 6);
        *(uint*)block = length;
        for (uint i = 0; source != null && i < length; i++) block[4 + i] = (byte)source[i];
        return (char*)(block + 4);
    }

    /// <summary>Copies a VARIANT (16 bytes); a BSTR (VT_BSTR, 8) gets its own copy of the string.</summary>
    internal static unsafe partial int VariantCopy(tagVARIANT* destination, tagVARIANT* source)
    {
        Buffer.MemoryCopy(source, destination, 16, 16);
        if (*(short*)source == 8)
        {
            char* bstr = *(char**)((byte*)source + 8);
            *(char**)((byte*)destination + 8) = SysAllocStringByteLen((sbyte*)bstr, SysStringByteLen(bstr));
        }
        return 0;
    }

    // ---- exceptions and process

    internal static partial void AfxThrowMemoryException() { throw new OutOfMemoryException(); }
    internal static partial void AfxThrowOleException(int hr) { throw new COMException("OLE error", hr); }
    internal static partial void Sleep(uint milliseconds) { Thread.Sleep((int)milliseconds); }
    internal static partial void abort() { Environment.FailFast("abort"); }
    internal static partial void terminate() { Environment.FailFast("terminate"); }
    internal static unsafe partial int __FrameUnwindFilter(_EXCEPTION_POINTERS* exceptionPointers) { return 0; }
    private static unsafe void** currentException = (void**)NativeHeap.Alloc(8);
    private static unsafe void** currentExceptionContext = (void**)NativeHeap.Alloc(8);
    internal static unsafe partial void** __current_exception() { return currentException; }
    internal static unsafe partial void** __current_exception_context() { return currentExceptionContext; }

    internal static unsafe void __ehvec_dtor(void* ptr, uint size, uint count, delegate*<void*, void> destructor)
    {
        for (uint i = count; i > 0; i--) destructor((byte*)ptr + (i - 1) * size);
    }

    // ---- module start-up and shut-down (C++/CLI runtime): the host loaded the module, its C runtime runs

    internal static int domainCount;
    internal static bool moduleFlag, perProcessInitialized, nativeStartedByModule, nativeInitialized;
    internal static unsafe delegate*<void>* __onexitbegin_m, __onexitend_m;
    internal static uint __exit_list_size;
    internal static uint __scrt_native_dllmain_reason = uint.MaxValue;
    internal static __scrt_native_startup_state __scrt_current_native_startup_state = __scrt_native_startup_state.__scrt_native_startup_initialized;
    private static object lockObject;

    internal static bool HasPerProcessInitialization() { return true; }
    internal static bool HasNativeInitialization() { return true; }
    internal static void InitializeDefaultDomain() { }
    internal static unsafe void InitializeLanguageSupport(CrtImplementationDetails.LanguageSupport* s) { initialized = 1; }
    internal static void UninitializeDefaultDomain() { }
    internal static void StoreLockObject(object value) { lockObject = value; }
    internal static object GetLockObject() { return lockObject; }
    internal static void ReleaseLockObject() { lockObject = null; }
    internal static partial void _cexit() { }
    internal static partial void __security_init_cookie() { }
    internal static unsafe partial void* _getFiberPtrId() { return (void*)Thread.CurrentThread.ManagedThreadId; }
    internal static void _exit_callback() { }
    internal static void _app_exit_callback() { }
}
