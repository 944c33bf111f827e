// Stands in for the MFC, CRT and COM support functions DxAPI's module calls: its heap (operator
// new/delete over the host heap), the MFC and COM exceptions, memcpy_s, CoTaskMemAlloc, SEH raises and
// the floating-point control word. Compiled into DxAPI.
using System;
using System.Runtime.InteropServices;
using Host;

internal static unsafe partial class Module1
{
    internal static void* @new(uint size) { return NativeHeap.Alloc(size); }

    internal static void delete(void* p, uint size) { NativeHeap.Free(p); }

    internal static void AfxThrowInvalidArgException() { throw new ArgumentException("Invalid argument."); }

    internal static void AfxThrowMemoryException() { throw new OutOfMemoryException(); }

    internal static void _com_issue_error(int hr) { throw new COMException("COM error", hr); }

    internal static void RaiseException(uint code, uint flags, uint count, void* args)
    {
        throw new SEHException("Native exception 0x" + code.ToString("X8"));
    }

    internal static void* CoTaskMemAlloc(uint size) { return (void*)Marshal.AllocCoTaskMem((int)size); }

    /// <summary>memcpy_s: 0, or 34 (ERANGE) when the destination is too small, 22 for a null pointer.</summary>
    internal static int memcpy_s(void* dst, uint dstMax, void* src, uint count)
    {
        if (count == 0) return 0;
        if (dst == null || src == null) return 22;
        if (count > dstMax) return 34;
        Buffer.MemoryCopy(src, dst, dstMax, count);
        return 0;
    }

    /// <summary>_controlfp: the managed runtime keeps its own floating-point state; the previous word is reported unchanged.</summary>
    internal static uint _controlfp(uint value, uint mask) { return 0x9001F; }

    internal static void __ExceptionPtrCopy(void* dst, void* src) { *(IntPtr*)dst = *(IntPtr*)src; }

    internal static void __ExceptionPtrDestroy(void* p) { *(IntPtr*)p = IntPtr.Zero; }
}
