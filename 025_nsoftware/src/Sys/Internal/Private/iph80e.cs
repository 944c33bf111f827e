/*
 * Platform-switching wrappers for Win32 memory, time and error functions. Each calls the kernel32
 * import on Win32NT and the coredll import on WinCE, and throws SystemException elsewhere. The
 * first a method uses the time helpers: it converts a file time to local time, then to a
 * system-time struct, and formats that struct using names from monthNames. The other helpers read
 * the current system time, turn a system time back into a file time, and fetch the last error code
 * and its raw message text.
 */
using System;
using System.Runtime.InteropServices;
using System.ComponentModel;

namespace nsoftware.Sys.Internal.Private
{
  [EditorBrowsable(EditorBrowsableState.Never)]
  internal class iph80e
  {
    private const int FORMAT_MESSAGE_ALLOCATE_BUFFER = 0x00000100;
    private const int FORMAT_MESSAGE_IGNORE_INSERTS = 0x00000200;
    private const int FORMAT_MESSAGE_FROM_SYSTEM = 0x00001000;

    /// <summary>
    /// Returns an empty string if either conversion fails. The format receives {0} systemTime.d,
    /// {1} the month name, {2} systemTime.a, {3} e, {4} f and {5} g; for example, b = 3 passes
    /// "Mar" as argument {1}.
    /// </summary>
    internal static unsafe string a(iph80g fileTime, string format)
    {
      iph80c systemTime;
      iph80g localFileTime;
      // The local-time step must come first, because the second conversion only splits the value
      // into fields and does not apply any time-zone offset.
      if (!a(&fileTime, &localFileTime))
        return "";

      if (!a(&localFileTime, &systemTime))
        return "";

      // systemTime.b indexes monthNames directly, so it must lie in 0..12; a larger value throws
      // IndexOutOfRangeException.
      return String.Format(format, systemTime.d, monthNames[(int)systemTime.b], systemTime.a, systemTime.e, systemTime.f, systemTime.g);
    }

    [DllImport("kernel32.dll", EntryPoint = "RtlMoveMemory")]
    private static extern unsafe int RtlMoveMemoryNt(byte* destination, byte* source, int length);

    /// <summary>
    /// WinCE has no RtlMoveMemory import here, so bytes are copied one at a time from the start and
    /// 0 is returned. On either platform, length must fit both buffers.
    /// </summary>
    internal static unsafe int a(byte* destination, byte* source, int length)
    {
      if (Environment.OSVersion.Platform == PlatformID.Win32NT)
        return RtlMoveMemoryNt(destination, source, length);

      if (Environment.OSVersion.Platform == PlatformID.WinCE)
      {
        for (int i = 0; i < length; i++)
          destination[i] = source[i];

        return 0;
      }

      String msg = String.Format("RtlMoveMemory not supported on current operating system ({0}).", Environment.OSVersion.ToString());
      throw new SystemException(msg);
    }

    [DllImport("kernel32.dll", EntryPoint = "FileTimeToLocalFileTime")]
    private static extern unsafe bool FileTimeToLocalFileTimeNt(iph80g* fileTime, iph80g* localFileTime);

    [DllImport("coredll.dll", EntryPoint = "FileTimeToLocalFileTime")]
    private static extern unsafe bool FileTimeToLocalFileTimeCe(iph80g* fileTime, iph80g* localFileTime);

    /// <summary>
    /// Converts using the system's current time-zone settings and returns the import's success
    /// flag, which is false when the conversion fails.
    /// </summary>
    internal static unsafe bool a(iph80g* fileTime, iph80g* localFileTime)
    {
      if (Environment.OSVersion.Platform == PlatformID.Win32NT)
        return FileTimeToLocalFileTimeNt(fileTime, localFileTime);
      
      if (Environment.OSVersion.Platform == PlatformID.WinCE)
        return FileTimeToLocalFileTimeCe(fileTime, localFileTime);

      String msg = String.Format("FileTimeToLocalFileTime not supported on current operating system ({0}).", Environment.OSVersion.ToString());
      throw new SystemException(msg);
    }

    [DllImport("kernel32.dll", EntryPoint = "FileTimeToSystemTime")]
    private static extern unsafe bool FileTimeToSystemTimeNt(iph80g* fileTime, iph80c* systemTime);

    [DllImport("coredll.dll", EntryPoint = "FileTimeToSystemTime")]
    private static extern unsafe bool FileTimeToSystemTimeCe(iph80g* fileTime, iph80c* systemTime);

    internal static unsafe bool a(iph80g* fileTime, iph80c* systemTime)
    {
      if (Environment.OSVersion.Platform == PlatformID.Win32NT)
        return FileTimeToSystemTimeNt(fileTime, systemTime);

      if (Environment.OSVersion.Platform == PlatformID.WinCE)
        return FileTimeToSystemTimeCe(fileTime, systemTime);

      String msg = String.Format("FileTimeToSystemTime not supported on current operating system ({0}).", Environment.OSVersion.ToString());
      throw new SystemException(msg);
    }

    [DllImport("kernel32.dll", EntryPoint = "GetSystemTime")]
    private static extern bool GetSystemTimeNt(ref iph80c systemTime);

    [DllImport("coredll.dll", EntryPoint = "GetSystemTime")]
    private static extern bool GetSystemTimeCe(ref iph80c systemTime);

    /// <summary>
    /// Fills systemTime in place with the current UTC time.
    /// </summary>
    internal static bool a(ref iph80c systemTime)
    {
      if (Environment.OSVersion.Platform == PlatformID.Win32NT)
        return GetSystemTimeNt(ref systemTime);

      if (Environment.OSVersion.Platform == PlatformID.WinCE)
        return GetSystemTimeCe(ref systemTime);

      String msg = String.Format("GetSystemTime not supported on current operating system ({0}).", Environment.OSVersion.ToString());
      throw new SystemException(msg);
    }

    [DllImport("kernel32.dll", EntryPoint = "SystemTimeToFileTime")]
    private static extern bool SystemTimeToFileTimeNt(ref iph80c systemTime, ref iph80g fileTime);

    [DllImport("coredll.dll", EntryPoint = "SystemTimeToFileTime")]
    private static extern bool SystemTimeToFileTimeCe(ref iph80c systemTime, ref iph80g fileTime);

    /// <summary>
    /// Reverse of the split in the first a method: it packs systemTime into fileTime, and fileTime
    /// is passed by reference so it is written in place.
    /// </summary>
    internal static bool a(ref iph80c systemTime, ref iph80g fileTime)
    {
      if (Environment.OSVersion.Platform == PlatformID.Win32NT)
        return SystemTimeToFileTimeNt(ref systemTime, ref fileTime);

      if (Environment.OSVersion.Platform == PlatformID.WinCE)
        return SystemTimeToFileTimeCe(ref systemTime, ref fileTime);

      String msg = String.Format("SystemTimeToFileTime not supported on current operating system ({0}).", Environment.OSVersion.ToString());
      throw new SystemException(msg);
    }

    [DllImport("kernel32.dll", EntryPoint = "GetLastError")]
    private static extern int GetLastErrorNt();

    [DllImport("coredll.dll", EntryPoint = "GetLastError")]
    private static extern int GetLastErrorCe();

    /// <summary>
    /// Same dispatch as iph80d.b; a() below uses it to get the error code.
    /// </summary>
    internal static int b()
    {
      if (Environment.OSVersion.Platform == PlatformID.Win32NT)
        return GetLastErrorNt();

      if (Environment.OSVersion.Platform == PlatformID.WinCE)
        return GetLastErrorCe();

      String msg = String.Format("GetLastError not supported on current operating system ({0}).", Environment.OSVersion.ToString());
      throw new SystemException(msg);
    }

    [DllImport("kernel32.dll", EntryPoint = "FormatMessage", CharSet = CharSet.Auto)]
    private static extern int FormatMessageNt(int flags, IntPtr source, int messageId, int languageId, ref string buffer, int size, IntPtr arguments);

    [DllImport("coredll.dll", EntryPoint = "FormatMessage", CharSet = CharSet.Auto)]
    private static extern int FormatMessageCe(int flags, IntPtr source, int messageId, int languageId, ref string buffer, int size, IntPtr arguments);

    private static int FormatMessage(int flags, IntPtr source, int messageId, int languageId, ref string buffer, int size, IntPtr arguments)
    {
      if (Environment.OSVersion.Platform == PlatformID.Win32NT)
        return FormatMessageNt(flags, source, messageId, languageId, ref buffer, size, arguments);

      if (Environment.OSVersion.Platform == PlatformID.WinCE)
        return FormatMessageCe(flags, source, messageId, languageId, ref buffer, size, arguments);

      String msg = String.Format("FormatMessage not supported on current operating system ({0}).", Environment.OSVersion.ToString());
      throw new SystemException(msg);
    }

    /// <summary>
    /// Unlike iph80d.a, this returns the system text for the last error as it comes back. Trailing
    /// line breaks are kept, no code is appended, and the FormatMessage return value is ignored.
    /// </summary>
    internal static String a()
    {
      int Y = FORMAT_MESSAGE_ALLOCATE_BUFFER | FORMAT_MESSAGE_IGNORE_INSERTS | FORMAT_MESSAGE_FROM_SYSTEM;
      string buf = "";
      FormatMessage(Y, System.IntPtr.Zero, iph80e.b(), 0, ref buf, 0, IntPtr.Zero);
      return buf;
    }

    /// <summary>
    /// Index 0 is empty so that 1-based month numbers map straight to names, for example 12 to
    /// "Dec".
    /// </summary>
    static string[] monthNames = { "", "Jan", "Feb", "Mar", "Apr", "May", "Jun", "Jul", "Aug", "Sep", "Oct", "Nov", "Dec"};
  }
}
