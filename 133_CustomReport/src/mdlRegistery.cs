/*
 * Declares Win32 imports from advapi32, kernel32, user32 and hhctrl.ocx, together with the
 * constants and structs they take, and builds a few helpers on them. SetValueEx writes a string or
 * DWORD value to an open key. QueryValue, QueryValueCR and QueryValueSP open a key under a root
 * with read rights, read one value through QueryValueEx and close the key; QueryValueLM does the
 * same through the managed Microsoft.Win32 registry API. ExecCmd starts a command line as a new
 * process and polls until it ends, pumping Windows Forms messages meanwhile. Handles are carried
 * as 32-bit int throughout.
 */
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System.Runtime.CompilerServices;
using Microsoft.Win32;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace CustomReport
{
    internal static partial class mdlRegistery
    {
        /// <summary>
        /// Registry value type codes. SetValueEx switches on them and passes the same code to
        /// RegSetValueEx as dwType.
        /// </summary>
        public const int REG_SZ = 1;
        /// <summary>
        /// Creation flag that ExecCmd passes to CreateProcessA.
        /// </summary>
        private const int NORMAL_PRIORITY_CLASS = 32;

        public const int REG_DWORD = 4;
        public const string COM_ERR_MSG = "Failed to communicate with COM Server. \r\nPlease restart your system.";

        /// <summary>
        /// Status codes to compare with the int the registry functions return. 0 means success, and
        /// 259 is what enumeration calls return once no entries remain.
        /// </summary>
        public const short ERROR_NONE = 0;
        public const short ERROR_BADDB = 1;
        public const short ERROR_BADKEY = 2;
        public const short ERROR_CANTOPEN = 3;
        public const short ERROR_CANTREAD = 4;
        public const short ERROR_CANTWRITE = 5;
        public const short ERROR_OUTOFMEMORY = 6;
        public const short ERROR_INVALID_PARAMETER = 7;
        public const short ERROR_ACCESS_DENIED = 8;
        public const short ERROR_INVALID_PARAMETERS = 87;
        public const short ERROR_NO_MORE_ITEMS = 259;

        /// <summary>
        /// Access-mask bits. The P/Invoke query helpers OR STANDARD_RIGHTS_READ, KEY_QUERY_VALUE,
        /// KEY_ENUMERATE_SUB_KEYS and KEY_NOTIFY, giving 131072 + 1 + 8 + 16 = 131097.
        /// </summary>
        public const short KEY_ALL_ACCESS = 63;
        public const short REG_OPTION_NON_VOLATILE = 0;
        public const int READ_CONTROL = 131072;
        public const int STANDARD_RIGHTS_WRITE = 131072;
        public const short KEY_SET_VALUE = 2;
        public const short KEY_CREATE_SUB_KEY = 4;
        public const int SYNCHRONIZE = 1048576;
        public const int STANDARD_RIGHTS_READ = 131072;
        public const short KEY_QUERY_VALUE = 1;
        public const short KEY_ENUMERATE_SUB_KEYS = 8;
        public const short KEY_NOTIFY = 16;
        public const bool KEY_WRITE = true;
        public const bool KEY_READ = true;

        /// <summary>
        /// Command codes for the uCommand argument of HtmlHelp.
        /// </summary>
        public const short HH_DISPLAY_TOPIC = 0;
        public const short HH_HELP_CONTEXT = 15;

        /// <summary>
        /// String parameters are marshalled as VBByRefStr, apart from the AnsiBStr binding below,
        /// so the native side can write into the caller's string and the result comes back through
        /// ref.
        /// </summary>
        [DllImport("user32", EntryPoint = "PostMessageA", CallingConvention = CallingConvention.Winapi, CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true)]
        public static extern int PostMessage(int hwnd, int wMsg, int wParam, int lParam);
        [DllImport("kernel32", EntryPoint = "TerminateProcess", CallingConvention = CallingConvention.Winapi, CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true)]
        public static extern int TerminateProcess(int hProcess, int uExitCode);
        [DllImport("user32", EntryPoint = "SetWindowPos", CallingConvention = CallingConvention.Winapi, CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true)]
        public static extern int SetWindowPos(int hwnd, int hWndInsertAfter, int x, int y, int cx, int cy, int wFlags);
        [DllImport("advapi32.dll", EntryPoint = "RegCloseKey", CallingConvention = CallingConvention.Winapi, CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true)]
        public static extern int RegCloseKey(int hkey);
        [DllImport("advapi32.dll", EntryPoint = "RegCreateKeyA", CallingConvention = CallingConvention.Winapi, CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true)]
        public static extern int RegCreateKey(int hkey, [MarshalAs(UnmanagedType.VBByRefStr)] ref string lpSubKey, ref int phkResult);
        [DllImport("advapi32.dll", EntryPoint = "RegCreateKeyExA", CallingConvention = CallingConvention.Winapi, CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true)]
        public static extern int RegCreateKeyEx(int hkey, [MarshalAs(UnmanagedType.VBByRefStr)] ref string lpSubKey, int Reserved, [MarshalAs(UnmanagedType.VBByRefStr)] ref string lpClass, int dwOptions, int samDesired, int lpSecurityAttributes, ref int phkResult, ref int lpdwDisposition);
        [DllImport("advapi32.dll", EntryPoint = "RegOpenKeyExA", CallingConvention = CallingConvention.Winapi, CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true)]
        public static extern int RegOpenKeyEx(int hkey, [MarshalAs(UnmanagedType.VBByRefStr)] ref string lpSubKey, int ulOptions, int samDesired, ref int phkResult);
        /// <summary>
        /// These three bindings of RegQueryValueExA differ only in lpData: a string buffer, an int
        /// for DWORD data, and a plain int so that 0 can be passed to ask only for the type and the
        /// needed byte count in lpType and lpcbData.
        /// </summary>
        [DllImport("advapi32.dll", EntryPoint = "RegQueryValueExA", CallingConvention = CallingConvention.Winapi, CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true)]
        public static extern int RegQueryValueExString(int hkey, [MarshalAs(UnmanagedType.VBByRefStr)] ref string lpValueName, int lpReserved, ref int lpType, [MarshalAs(UnmanagedType.VBByRefStr)] ref string lpData, ref int lpcbData);
        [DllImport("advapi32.dll", EntryPoint = "RegQueryValueExA", CallingConvention = CallingConvention.Winapi, CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true)]
        public static extern int RegQueryValueExLong(int hkey, [MarshalAs(UnmanagedType.VBByRefStr)] ref string lpValueName, int lpReserved, ref int lpType, ref int lpData, ref int lpcbData);
        [DllImport("advapi32.dll", EntryPoint = "RegQueryValueExA", CallingConvention = CallingConvention.Winapi, CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true)]
        public static extern int RegQueryValueExNULL(int hkey, [MarshalAs(UnmanagedType.VBByRefStr)] ref string lpValueName, int lpReserved, ref int lpType, int lpData, ref int lpcbData);
        [DllImport("advapi32.dll", EntryPoint = "RegSetValueExA", CallingConvention = CallingConvention.Winapi, CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true)]
        public static extern int RegSetValueExString(int hkey, [MarshalAs(UnmanagedType.VBByRefStr)] ref string lpValueName, int Reserved, int dwType, [MarshalAs(UnmanagedType.VBByRefStr)] ref string lpValue, int cbData);
        [DllImport("advapi32.dll", EntryPoint = "RegSetValueExA", CallingConvention = CallingConvention.Winapi, CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true)]
        public static extern int RegSetValueExLong(int hkey, [MarshalAs(UnmanagedType.VBByRefStr)] ref string lpValueName, int Reserved, int dwType, ref int lpValue, int cbData);
        /// <summary>
        /// This binding marshals lpData as an ANSI BSTR rather than as a VB string buffer.
        /// </summary>
        [DllImport("advapi32.dll", EntryPoint = "RegQueryValueExA", CallingConvention = CallingConvention.Winapi, CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true)]
        public static extern int RegQueryValueEx(int hkey, [MarshalAs(UnmanagedType.VBByRefStr)] ref string lpValueName, int lpReserved, ref int lpType, [MarshalAs(UnmanagedType.AnsiBStr)] ref string lpData, ref int lpcbData);
        [DllImport("STKIT432.DLL", EntryPoint = "fCreateShellLink", CallingConvention = CallingConvention.Winapi, CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true)]
        private static extern int fCreateShellLink([MarshalAs(UnmanagedType.VBByRefStr)] ref string lpstrFolderName, [MarshalAs(UnmanagedType.VBByRefStr)] ref string lpstrLinkName, [MarshalAs(UnmanagedType.VBByRefStr)] ref string lpstrLinkPath, [MarshalAs(UnmanagedType.VBByRefStr)] ref string lpstrLinkArgs);
        [DllImport("hhctrl.ocx", EntryPoint = "HtmlHelpA", CallingConvention = CallingConvention.Winapi, CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true)]
        public static extern int HtmlHelp(int hwndCaller, [MarshalAs(UnmanagedType.VBByRefStr)] ref string pszFile, int uCommand, int dwData);
        [DllImport("kernel32", EntryPoint = "WaitForSingleObject", CallingConvention = CallingConvention.Winapi, CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true)]
        public static extern int WaitForSingleObject(int hHandle, int dwMilliseconds);
        /// <summary>
        /// Pointer arguments such as the application name, attributes, environment and directory
        /// are declared int, so callers pass 0 for none.
        /// </summary>
        [DllImport("kernel32", EntryPoint = "CreateProcessA", CallingConvention = CallingConvention.Winapi, CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true)]
        public static extern int CreateProcessA(int lpApplicationName, [MarshalAs(UnmanagedType.VBByRefStr)] ref string lpCommandLine, int lpProcessAttributes, int lpThreadAttributes, int bInheritHandles, int dwCreationFlags, int lpEnvironment, int lpCurrentDirectory, ref STARTUPINFO lpStartupInfo, ref PROCESS_INFORMATION lpProcessInformation);
        [DllImport("kernel32", EntryPoint = "CloseHandle", CallingConvention = CallingConvention.Winapi, CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true)]
        public static extern int CloseHandle(int hObject);
        [DllImport("kernel32", EntryPoint = "GetExitCodeProcess", CallingConvention = CallingConvention.Winapi, CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true)]
        public static extern int GetExitCodeProcess(int hProcess, ref int lpExitCode);
        [DllImport("kernel32", EntryPoint = "Sleep", CallingConvention = CallingConvention.Winapi, CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true)]
        public static extern void Sleep(int dwMilliseconds);
        /// <summary>
        /// Predefined root handles. Their values exceed int.MaxValue, so unchecked wraps them
        /// negative; for example, 0x80000001 becomes -2147483647, which keeps the bit pattern the
        /// API expects.
        /// </summary>
        public enum RegRootKeys : int
        {
            HKEY_CLASSES_ROOT = unchecked((int)0x80000000),
            HKEY_CURRENT_USER = unchecked((int)0x80000001),
            HKEY_LOCAL_MACHINE = unchecked((int)0x80000002),
            HKEY_USERS = unchecked((int)0x80000003),
            HKEY_PERFORMANCE_DATA = unchecked((int)0x80000004),

            HKEY_CURRENT_CONFIG = unchecked((int)0x80000005),
            HKEY_DYN_DATA = unchecked((int)0x80000006)
        }

        /// <summary>
        /// Values for the nCmdShow argument of ShowWindow.
        /// </summary>
        public const short SW_HIDE = 0;

        public const short SW_NORMAL = 1;

        public const short SW_MAXIMIZE = 3;

        public const short SW_SHOW = 5;

        /// <summary>
        /// Bits for the wFlags argument of SetWindowPos: SWP_NOSIZE keeps the current size and
        /// SWP_SHOWWINDOW shows the window.
        /// </summary>
        public const short SWP_NOSIZE = 0x1;

        public const short SWP_SHOWWINDOW = 0x40;

        public const short WM_ACTIVATEAPP = unchecked((short)0x1C);

        /// <summary>
        /// Passing -1 as hWndInsertAfter places the window above all non-topmost windows.
        /// </summary>
        public const short HWND_TOPMOST = unchecked((short)-1);

        /// <summary>
        /// STARTUPINFO.dwFlags bit telling CreateProcess to honour wShowWindow.
        /// </summary>
        public const short STARTF_USESHOWWINDOW = 0x1;

        [DllImport("user32", EntryPoint = "FindWindowA", CallingConvention = CallingConvention.Winapi, CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true)]
        public static extern int FindWindow([MarshalAs(UnmanagedType.VBByRefStr)] ref string lpClassName, [MarshalAs(UnmanagedType.VBByRefStr)] ref string lpWindowName);
        [DllImport("user32", EntryPoint = "SetForegroundWindow", CallingConvention = CallingConvention.Winapi, CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true)]
        public static extern int SetForegroundWindow(int hwnd);
        [DllImport("user32", EntryPoint = "ShowWindow", CallingConvention = CallingConvention.Winapi, CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true)]
        public static extern int ShowWindow(int hwnd, int nCmdShow);

        /// <summary>
        /// As an int, -1 is 0xFFFFFFFF, the wait-forever timeout for WaitForSingleObject.
        /// </summary>
        private const short INFINITE = -1;

        /// <summary>
        /// GetShortPathName writes into lpszShortPath, so the caller's string must already be at
        /// least cchBuffer characters long.
        /// </summary>
        [DllImport("kernel32", EntryPoint = "GetShortPathNameA", CallingConvention = CallingConvention.Winapi, CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true)]
        public static extern int GetShortPathName([MarshalAs(UnmanagedType.VBByRefStr)] ref string lpszLongPath, [MarshalAs(UnmanagedType.VBByRefStr)] ref string lpszShortPath, int cchBuffer);

        // This Function sets the Value of the key. Null Terminate the string.
        public static int SetValueEx(int hkey, ref string sValueName, ref int lType, ref object vValue)
        {
            int functionReturnValue = default;
            int lValue;
            // Only REG_SZ and REG_DWORD are handled; any other lType writes nothing and the method
            // returns 0.
            switch ( lType )
            {
                case REG_SZ:
                    {
                        // The terminator is counted in the byte length: for ASCII text, "abc"
                        // becomes four characters and cbData is 4, one byte each in the ANSI call.
                        string sValue = Conversions.ToString(Operators.ConcatenateObject(vValue, '\0'));
                        functionReturnValue = RegSetValueExString(hkey, ref sValueName, 0, lType, ref sValue, Strings.Len(sValue));
                        break;
                    }

                case REG_DWORD:
                    {
                        // The value must convert to an int, otherwise Conversions.ToInteger throws
                        // and nothing is written. cbData 4 is the size of a DWORD.
                        lValue = Conversions.ToInteger(vValue);
                        functionReturnValue = RegSetValueExLong(hkey, ref sValueName, 0, lType, ref lValue, 4);
                        break;
                    }
            }

            return functionReturnValue;
        }

        /// <summary>
        /// Reads from the current-user root with read access rights; the open result is not
        /// checked, so on failure hKey stays 0 and the returned value is whatever QueryValueEx
        /// leaves in vValue.
        /// </summary>
        public static object QueryValue(ref string sKeyName, ref string sValueName)
        {
            object result;
            int lResult, hKey = 0;
            object vValue = null;
            lResult = RegOpenKeyEx((int)RegRootKeys.HKEY_CURRENT_USER, ref sKeyName, 0, STANDARD_RIGHTS_READ | KEY_QUERY_VALUE | KEY_ENUMERATE_SUB_KEYS | KEY_NOTIFY, ref hKey);
            lResult = QueryValueEx(hKey, sValueName, ref vValue);
            // GetObjectValue returns a boxed copy when vValue holds a value type, so the caller
            // gets its own box.
            result = RuntimeHelpers.GetObjectValue(vValue);
            // The key is closed after reading, including when the open failed and hKey is still 0.
            RegCloseKey(hKey);
            return result;
        }

        /// <summary>
        /// Uses the managed registry instead of the P/Invoke path. OpenSubKey opens the key
        /// read-only and returns null if it doesn't exist, and GetValue returns null for a missing
        /// value, so both cases give null.
        /// </summary>
        public static object QueryValueLM(ref string sKeyName, ref string sValueName)
        {
            object result = null;
            RegistryKey key = Registry.LocalMachine.OpenSubKey(sKeyName);
            if ( key != null )
            {
                result = RuntimeHelpers.GetObjectValue(key.GetValue(sValueName));
            }

            if ( key != null )
            {
                // Closing releases the key handle once the value has been read.
                key.Close();
            }

            return result;
        }

        /// <summary>
        /// Same steps as QueryValue but under the classes root; the open and query results are
        /// likewise not checked.
        /// </summary>
        public static object QueryValueCR(ref string sKeyName, ref string sValueName)
        {
            object result;
            int lResult, hKey = 0;
            object vValue = null;
            lResult = RegOpenKeyEx((int)RegRootKeys.HKEY_CLASSES_ROOT, ref sKeyName, 0, STANDARD_RIGHTS_READ | KEY_QUERY_VALUE | KEY_ENUMERATE_SUB_KEYS | KEY_NOTIFY, ref hKey);
            lResult = QueryValueEx(hKey, sValueName, ref vValue);
            result = RuntimeHelpers.GetObjectValue(vValue);
            RegCloseKey(hKey);
            return result;
        }

        /// <summary>
        /// Returns false only when CreateProcessA fails. Otherwise it returns true after the
        /// process ends, whatever its exit code.
        /// </summary>
        public static bool ExecCmd(ref string cmdline)
        {
            PROCESS_INFORMATION proc = default;
            STARTUPINFO start = default;
            int ret;
            // lpApplicationName 0 makes the first token of cmdline name the program. Handles are
            // inheritable, and start is left at its default values.
            ret = CreateProcessA(0, ref cmdline, 0, 0, 1, NORMAL_PRIORITY_CLASS, 0, 0, ref start, ref proc);
            if (ret == 0) {
                return false;
            }

            // Each pass polls with a zero timeout; a result of 0 is WAIT_OBJECT_0, meaning the
            // process has ended. DoEvents keeps the Windows Forms message loop running between
            // polls.
            do
            {
                ret = WaitForSingleObject(proc.hProcess, 0);
                System.Windows.Forms.Application.DoEvents();
            }
            while ( ret != 0 );
            // ret is reused to receive the exit code, which is then passed to TerminateProcess for
            // the ended process.
            GetExitCodeProcess(proc.hProcess, ref ret);
            TerminateProcess(proc.hProcess, ret);
            return true;
        }
        /// <summary>
        /// Mirrors the Win32 STARTUPINFO layout, with pointer and handle members declared as int;
        /// it is passed by ref into CreateProcessA.
        /// </summary>
        public struct STARTUPINFO
        {
            public int cb;
            public string lpReserved;
            public string lpDesktop;
            public string lpTitle;
            public int dwX;
            public int dwY;
            public int dwXSize;
            public int dwYSize;
            public int dwXCountChars;
            public int dwYCountChars;
            public int dwFillAttribute;
            public int dwFlags;
            public short wShowWindow;
            public short cbReserved2;
            public int lpReserved2;
            public int hStdInput;
            public int hStdOutput;
            public int hStdError;
        }

        /// <summary>
        /// Filled in by CreateProcessA; ExecCmd reads only hProcess.
        /// </summary>
        public struct PROCESS_INFORMATION
        {
            public int hProcess;
            public int hThread;
            public int dwProcessId;
            public int dwThreadId;
        }

        /// <summary>
        /// Same as QueryValue, with the root chosen by the caller, for example
        /// RegRootKeys.HKEY_LOCAL_MACHINE. The enum is passed by ref but not changed.
        /// </summary>
        public static object QueryValueSP(ref RegRootKeys HKEY_LOC, ref string sKeyName, ref string sValueName)
        {
            object result;
            int lResult, hKey = 0;
            object vValue = null;
            lResult = RegOpenKeyEx((int)HKEY_LOC, ref sKeyName, 0, STANDARD_RIGHTS_READ | KEY_QUERY_VALUE | KEY_ENUMERATE_SUB_KEYS | KEY_NOTIFY, ref hKey);
            lResult = QueryValueEx(hKey, sValueName, ref vValue);
            result = RuntimeHelpers.GetObjectValue(vValue);
            RegCloseKey(hKey);
            return result;
        }
    }
}
