/*
 * Wraps the Win32 GetLastError and FormatMessage calls, using kernel32 on Win32NT and coredll on
 * WinCE, and throwing SystemException on any other platform. The no-argument a() chains them: it
 * reads the last error code and turns it into message text with the code appended in hex. One more
 * helper copies a block of unmanaged memory into a new byte array.
 */
using System;
using System.Security;
using System.Runtime.InteropServices;
using System.ComponentModel;

namespace nsoftware.Sys.Internal.Private
{
  [EditorBrowsable(EditorBrowsableState.Never)]
  public sealed class iph80d
  {
    private const int FORMAT_MESSAGE_ALLOCATE_BUFFER = 0x00000100;
    private const int FORMAT_MESSAGE_IGNORE_INSERTS = 0x00000200;
    private const int FORMAT_MESSAGE_FROM_SYSTEM = 0x00001000;

    [DllImport("Kernel32.dll", EntryPoint = "GetLastError")]
    private static extern int GetLastErrorNt();

    [DllImport("coredll.dll", EntryPoint = "GetLastError")]
    private static extern int GetLastErrorCe();

    public static int b()
    {
      switch (Environment.OSVersion.Platform)
      {
        case PlatformID.Win32NT:
          return GetLastErrorNt();

        case PlatformID.WinCE:
          return GetLastErrorCe();
      }

      String msg = String.Format("GetLastError not supported on current operating system ({0}).", Environment.OSVersion.ToString());
      throw new SystemException(msg);
    }

    [DllImport("Kernel32.dll", EntryPoint = "FormatMessage", CharSet = CharSet.Auto, SetLastError = false)]
    private static extern int FormatMessageNt(Int32 flags, IntPtr source, Int32 messageId, Int32 languageId, ref string buffer, Int32 size, IntPtr arguments);

    [DllImport("coredll.dll", EntryPoint = "FormatMessage", CharSet = CharSet.Auto, SetLastError = false)]
    private static extern int FormatMessageCe(Int32 flags, IntPtr source, Int32 messageId, Int32 languageId, ref string buffer, Int32 size, IntPtr arguments);

    internal static int a(Int32 flags, IntPtr source, Int32 messageId, Int32 languageId, ref string buffer, Int32 size, IntPtr arguments)
    {
      switch (Environment.OSVersion.Platform)
      {
        case PlatformID.Win32NT:
          return FormatMessageNt(flags, source, messageId, languageId, ref buffer, size, arguments);

        case PlatformID.WinCE:
          return FormatMessageCe(flags, source, messageId, languageId, ref buffer, size, arguments);
      }

      String msg = String.Format("FormatMessage not supported on current operating system ({0}).", Environment.OSVersion.ToString());
      throw new SystemException(msg);
    }

    public static String a()
    {
      return a(iph80d.b());
    }

    public static String a(int err)
    {
      // Asks the system to allocate the buffer and to supply its own message text for err, without
      // substituting any insert arguments.
      int Y = FORMAT_MESSAGE_ALLOCATE_BUFFER | FORMAT_MESSAGE_IGNORE_INSERTS | FORMAT_MESSAGE_FROM_SYSTEM;
      string buf = "";
      // n is the number of characters written; trailing CR and LF characters are then cut from
      // that count before the text is used.
      int n = a(Y, IntPtr.Zero, err, 0, ref buf, 0, System.IntPtr.Zero);
      while (n > 0 && (buf[n-1] == '\r' || buf[n-1] == '\n')) n--;
      // For example, text "Not found.\r\n" with err 26 yields "Not found. (1a)"; if nothing is
      // written, n is 0 and only " (1a)" remains.
      return String.Format("{0} ({1:x})", buf.Substring(0, n), err);
    }

    /// <summary>
    /// Returns null for a zero pointer; otherwise it copies exactly l bytes, so l must not exceed
    /// the readable size at p.
    /// </summary>
    public static byte[] a(IntPtr p, int l)
    {
      if (p == System.IntPtr.Zero)
        return null;

      byte[] ret = new byte[l];
      System.Runtime.InteropServices.Marshal.Copy(p, ret, 0, l);
      return ret;
    }
  }
}
