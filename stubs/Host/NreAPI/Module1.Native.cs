// Stands in for the native half of the NreAPI mixed assembly (153): the C++ functions, MFC/ATL/CRT
// helpers and module start-up state that its Module1 calls, working on the host stand-in's
// objects and its native heap. Compiled into 153.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using ElterixAPI;
using Host;
using NreAPI;

/// <summary>Start-up state of the native C runtime of the module.</summary>
internal enum __scrt_native_startup_state
{
    uninitialized,
    initializing,
    initialized
}

internal static unsafe partial class Module1
{
    // ---- heap

    internal static void* @new(uint size)
    {
        // A little slack: some blocks are read a field past their nominal size (the engine's context).
        return NativeHeap.Alloc(size + 16);
    }

    internal static void delete(void* p)
    {
        NativeHeap.Free(p);
    }

    internal static void delete(void* p, uint size)
    {
        NativeHeap.Free(p);
    }

    internal static void* malloc(uint size)
    {
        return NativeHeap.Alloc(size);
    }

    internal static void free(void* p)
    {
        NativeHeap.Free(p);
    }

    /// <summary>CPlex::FreeDataChain: the blocks of a list go back to the host heap.</summary>
    internal static void FreeDataChain(void* blocks)
    {
        NativeHeap.Free(blocks);
    }

    /// <summary>operator delete of a native object the wrappers made.</summary>
    internal static void atr(void* memory)
    {
        NativeHeap.Free(memory);
    }

    internal static void ___CxxCallUnwindDelDtor(delegate*<void*, void> deleter, void* memory)
    {
        deleter(memory);
    }

    internal static void __ExceptionPtrDestroy(void* exception)
    {
        *(IntPtr*)exception = IntPtr.Zero;
    }

    internal static void __ExceptionPtrCopy(void* exception, void* other)
    {
        *(IntPtr*)exception = *(IntPtr*)other;
    }

    /// <summary>memcpy_s: 0, or 34 (ERANGE) when the destination is too small, 22 for a null pointer.</summary>
    internal static int memcpy_s(void* dst, uint dstMax, void* src, uint count)
    {
        if (count == 0) return 0;
        if (dst == null || src == null) return 22;
        if (count > dstMax) return 34;
        Buffer.MemoryCopy(src, dst, dstMax, count);
        return 0;
    }

    // ---- MFC and ATL errors

    internal static void AfxThrowInvalidArgException()
    {
        throw new ArgumentException("Invalid argument.");
    }

    internal static void AfxThrowArchiveException(int cause, char* fileName)
    {
        throw new IOException("Archive error " + cause + (fileName == null ? "" : ": " + new string(fileName)));
    }

    internal static void AfxThrowArchiveException(int cause, int fileName)
    {
        throw new IOException("Archive error " + cause);
    }

    internal static void AfxThrowMemoryException()
    {
        throw new OutOfMemoryException();
    }

    internal static void AfxThrowOleException(int hr)
    {
        throw new COMException("OLE error", hr);
    }

    /// <summary>AtlThrow.</summary>
    internal static void AtlThrow(int hr)
    {
        throw new COMException("ATL error", hr);
    }

    internal static ATL.IAtlStringMgr* AfxGetStringManager()
    {
        return (ATL.IAtlStringMgr*)NativeHeap.Ptr(typeof(ATL.IAtlStringMgr));
    }

    // ---- archives (MFC CArchive over a host stream)

    private static Stream ArchiveStream(CArchive* ar)
    {
        return NativeHeap.Get<Stream>(ar);
    }

    /// <summary>CArchive::Read: the bytes read.</summary>
    internal static uint Read(CArchive* ar, void* buffer, uint count)
    {
        Stream s = ArchiveStream(ar);
        if (s == null) return 0;
        byte[] bytes = new byte[count];
        int read = s.Read(bytes, 0, (int)count);
        Marshal.Copy(bytes, 0, (IntPtr)buffer, read);
        return (uint)read;
    }

    /// <summary>CArchive::Write.</summary>
    internal static void Write(CArchive* ar, void* buffer, uint count)
    {
        Stream s = ArchiveStream(ar);
        if (s == null) AfxThrowArchiveException(1, null);
        byte[] bytes = new byte[count];
        Marshal.Copy((IntPtr)buffer, bytes, 0, (int)count);
        s.Write(bytes, 0, (int)count);
    }

    internal static void WriteInt(CArchive* ar, int value)
    {
        Write(ar, &value, 4u);
    }

    internal static void ReadInt(CArchive* ar, int* value)
    {
        if (Read(ar, value, 4u) != 4u) AfxThrowArchiveException(3, null);
    }

    /// <summary>CArchive::ReadCount.</summary>
    internal static uint ReadCount(CArchive* ar)
    {
        uint count;
        if (Read(ar, &count, 4u) != 4u) AfxThrowArchiveException(3, null);
        return count;
    }

    /// <summary>CArchive::WriteCount.</summary>
    internal static void WriteCount(CArchive* ar, uint count)
    {
        Write(ar, &count, 4u);
    }

    // ---- strings (ATL CString slots hold a host string handle)

    /// <summary>CSimpleString::GetString.</summary>
    internal static char* GetString(ATL.am* str)
    {
        return NativeHeap.Chars(str->Handle);
    }

    /// <summary>CString::Compare (ordinal, case-sensitive).</summary>
    internal static int Compare(ATL.ab* str, char* other)
    {
        return string.CompareOrdinal(new string(NativeHeap.Chars(str->Handle)), new string(other));
    }

    /// <summary>CString::operator=(const wchar_t*).</summary>
    internal static void Assign(ATL.ab* str, char* value)
    {
        str->Handle = NativeHeap.NewString(new string(value));
    }

    /// <summary>Copies the first string into the second.</summary>
    internal static void Assign(ATL.ab* source, ATL.ab* target)
    {
        target->Handle = NativeHeap.NewString(new string(NativeHeap.Chars(source->Handle)));
    }

    /// <summary>CString::Trim, in place.</summary>
    internal static void Trim(ATL.am* str)
    {
        str->Handle = NativeHeap.NewString(new string(NativeHeap.Chars(str->Handle)).Trim());
    }

    /// <summary>True when the string is not empty.</summary>
    internal static bool IsNotEmpty(ATL.am* str)
    {
        return *NativeHeap.Chars(str->Handle) != '\0';
    }

    /// <summary>CString destructor.</summary>
    internal static void DestroyString(ATL.ab* str)
    {
        str->Handle = 0;
    }

    /// <summary>CMapStringToString::operator[]: the value slot of a key, made when missing.</summary>
    internal static ATL.ab* GetValueSlot(CMapStringToString* map, char* key)
    {
        Dictionary<string, IntPtr> slots = NativeHeap.Get<Dictionary<string, IntPtr>>(map);
        if (slots == null) return (ATL.ab*)NativeHeap.Alloc((uint)sizeof(ATL.ab));
        string k = new string(key);
        IntPtr slot;
        if (!slots.TryGetValue(k, out slot))
        {
            slot = (IntPtr)NativeHeap.Alloc((uint)sizeof(ATL.ab));
            slots[k] = slot;
            map->m_nCount = slots.Count;
        }
        return (ATL.ab*)slot;
    }

    internal static char* SysAllocStringByteLen(char* source, uint byteCount)
    {
        byte* block = (byte*)NativeHeap.Alloc(byteCount + 6);
        *(uint*)block = byteCount;
        if (source != null) Buffer.MemoryCopy(source, block + 4, byteCount, byteCount);
        return (char*)(block + 4);
    }

    internal static uint SysStringByteLen(uint bstr)
    {
        return bstr == 0 ? 0 : *(uint*)((byte*)(IntPtr)(long)bstr - 4);
    }

    // ---- variants (16 bytes: the type at +0, the value at +8)

    internal static int VariantClear(tagVARIANT* variant)
    {
        *(short*)variant = 0;
        *(long*)((byte*)variant + 8) = 0;
        return 0;
    }

    internal static int VariantCopy(tagVARIANT* target, tagVARIANT* source)
    {
        if (target != source) Buffer.MemoryCopy(source, target, 16, 16);
        return 0;
    }

    /// <summary>CComVariant from an ANSI string: a BSTR variant.</summary>
    internal static void ConstructVariant(ATL.CComVariant* variant, sbyte* text)
    {
        string s = text == null ? "" : new string(text);
        *(short*)variant = 8;
        fixed (char* chars = s)
        {
            *(IntPtr*)((byte*)variant + 8) = (IntPtr)SysAllocStringByteLen(chars, (uint)(s.Length * 2));
        }
    }

    // ---- run-time classes

    internal static int IsKindOf(CObject* obj, CRuntimeClass* cls)
    {
        HostClass objClass = NativeHeap.ClassOf(obj);
        HostClass wanted = NativeHeap.Get<HostClass>(cls);
        return objClass != null && wanted != null && objClass.IsDerivedFrom(wanted) ? 1 : 0;
    }

    private static CRuntimeClass* ClassPtr(HostClass cls)
    {
        return (CRuntimeClass*)NativeHeap.Ptr(cls);
    }

    internal static CRuntimeClass* ClrNreRuleClass() { return ClassPtr(HostClass.ClrNreRule); }
    internal static CRuntimeClass* awm() { return ClassPtr(HostClass.ClrNreRule); }
    internal static CRuntimeClass* ClrRuleRuntimeClass() { return ClassPtr(HostClass.ClrRuleRuntime); }
    internal static CRuntimeClass* NreDeviceClass() { return ClassPtr(HostClass.NreDevice); }
    internal static CRuntimeClass* NreApiPropArrayClass() { return ClassPtr(HostClass.NreApiPropArray); }

    // ---- the rules engine

    internal static void* GetRuleEngine()
    {
        return NativeHeap.Ptr(NativeHost.RuleEngine);
    }

    internal static int GetExcludeVendorId(NreRuleEngine* engine)
    {
        HostRuleEngine e = NativeHeap.Get<HostRuleEngine>(engine);
        return e == null ? 0 : e.ExcludeVendorId;
    }

    /// <summary>The host runs its rules on one thread: the single-thread flag is set.</summary>
    internal static int GetSingleThreadFlag() { return 1; }
    internal static bool IsRuleEngineStarted() { return NativeHost.RuleEngine != null; }
    internal static int IsEnableAlignedLightLibLogic() { return 0; }
    internal static bool IsUseExtendedSpiltLogicInCCWSync() { return false; }

    /// <summary>Makes a run current and returns the one before it.</summary>
    internal static NreRuleRuntimeBase* SetCurrentRuntime(NreRuleEngine* engine, NreRuleRuntimeBase* runtime)
    {
        HostRuleEngine e = NativeHeap.Get<HostRuleEngine>(engine);
        if (e == null) return null;
        IntPtr previous = e.CurrentRuntime;
        e.CurrentRuntime = (IntPtr)runtime;
        return (NreRuleRuntimeBase*)previous;
    }

    /// <summary>A run of a rule definition on a device.</summary>
    internal static NreRuleRuntime* CreateRuleRuntime(NreRuleDefinition* definition, NreDevice* device)
    {
        HostDevice d = NativeHeap.Get<HostDevice>(device);
        return d == null ? null : (NreRuleRuntime*)NativeHeap.Ptr(new HostRuleRuntime(d), 376);
    }

    /// <summary>ClrRuleRuntime constructor, in place: status 0 and an unknown failure action.</summary>
    internal static ClrRuleRuntime* ConstructClrRuleRuntime(ClrRuleRuntime* memory)
    {
        NativeHeap.SetClass(memory, HostClass.ClrRuleRuntime);
        *(int*)((byte*)memory + 360) = 0;
        *(int*)((byte*)memory + 364) = (int)ElterixFailureActionCode.UNKNOWN_CODE;
        return memory;
    }

    // ---- the managed API's context of a device or of the engine

    /// <summary>NreApiContextWrapper constructor, in place: the three managed slots get handles.</summary>
    internal static NreApiContextWrapper* ConstructContextWrapper(NreApiContextWrapper* memory)
    {
        return (NreApiContextWrapper*)HostApiContexts.Construct(memory);
    }

    /// <summary>The context block attached to a device or the engine, or null.</summary>
    internal static void* GetAttachedContext(void* obj)
    {
        return HostApiContexts.Get(obj);
    }

    /// <summary>Attaches a context block to a device or the engine; the engine's has a fourth slot.</summary>
    internal static void AttachContext(NXIBaseObject* obj, NXIBaseObject* wrapper)
    {
        HostApiContexts.Attach(obj, wrapper);
    }

    internal static NreApiContextWrapper* bej(NreDevice* device)
    {
        return GetContextWrapper(device);
    }

    /// <summary>The context's Variable, or null before one is made.</summary>
    internal static Variable GetVariableOrNull(VariableHandle* slot)
    {
        return *(int*)slot == 0 ? null : (Variable)GCHandle.FromIntPtr(new IntPtr(*(int*)slot)).Target;
    }

    internal static BoundEntityCompound GetBoundEntityOrNull(BoundEntityHandle* slot) { return *(int*)slot == 0 ? null : GetBoundEntity(slot); }
    internal static BoundEntityCompound ToBoundEntityOrNull(BoundEntityHandle* slot) { return *(int*)slot == 0 ? null : ToBoundEntity(slot); }
    internal static BoundEntityHandle* avw(BoundEntityHandle* slot, BoundEntityCompound value) { return SetBoundEntity(slot, value); }
    internal static List<BoundObject> GetBoundObjectsOrNull(BoundObjectsHandle* slot) { return *(int*)slot == 0 ? null : GetBoundObjects(slot); }
    internal static BoundObjectsHandle* awj(BoundObjectsHandle* slot, List<BoundObject> value) { return SetBoundObjects(slot, value); }
    internal static string bex(Type type, string propName) { return GetDxName(type, propName); }
    internal static void bev(Type type) { RegisterBoundRelations(type); }

    // ---- properties

    internal static int GetPropertyId(NreApiProperty* property)
    {
        HostProperty p = NativeHeap.Get<HostProperty>(property);
        return p == null ? 0 : p.Id;
    }

    /// <summary>The rank of an array property's value.</summary>
    internal static int GetRank(NreApiPropArray* property)
    {
        HostProperty p = NativeHeap.Get<HostProperty>(property);
        Array a = p == null ? null : p.Value as Array;
        return a == null ? 0 : a.Rank;
    }

    internal static int GetLength(NreApiPropArray* property, int dimension)
    {
        HostProperty p = NativeHeap.Get<HostProperty>(property);
        Array a = p == null ? null : p.Value as Array;
        return a == null || dimension < 0 || dimension >= a.Rank ? 0 : a.GetLength(dimension);
    }

    /// <summary>Copies the value of the second property into the first.</summary>
    internal static int CopyValue(NreApiProperty* target, NreApiProperty* source)
    {
        HostProperty t = NativeHeap.Get<HostProperty>(target), s = NativeHeap.Get<HostProperty>(source);
        if (t == null || s == null) return 0;
        t.Value = s.Value;
        return 1;
    }

    // ---- external rules engines

    /// <summary>NreRuleClrExternalImpl constructor, in place: the device index and the rule's managed slot.</summary>
    internal static NreRuleClrExternalImpl* ConstructClrExternalRule(NreRuleClrExternalImpl* memory, int devIndex)
    {
        *((int*)memory + 1) = devIndex;
        InitGCRoot((ExternalRuleHandle*)((byte*)memory + 112));
        return memory;
    }

    internal static ExternalRule bdk(ExternalRuleHandle* slot) { return GetExternalRuleOrNull(slot); }

    internal static ExternalRule GetExternalRuleOrNull(ExternalRuleHandle* slot)
    {
        return *(int*)slot == 0 ? null : (ExternalRule)GCHandle.FromIntPtr(new IntPtr(*(int*)slot)).Target;
    }

    /// <summary>CList::AddTail: a new node holding the item after the list's last node.</summary>
    internal static void AddTail(BaseObjectList* list, NXIBaseObject* item)
    {
        BaseObjectList.CNode* node = (BaseObjectList.CNode*)NativeHeap.Alloc((uint)(sizeof(BaseObjectList.CNode) + sizeof(IntPtr)));
        *(NXIBaseObject**)((byte*)node + sizeof(BaseObjectList.CNode)) = item;
        node->pPrev = list->m_pNodeTail;
        if (list->m_pNodeTail != null) list->m_pNodeTail->pNext = node; else list->m_pNodeHead = node;
        list->m_pNodeTail = node;
        list->m_nCount++;
    }

    internal static Type GetMediatorType(NXIClrMethodInfo* methodInfo)
    {
        if (methodInfo == null) return null;
        string module = new string(NativeHeap.Chars(*(int*)((byte*)methodInfo + 4)));
        string className = new string(NativeHeap.Chars(*(int*)((byte*)methodInfo + 8)));
        if (module.Length == 0 || className.Length == 0) return null;
        return Assembly.LoadFrom(module).GetType(className);
    }

    // ---- MFC containers

    /// <summary>CArray::SetSize.</summary>
    internal static void SetSize(IntArray* array, int size, int growBy)
    {
        if (size > array->m_nMaxSize)
        {
            int* data = (int*)NativeHeap.Alloc((uint)(size * 4));
            if (array->m_pData != null) Buffer.MemoryCopy(array->m_pData, data, size * 4, array->m_nSize * 4);
            array->m_pData = data;
            array->m_nMaxSize = size;
        }
        array->m_nSize = size;
        if (growBy >= 0) array->m_nGrowBy = growBy;
    }

    internal static void bcp(NreDeviceList* list) { RemoveAll(list); }
    internal static void auq(ap* list) { RemoveAllNodes(list); }

    /// <summary>NreSearchComponentNode destructor: it holds nothing to release.</summary>
    internal static void DestroySearchComponentNode(NreSearchComponentNode* node)
    {
    }

    // ---- module start-up and shut-down (C++/CLI runtime)

    internal static int uninitialized, initialized, domainCount;
    internal static bool moduleFlag, perProcessInitialized, nativeStartedByModule, isDefaultDomain, nativeInitialized;
    internal static CrtImplementationDetails.Progress vtablesInitProgress, nativeInitProgress, perProcessInitProgress, perAppDomainInitProgress;
    internal static int __scrt_native_dllmain_reason = -1;
    internal static __scrt_native_startup_state __scrt_current_native_startup_state = __scrt_native_startup_state.initialized;

    /// <summary>The native part of the module is loaded (the host loaded the assembly).</summary>
    internal static bool HasPerProcessInitialization() { return true; }
    /// <summary>The C runtime of the host is initialized.</summary>
    internal static bool HasNativeInitialization() { return true; }
    internal static void InitializeDefaultDomain() { moduleFlag = true; }
    internal static void UninitializeDefaultDomain() { }
    internal static void SetErrorMessage(rt* self, string message) { }
    internal static void FreeErrorMessage(rt* self) { }
    internal static void AllocErrorMessage(rt* self) { }
    internal static void _exit_callback() { }
    internal static void _cexit() { }
    internal static void _app_exit_callback() { }
}
