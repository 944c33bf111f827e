// Stands in for MFC's CArchive members the DesignXpert glue (065) calls: an archive pointer names the
// host stream it reads or writes (Host.NativeHeap); counts keep MFC's form (a WORD, or 0xFFFF and a DWORD).
using System;
using System.IO;
using System.Runtime.InteropServices;
using Host;

internal unsafe partial class Module1
{
    /// <summary>CArchive::Write.</summary>
    internal static void Write(CArchive* ar, void* buffer, uint count)
    {
        Stream s = NativeHeap.Get<Stream>(ar);
        if (s == null) AfxThrowArchiveException(1, null);
        byte[] bytes = new byte[count];
        Marshal.Copy((IntPtr)buffer, bytes, 0, (int)count);
        s.Write(bytes, 0, (int)count);
    }

    /// <summary>CArchive::Read: the bytes read (fewer at the end of the stream).</summary>
    internal static uint Read(CArchive* ar, void* buffer, uint count)
    {
        Stream s = NativeHeap.Get<Stream>(ar);
        if (s == null) return 0;
        byte[] bytes = new byte[count];
        int read = 0, n;
        while (read < (int)count && (n = s.Read(bytes, read, (int)count - read)) > 0) read += n;
        Marshal.Copy(bytes, 0, (IntPtr)buffer, read);
        return (uint)read;
    }

    /// <summary>CArchive::WriteCount.</summary>
    internal static void emm(CArchive* ar, uint count)
    {
        ushort word = count < 0xFFFF ? (ushort)count : (ushort)0xFFFF;
        Write(ar, &word, 2u);
        if (word == 0xFFFF) Write(ar, &count, 4u);
    }

    /// <summary>CArchive::ReadCount; a short read is MFC's end-of-file error (3).</summary>
    internal static uint emn(CArchive* ar)
    {
        ushort word;
        if (Read(ar, &word, 2u) != 2u) AfxThrowArchiveException(3, null);
        if (word != 0xFFFF) return word;
        uint count;
        if (Read(ar, &count, 4u) != 4u) AfxThrowArchiveException(3, null);
        return count;
    }
}
