// Stands in for the Win32/GDI+/CRT calls of the DesignXpert glue (065). The host stand-in has no native
// windows or device contexts: window calls only draw, so they are no-ops; memory and locks do real work.
using System;
using System.Threading;

internal unsafe partial class Module1
{
    private static uint lastError;

    internal static int SendMessageW(long hWnd, uint msg, uint wParam, int lParam) { return 0; }
    internal static int SendMessageW(void* hWnd, uint msg, uint wParam, int lParam) { return 0; }
    internal static int EnableWindow(long hWnd, int bEnable) { return 0; }
    internal static int InvalidateRect(long hWnd, int lpRect, int bErase) { return 1; }
    internal static int SetWindowPos(long hWnd, int hWndInsertAfter, int x, int y, int cx, int cy, uint flags) { return 1; }
    internal static int GetClientRect(long hWnd, tagRECT* lpRect) { *lpRect = default(tagRECT); return 1; }
    internal static int DeleteDC(uint hDC) { return 1; }
    /// <summary>
    /// Nothing in this stub sets lastError, so this always answers 0, unlike Win32, which gives the
    /// calling thread's last error code.
    /// </summary>
    internal static uint GetLastError() { return lastError; }

    internal static void GdiplusShutdown(uint token) { }
    /// <summary>
    /// The clone is the very same format pointer, unlike GDI+, which makes a separate string format
    /// object.
    /// </summary>
    internal static Gdiplus.Status GdipCloneStringFormat(void* format, void** clone) { *clone = format; return Gdiplus.Status.Ok; }

    internal static int InitializeCriticalSectionHelper(_RTL_CRITICAL_SECTION* cs, uint spinCount, uint flags) { cs->LockCount = 0; return 1; }
    private static readonly System.Collections.Generic.Dictionary<IntPtr, object> sections = new System.Collections.Generic.Dictionary<IntPtr, object>();
    private static object Section(_RTL_CRITICAL_SECTION* cs)
    {
        lock (sections) { object o; if (!sections.TryGetValue((IntPtr)cs, out o)) sections[(IntPtr)cs] = o = new object(); return o; }
    }
    internal static void EnterCriticalSection(_RTL_CRITICAL_SECTION* cs) { Monitor.Enter(Section(cs)); }
    internal static void LeaveCriticalSection(_RTL_CRITICAL_SECTION* cs) { Monitor.Exit(Section(cs)); }

    internal static int memmove_s(void* dest, uint destMax, void* src, uint count)
    {
        if (count > destMax) return 34; // ERANGE
        Buffer.MemoryCopy(src, dest, destMax, count);
        return 0;
    }

    internal static int CompareString(ATL.eh* str, char* other) { return string.CompareOrdinal(new string(Host.NativeHeap.Chars(*(int*)str)), new string(other)); }

    internal static void __ExceptionPtrDestroy(std.exception_ptr* e) { *(long*)e = 0; }
    internal static void __ExceptionPtrCopy(std.exception_ptr* e, std.exception_ptr* rhs) { *(long*)e = *(long*)rhs; }
}
