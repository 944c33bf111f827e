// Stands in for the MFC/ATL container, string and archive members the DesignXpert glue (065) calls on
// the host's native objects: ATL CString (a slot holds a host string handle, see Host.NativeHeap),
// CMapStringToString (a pointer names the host's Dictionary<string, IntPtr> of value slots), MFC
// lists (32-bit layout: head +4, tail +8, count +12, free chain +16, blocks +20; a node: next +0,
// previous +4, its element +8), CMap slots (kept as in Module1.Maps.cs), the host's NXISafePtr values
// (16 bytes) and CArchive over the host stream it names. Compiled into 065.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using Host;

internal unsafe partial class Module1
{
    // ---- ATL CString

    /// <summary>CString(const wchar_t*), in place.</summary>
    internal static ATL.eh* ConstructString(ATL.eh* str, char* text)
    {
        *(int*)str = NativeHeap.NewString(text == null ? "" : new string(text));
        return str;
    }

    /// <summary>CString::operator=(const wchar_t*).</summary>
    internal static ATL.eh* AssignString(ATL.eh* str, char* text)
    {
        return ConstructString(str, text);
    }

    /// <summary>CString::Compare (ordinal, case-sensitive).</summary>
    internal static int Compare(ATL.eh* str, char* other)
    {
        return string.CompareOrdinal(new string(NativeHeap.Chars(*(int*)str)), other == null ? "" : new string(other));
    }

    /// <summary>CSimpleString::IsEmpty.</summary>
    internal static bool IsEmpty(ATL.gh* str)
    {
        return *NativeHeap.Chars(*(int*)str) == '\0';
    }

    // ---- CMapStringToString and CStringList as the host hands them over

    /// <summary>CMapStringToString::operator[]: the value slot of a key, made when missing.</summary>
    internal static ATL.eh* GetValueAt(CMapStringToString* map, char* key)
    {
        Dictionary<string, IntPtr> slots = NativeHeap.Get<Dictionary<string, IntPtr>>(map);
        if (slots == null) return (ATL.eh*)NativeHeap.Alloc(4);
        string k = new string(key);
        IntPtr slot;
        if (!slots.TryGetValue(k, out slot))
        {
            slots[k] = slot = (IntPtr)NativeHeap.Alloc(4);
            // The host's count, and MFC's count at +12 that the glue reads.
            map->m_nCount = slots.Count;
            *(int*)((byte*)map + 12) = slots.Count;
        }
        return (ATL.eh*)slot;
    }

    /// <summary>Copies the map's pairs into a managed dictionary.</summary>
    internal static void CopyStringMap(CMapStringToString* map, Dictionary<string, string> target)
    {
        Dictionary<string, IntPtr> slots = map == null ? null : NativeHeap.Get<Dictionary<string, IntPtr>>(map);
        if (slots == null || target == null) return;
        foreach (KeyValuePair<string, IntPtr> slot in slots)
            target[slot.Key] = new string(NativeHeap.Chars(*(int*)slot.Value));
    }

    /// <summary>Copies the strings of a CStringList into a managed list (made when null).</summary>
    internal static void CopyStringList(CStringList* list, ref List<string> target)
    {
        if (target == null) target = new List<string>();
        if (list == null) return;
        for (int node = *(int*)((byte*)list + 4); node != 0; node = *(int*)node)
            target.Add(new string(NativeHeap.Chars(*(int*)(node + 8))));
    }

    // ---- CMap slots

    /// <summary>CMap&lt;int, int&gt;::operator[].</summary>
    internal static int* GetValueAt(hd* map, int key)
    {
        return (int*)MapSlot(map, key, sizeof(int));
    }

    private static object SafePtrKey(NXISafePtr* key)
    {
        // A safe pointer the host handed out names its object; one built in place is its 16 bytes.
        object o = NativeHeap.Get<object>(key);
        return o ?? (object)Tuple.Create(*(long*)key, *((long*)key + 1));
    }

    /// <summary>CMap&lt;NXISafePtr, NXISafePtr&gt;::operator[].</summary>
    internal static NXISafePtr* op_Subscript(dh* map, NXISafePtr* key)
    {
        return (NXISafePtr*)MapSlot(map, SafePtrKey(key), 16);
    }

    /// <summary>CMap&lt;CString, NXISafePtr&gt;::operator[].</summary>
    internal static NXISafePtr* op_Subscript(abe* map, char* key)
    {
        return (NXISafePtr*)MapSlot(map, new string(key), 16);
    }

    /// <summary>CMap&lt;int, NXISafePtr&gt;::operator[].</summary>
    internal static NXISafePtr* op_Subscript(abk* map, int key)
    {
        return (NXISafePtr*)MapSlot(map, key, 16);
    }

    /// <summary>NXISafePtr::operator=: the reference (16 bytes) is copied.</summary>
    internal static NXISafePtr* op_Assign(NXISafePtr* target, NXISafePtr* source)
    {
        if (target != source) Buffer.MemoryCopy(source, target, 16, 16);
        return target;
    }

    /// <summary>CMap&lt;CString, NreAttribute*&gt;::RemoveAll: its slots, hash table, free chain and blocks go.</summary>
    internal static void RemoveAll(aeu* map)
    {
        mapSlots.Remove((IntPtr)map);
        *(int*)((byte*)map + 4) = 0;
        *(int*)((byte*)map + 12) = 0;
        *(int*)((byte*)map + 16) = 0;
        FreeDataChain((CPlex*)*(int*)((byte*)map + 20));
        *(int*)((byte*)map + 20) = 0;
    }

    // ---- MFC lists

    private static __POSITION* ListAddTail(void* list, long element)
    {
        byte* node = (byte*)NativeHeap.Alloc(16);
        int tail = *(int*)((byte*)list + 8);
        *(int*)(node + 4) = tail;
        *(long*)(node + 8) = element;
        if (tail != 0) *(int*)tail = (int)node; else *(int*)((byte*)list + 4) = (int)node;
        *(int*)((byte*)list + 8) = (int)node;
        *(int*)((byte*)list + 12) += 1;
        return (__POSITION*)node;
    }

    /// <summary>CPtrList::AddTail.</summary>
    internal static __POSITION* AddTail(CPtrList* list, void* element)
    {
        return ListAddTail(list, (long)element);
    }

    /// <summary>CList&lt;NreDevice*&gt;::AddTail.</summary>
    internal static __POSITION* AddTail(aei* list, NreDevice** element)
    {
        return ListAddTail(list, (long)*element);
    }

    /// <summary>CList&lt;NreDevice*&gt;::AddTail, for the glue's device lists of the other instance.</summary>
    internal static __POSITION* AddTail(ha* list, NreDevice** element)
    {
        return ListAddTail(list, (long)*element);
    }

    /// <summary>CList::RemoveAll: head, tail, count and free chain are cleared and the blocks freed.</summary>
    internal static void cti(dj* list)
    {
        for (int i = 4; i <= 16; i += 4) *(int*)((byte*)list + i) = 0;
        FreeDataChain((CPlex*)*(int*)((byte*)list + 20));
        *(int*)((byte*)list + 20) = 0;
    }

    /// <summary>CPlex::FreeDataChain: the blocks go back to the host heap.</summary>
    internal static void FreeDataChain(CPlex* blocks)
    {
        if (blocks != null) NativeHeap.Free(blocks);
    }

    /// <summary>CDWordArray::SetSize: the elements kept, new ones zero; a size of 0 frees them.</summary>
    internal static void SetSize(ic* array, int newSize, int growBy)
    {
        if (newSize < 0) AfxThrowInvalidArgException();
        uint* data = null;
        if (newSize > 0)
        {
            data = (uint*)NativeHeap.Alloc((uint)newSize * 4);
            int keep = Math.Min(newSize, array->m_nSize);
            if (array->m_pElements != null && keep > 0) Buffer.MemoryCopy(array->m_pElements, data, newSize * 4L, keep * 4L);
        }
        if (array->m_pElements != null) NativeHeap.Free(array->m_pElements);
        array->m_pElements = data;
        array->m_nSize = newSize;
    }

    // ---- CArchive over the host stream it names

    private static Stream ArchiveStream(CArchive* ar)
    {
        Stream s = NativeHeap.Get<Stream>(ar);
        if (s == null) AfxThrowArchiveException(1, null);
        return s;
    }

    /// <summary>CArchive::Write.</summary>
    internal static void ArchiveWrite(CArchive* ar, void* buffer, uint count)
    {
        byte[] bytes = new byte[count];
        Marshal.Copy((IntPtr)buffer, bytes, 0, (int)count);
        ArchiveStream(ar).Write(bytes, 0, (int)count);
    }

    /// <summary>CArchive::Read: the bytes read (fewer at the end of the stream).</summary>
    internal static uint ArchiveRead(CArchive* ar, void* buffer, uint count)
    {
        Stream s = ArchiveStream(ar);
        byte[] bytes = new byte[count];
        int read = 0, n;
        while (read < count && (n = s.Read(bytes, read, (int)count - read)) > 0) read += n;
        Marshal.Copy(bytes, 0, (IntPtr)buffer, read);
        return (uint)read;
    }

    /// <summary>CArchive::operator&lt;&lt;(int).</summary>
    internal static void op_LeftShift(CArchive* ar, int value)
    {
        ArchiveWrite(ar, &value, 4u);
    }

    /// <summary>CArchive::operator&gt;&gt;(int&amp;).</summary>
    internal static void op_RightShift(CArchive* ar, int* value)
    {
        if (ArchiveRead(ar, value, 4u) != 4u) AfxThrowArchiveException(3, null);
    }

    /// <summary>CArchive::WriteCount (4 bytes, as ReadCount reads it).</summary>
    internal static void WriteCount(CArchive* ar, uint count)
    {
        ArchiveWrite(ar, &count, 4u);
    }

    /// <summary>CArchive::ReadCount.</summary>
    internal static uint ReadCount(CArchive* ar)
    {
        uint count;
        if (ArchiveRead(ar, &count, 4u) != 4u) AfxThrowArchiveException(3, null);
        return count;
    }
}
