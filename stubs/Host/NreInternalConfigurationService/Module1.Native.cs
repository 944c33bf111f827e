// Stands in for the native runtime NreInternalConfigurationService's Module1 thunks call: the host
// heap (new/delete, malloc/free, MFC's block chains), MFC's errors, its CArchive over a host stream,
// CMap::operator[] (a value slot per key, kept by the host for the map), ATL CString access (a slot
// holds a host string handle), the C++ exception_ptr and the auto-provisioning parameters'
// destructor. Compiled into NreInternalConfigurationService.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using Host;

internal partial class Module1
{
    internal static unsafe void* @new(uint size)
    {
        return NativeHeap.Alloc(size);
    }

    internal static unsafe void delete(void* p)
    {
        NativeHeap.Free(p);
    }

    internal static unsafe void delete(void* p, uint size)
    {
        NativeHeap.Free(p);
    }

    /// <summary>malloc, as the 32-bit int the thunks keep.</summary>
    internal static unsafe int malloc(uint size)
    {
        return (int)NativeHeap.Alloc(size);
    }

    /// <summary>free.</summary>
    internal static unsafe void free(void* p)
    {
        NativeHeap.Free(p);
    }

    /// <summary>CPlex::FreeDataChain: a list's blocks go back to the host heap.</summary>
    internal static unsafe void FreeDataChain(int blocks)
    {
        NativeHeap.Free((void*)blocks);
    }

    internal static void FreePlexChain(int blocks)
    {
        FreeDataChain(blocks);
    }

    internal static unsafe void __ExceptionPtrDestroy(void* exception)
    {
        *(IntPtr*)exception = IntPtr.Zero;
    }

    internal static unsafe void __ExceptionPtrCopy(void* exception, void* other)
    {
        *(IntPtr*)exception = *(IntPtr*)other;
    }

    /// <summary>~ElterixAutoProvisioningParams: the parameters own nothing in the host.</summary>
    internal static unsafe void DestroyAutoProvisioningParams(ElterixAutoProvisioningParams* self)
    {
    }

    internal static void AfxThrowInvalidArgException()
    {
        throw new ArgumentException("Invalid argument.");
    }

    internal static unsafe void AfxThrowArchiveException(int cause, char* fileName)
    {
        throw new IOException("Archive error " + cause + (fileName == null ? "" : ": " + new string(fileName)));
    }

    internal static void AfxThrowArchiveException(int cause, int fileName)
    {
        throw new IOException("Archive error " + cause);
    }

    internal static unsafe ATL.IAtlStringMgr* AfxGetStringManager()
    {
        return (ATL.IAtlStringMgr*)NativeHeap.Ptr(typeof(ATL.IAtlStringMgr));
    }

    // ---- CArchive over the host stream it names

    /// <summary>CArchive::Write.</summary>
    internal static unsafe void Write(CArchive* ar, void* buffer, uint count)
    {
        Stream s = NativeHeap.Get<Stream>(ar);
        if (s == null) AfxThrowArchiveException(1, null);
        byte[] bytes = new byte[count];
        Marshal.Copy((IntPtr)buffer, bytes, 0, (int)count);
        s.Write(bytes, 0, (int)count);
    }

    /// <summary>CArchive::Read: the bytes read.</summary>
    internal static unsafe uint Read(CArchive* ar, void* buffer, uint count)
    {
        Stream s = NativeHeap.Get<Stream>(ar);
        if (s == null) return 0;
        byte[] bytes = new byte[count];
        int read = s.Read(bytes, 0, (int)count);
        Marshal.Copy(bytes, 0, (IntPtr)buffer, read);
        return (uint)read;
    }

    internal static unsafe void ArchiveWrite(CArchive* ar, void* buffer, uint count)
    {
        Write(ar, buffer, count);
    }

    internal static unsafe uint ArchiveRead(CArchive* ar, void* buffer, uint count)
    {
        return Read(ar, buffer, count);
    }

    /// <summary>CArchive::operator&lt;&lt;(int).</summary>
    internal static unsafe void WriteInt(CArchive* ar, int value)
    {
        Write(ar, &value, 4u);
    }

    /// <summary>CArchive::operator&gt;&gt;(int&amp;).</summary>
    internal static unsafe void ReadInt(CArchive* ar, int* value)
    {
        if (Read(ar, value, 4u) != 4u) AfxThrowArchiveException(3, null);
    }

    // ---- CMap::operator[]: the value slot of a key, made on first use; the count at +12 follows

    private static readonly object mapsGate = new object();

    private static readonly Dictionary<IntPtr, Dictionary<int, IntPtr>> maps = new Dictionary<IntPtr, Dictionary<int, IntPtr>>();

    private static unsafe int* MapSlot(void* map, int key)
    {
        lock (mapsGate)
        {
            Dictionary<int, IntPtr> slots;
            if (!maps.TryGetValue((IntPtr)map, out slots)) maps[(IntPtr)map] = slots = new Dictionary<int, IntPtr>();
            IntPtr slot;
            if (!slots.TryGetValue(key, out slot))
            {
                slots[key] = slot = (IntPtr)NativeHeap.Alloc(4);
                *(int*)((byte*)map + 12) = slots.Count;
            }
            return (int*)slot;
        }
    }

    internal static unsafe int* NewMapping(df* map, int key) { return MapSlot(map, key); }
    internal static unsafe int* NewMapping(eb* map, ElterixDevice* key) { return MapSlot(map, (int)key); }
    internal static unsafe int* NewMapping(IntegerMap* map, int key) { return MapSlot(map, key); }
    internal static unsafe int* NewMapping(IntegerListMap* map, int key) { return MapSlot(map, key); }
    internal static unsafe int* NewMapping(ActionMap* map, ElterixAction* key) { return MapSlot(map, (int)key); }

    // ---- ATL CString (a slot holding a host string handle)

    /// <summary>CSimpleString::GetString.</summary>
    internal static unsafe char* GetString(ATL.dq* str)
    {
        return NativeHeap.Chars(str->Handle);
    }

    /// <summary>CSimpleString::GetLength.</summary>
    internal static unsafe int GetLength(ATL.dq* str)
    {
        return new string(NativeHeap.Chars(str->Handle)).Length;
    }

    /// <summary>CString::Compare (ordinal, case-sensitive).</summary>
    internal static unsafe int Compare(ATL.ca* str, char* other)
    {
        return string.CompareOrdinal(new string(NativeHeap.Chars(str->Handle)), new string(other));
    }

    internal static unsafe string GetString(ATL.CString* str)
    {
        return str == null ? null : new string(NativeHeap.Chars(str->Handle));
    }
}
