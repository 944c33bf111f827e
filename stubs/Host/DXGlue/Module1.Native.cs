// Stands in for the native half of the DesignXpert glue (065): the MFC/ATL/OLE/CRT helpers its Module1
// calls, working on the host stand-in's native heap. Compiled into 065.
using System;
using System.IO;
using System.Runtime.InteropServices;
using Host;

internal unsafe partial class Module1
{
    internal static void AfxThrowInvalidArgException() { throw new ArgumentException("Invalid argument."); }
    internal static void AfxThrowArchiveException(int cause, char* fileName)
    {
        throw new IOException("Archive error " + cause + (fileName == null ? "" : ": " + new string(fileName)));
    }
    internal static void AfxThrowArchiveException(int cause, int fileName) { throw new IOException("Archive error " + cause); }
    internal static void AfxThrowMemoryException() { throw new OutOfMemoryException(); }
    internal static void AfxThrowOleException(int hr) { throw new COMException("OLE error", hr); }
    internal static ATL.IAtlStringMgr* AfxGetStringManager() { return (ATL.IAtlStringMgr*)NativeHeap.Ptr(typeof(ATL.IAtlStringMgr)); }

    // ---- variants (16 bytes: the type at +0, the value at +8) and BSTRs (length prefix at -4)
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
    internal static char* SysAllocString(char* source)
    {
        uint bytes = source == null ? 0 : (uint)new string(source).Length * 2;
        byte* block = (byte*)NativeHeap.Alloc(bytes + 6);
        *(uint*)block = bytes;
        if (source != null) Buffer.MemoryCopy(source, block + 4, bytes + 2, bytes + 2);
        return (char*)(block + 4);
    }
    internal static void SysFreeString(char* bstr) { if (bstr != null) NativeHeap.Free((byte*)bstr - 4); }
    internal static void SysFreeString(int bstr) { SysFreeString((char*)(IntPtr)bstr); }
}
