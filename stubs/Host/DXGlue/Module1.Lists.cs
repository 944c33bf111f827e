// Stands in for the MFC collection members the DesignXpert glue (065) calls, in the 32-bit layout
// the glue reads: CList (head +4, tail +8, count +12, free nodes +16, blocks +20; a node is next +0,
// prev +4, value +8), CArray (data +4, size +8, capacity +12, grow-by +16), CMap::operator[] and
// CompareElements. Memory comes from the host's native heap (Host.NativeHeap).
using System;
using Host;

internal unsafe partial class Module1
{
    /// <summary>CPlex::FreeDataChain: each block of a list's nodes goes back to the host heap.</summary>
    internal static void FreeDataChain(int blocks)
    {
        while (blocks != 0)
        {
            int next = *(int*)blocks;
            NativeHeap.Free((void*)blocks);
            blocks = next;
        }
    }

    /// <summary>CList&lt;unsigned&gt;::AddTail: a node (a free one first) holding the value, linked after the tail.</summary>
    internal static __POSITION* AddTail(iv* list, uint* value)
    {
        byte* l = (byte*)list;
        int node = *(int*)(l + 16);
        if (node != 0) *(int*)(l + 16) = *(int*)node;
        else node = (int)NativeHeap.Alloc(12);
        int tail = *(int*)(l + 8);
        *(int*)node = 0;
        *(int*)(node + 4) = tail;
        *(uint*)(node + 8) = *value;
        if (tail != 0) *(int*)tail = node;
        else *(int*)(l + 4) = node;
        *(int*)(l + 8) = node;
        *(int*)(l + 12) += 1;
        return (__POSITION*)node;
    }

    /// <summary>CArray&lt;CBCGPChartValue&gt;::SetSize (16-byte elements).</summary>
    internal static void SetSize(gx* array, int newSize, int growBy) { CArraySetSize(array, newSize, growBy, 16); }

    /// <summary>CArray&lt;CBCGPRect&gt;::SetSize (32-byte elements).</summary>
    internal static void SetSize(oc* array, int newSize, int growBy) { CArraySetSize(array, newSize, growBy, 32); }

    /// <summary>CArray&lt;CBCGPDigit::XSegment&gt;::SetSize (112-byte elements).</summary>
    internal static void SetSize(oo* array, int newSize, int growBy) { CArraySetSize(array, newSize, growBy, 112); }

    /// <summary>
    /// CArray::SetSize as MFC does it: new elements start zeroed, the buffer grows by the grow-by
    /// count (or by a size-based step when it is 0) and keeps the elements already held.
    /// </summary>
    private static void CArraySetSize(void* array, int newSize, int growBy, int elementSize)
    {
        byte* a = (byte*)array;
        if (newSize < 0) AfxThrowInvalidArgException();
        if (growBy >= 0) *(int*)(a + 16) = growBy;
        int data = *(int*)(a + 4), size = *(int*)(a + 8), max = *(int*)(a + 12);
        if (newSize == 0)
        {
            if (data != 0) NativeHeap.Free((void*)data);
            *(int*)(a + 4) = *(int*)(a + 8) = *(int*)(a + 12) = 0;
            return;
        }
        if (newSize <= max && data != 0)
        {
            for (int i = size * elementSize; i < newSize * elementSize; i++) ((byte*)data)[i] = 0;
            *(int*)(a + 8) = newSize;
            return;
        }
        int step = *(int*)(a + 16);
        if (step == 0) step = Math.Min(1024, Math.Max(4, size / 8));
        int newMax = data == 0 ? Math.Max(newSize, growBy > 0 ? growBy : 0) : Math.Max(newSize, max + step);
        byte* block = (byte*)NativeHeap.Alloc((uint)(newMax * elementSize));
        if (data != 0)
        {
            Buffer.MemoryCopy((void*)data, block, (long)newMax * elementSize, (long)size * elementSize);
            NativeHeap.Free((void*)data);
        }
        *(int*)(a + 4) = (int)block;
        *(int*)(a + 8) = newSize;
        *(int*)(a + 12) = newMax;
    }

    /// <summary>CMap&lt;int, int&gt;::operator[] (the device-flag map).</summary>
    internal static int* op_Subscript(zk* map, int key) { return (int*)MapSlot(map, key, sizeof(int)); }

    /// <summary>CMap&lt;int, int&gt;::operator[] (the folder map).</summary>
    internal static int* op_Subscript(zi* map, int key) { return (int*)MapSlot(map, key, sizeof(int)); }

    /// <summary>
    /// CompareElements for NXISafePtr (operator==): equal when both refer to the same host object,
    /// or, for copies naming none, when their 16 bytes are the same.
    /// </summary>
    internal static int op_Equality(NXISafePtr* first, NXISafePtr* second)
    {
        if (first == second) return 1;
        object a = NativeHeap.Get<object>(first), b = NativeHeap.Get<object>(second);
        if (a != null || b != null) return ReferenceEquals(a, b) ? 1 : 0;
        return ((long*)first)[0] == ((long*)second)[0] && ((long*)first)[1] == ((long*)second)[1] ? 1 : 0;
    }
}
