// Stands in for ATL's CString as the host hands it to the managed side: a string kept in host memory
// (see Host.NativeHeap.NewString); GetRawData is its characters.
using System;
using Host;

public unsafe struct CString
{
    public int Handle;

    public IntPtr GetRawData
    {
        get { return (IntPtr)NativeHeap.Chars(Handle); }
    }

    /// <summary>A new CString in host memory holding the text.</summary>
    public static CString* Make(string text)
    {
        CString* s = (CString*)NativeHeap.Alloc((uint)sizeof(CString));
        s->Handle = NativeHeap.NewString(text);
        return s;
    }
}
