/*
 * Declares Win32 functions for the registry, processes, windows and HTML Help, together with their
 * constants and structures, and builds a few helpers on top of them. The QueryValue helpers each
 * follow the same sequence: open a key under a root with read rights, pass the handle to
 * QueryValueEx, close the key, and return the value QueryValueEx stored. SetValueEx writes a
 * string or DWORD value to a key the caller has already opened. ExecCmd starts a command line as a
 * child process and polls until it exits, keeping the WinForms message loop running meanwhile.
 * Every handle is typed int, so each carries a 32-bit value.
 */
namespace garnoLin
{
    using Microsoft.VisualBasic;
    using Microsoft.VisualBasic.CompilerServices;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;
    
    [StandardModule]
    internal sealed partial class mdlRegistery
    {
        /// <summary>
        /// Win32 registry data type codes; SetValueEx switches on them and passes the chosen one
        /// unchanged as dwType.
        /// </summary>
        public const int REG_SZ = 1;
        public const int REG_DWORD = 4;
        public const string COM_ERR_MSG = "Failed to communicate with COM Server. \r\nPlease restart your system.";
        /// <summary>
        /// Status codes for comparison with Reg* results; ERROR_NONE is 0, the value the Win32
        /// registry functions return on success.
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
        /// 63 is 1+2+4+8+16+32, the six low key-specific right bits, with no standard-rights bits
        /// added.
        /// </summary>
        public const short KEY_ALL_ACCESS = 63;
        public const short REG_OPTION_NON_VOLATILE = 0;
        /// <summary>
        /// READ_CONTROL, STANDARD_RIGHTS_WRITE and STANDARD_RIGHTS_READ all carry 131072, the same
        /// value they have in Win32.
        /// </summary>
        public const int READ_CONTROL = 131072;
        public const int STANDARD_RIGHTS_WRITE = 131072;
        public const short KEY_SET_VALUE = 2;
        public const short KEY_CREATE_SUB_KEY = 4;
        public const int SYNCHRONIZE = 1048576;
        public const int STANDARD_RIGHTS_READ = 131072;
        /// <summary>
        /// The QueryValue helpers OR STANDARD_RIGHTS_READ with these three masks: 131072|1|8|16 =
        /// 131097.
        /// </summary>
        public const short KEY_QUERY_VALUE = 1;
        public const short KEY_ENUMERATE_SUB_KEYS = 8;
        public const short KEY_NOTIFY = 16;
        public const bool KEY_WRITE = true;
        public const bool KEY_READ = true;
        /// <summary>
        /// uCommand values for HtmlHelp.
        /// </summary>
        public const short HH_DISPLAY_TOPIC = 0;
        public const short HH_HELP_CONTEXT = 15;
        /// <summary>
        /// nCmdShow values for ShowWindow; the SWP_ values below are wFlags bits for SetWindowPos.
        /// </summary>
        public const short SW_HIDE = 0;
        public const short SW_NORMAL = 1;
        public const short SW_MAXIMIZE = 3;
        public const short SW_SHOW = 5;
        public const short SWP_NOSIZE = 1;
        public const short SWP_SHOWWINDOW = 64;
        public const short STARTF_USESHOWWINDOW = 1;
        /// <summary>
        /// Passed by ExecCmd as dwCreationFlags, so the child runs at normal priority.
        /// </summary>
        private const int NORMAL_PRIORITY_CLASS = 32;
        /// <summary>
        /// As a wait time, -1 means no timeout; ExecCmd instead polls with a timeout of 0.
        /// </summary>
        private const short INFINITE = -1;
        public const short WM_ACTIVATEAPP = 28;
        /// <summary>
        /// Passed as hWndInsertAfter to SetWindowPos, -1 places the window above non-topmost
        /// windows.
        /// </summary>
        public const short HWND_TOPMOST = -1;
        
        /// <summary>
        /// Every import binds the ANSI entry point by exact name, and SetLastError lets callers
        /// read the failure reason through Marshal.GetLastWin32Error.
        /// </summary>
        [DllImport("user32", EntryPoint = "PostMessageA", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
        public static extern int PostMessage(int hwnd, int wMsg, int wParam, int lParam);
        
        [DllImport("kernel32", EntryPoint = "TerminateProcess", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
        public static extern int TerminateProcess(int hProcess, int uExitCode);
        
        [DllImport("user32", EntryPoint = "SetWindowPos", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
        public static extern int SetWindowPos(int hwnd, int hWndInsertAfter, int x, int y, int cx, int cy, int wFlags);
        
        [DllImport("advapi32.dll", EntryPoint = "RegCloseKey", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
        public static extern int RegCloseKey(int hkey);
        
        [DllImport("advapi32.dll", EntryPoint = "RegCreateKeyA", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
        public static extern int RegCreateKey(int hkey, [MarshalAs(UnmanagedType.VBByRefStr)] ref string lpSubKey, ref int phkResult);
        
        [DllImport("advapi32.dll", EntryPoint = "RegCreateKeyExA", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
        public static extern int RegCreateKeyEx(int hkey, [MarshalAs(UnmanagedType.VBByRefStr)] ref string lpSubKey, int Reserved, [MarshalAs(UnmanagedType.VBByRefStr)] ref string lpClass, int dwOptions, int samDesired, int lpSecurityAttributes,
                                        ref int phkResult, ref int lpdwDisposition);
        
        [DllImport("advapi32.dll", EntryPoint = "RegOpenKeyExA", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
        public static extern int RegOpenKeyEx(int hkey, [MarshalAs(UnmanagedType.VBByRefStr)] ref string lpSubKey, int ulOptions, int samDesired, ref int phkResult);
        
        /// <summary>
        /// The three RegQueryValueExA imports differ only in lpData: a string buffer, an int by
        /// reference, or an int by value, where 0 becomes a null pointer so the call reports only
        /// the type and needed size in lpcbData.
        /// </summary>
        [DllImport("advapi32.dll", EntryPoint = "RegQueryValueExA", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
        public static extern int RegQueryValueExString(int hkey, [MarshalAs(UnmanagedType.VBByRefStr)] ref string lpValueName, int lpReserved, ref int lpType, [MarshalAs(UnmanagedType.VBByRefStr)] ref string lpData,
                                               ref int lpcbData);
        
        [DllImport("advapi32.dll", EntryPoint = "RegQueryValueExA", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
        public static extern int RegQueryValueExLong(int hkey, [MarshalAs(UnmanagedType.VBByRefStr)] ref string lpValueName, int lpReserved, ref int lpType, ref int lpData, ref int lpcbData);
        
        [DllImport("advapi32.dll", EntryPoint = "RegQueryValueExA", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
        public static extern int RegQueryValueExNULL(int hkey, [MarshalAs(UnmanagedType.VBByRefStr)] ref string lpValueName, int lpReserved, ref int lpType, int lpData, ref int lpcbData);
        
        /// <summary>
        /// cbData is a byte count and must include the terminating null for string data.
        /// </summary>
        [DllImport("advapi32.dll", EntryPoint = "RegSetValueExA", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
        public static extern int RegSetValueExString(int hkey, [MarshalAs(UnmanagedType.VBByRefStr)] ref string lpValueName, int Reserved, int dwType, [MarshalAs(UnmanagedType.VBByRefStr)] ref string lpValue, int cbData);
        
        [DllImport("advapi32.dll", EntryPoint = "RegSetValueExA", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
        public static extern int RegSetValueExLong(int hkey, [MarshalAs(UnmanagedType.VBByRefStr)] ref string lpValueName, int Reserved, int dwType, ref int lpValue, int cbData);
        
        [DllImport("STKIT432.DLL", EntryPoint = "fCreateShellLink", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
        private static extern int fCreateShellLink([MarshalAs(UnmanagedType.VBByRefStr)] ref string lpstrFolderName, [MarshalAs(UnmanagedType.VBByRefStr)] ref string lpstrLinkName, [MarshalAs(UnmanagedType.VBByRefStr)] ref string lpstrLinkPath,
                                           [MarshalAs(UnmanagedType.VBByRefStr)] ref string lpstrLinkArgs);
        
        [DllImport("hhctrl.ocx", EntryPoint = "HtmlHelpA", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
        public static extern int HtmlHelp(int hwndCaller, [MarshalAs(UnmanagedType.VBByRefStr)] ref string pszFile, int uCommand, int dwData);
        
        [DllImport("kernel32", EntryPoint = "WaitForSingleObject", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
        public static extern int WaitForSingleObject(int hHandle, int dwMilliseconds);
        
        /// <summary>
        /// Pointer parameters typed int take 0 to pass null, as ExecCmd does for the application
        /// name, the attributes, the environment and the directory.
        /// </summary>
        [DllImport("kernel32", EntryPoint = "CreateProcessA", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
        public static extern int CreateProcessA(int lpApplicationName, [MarshalAs(UnmanagedType.VBByRefStr)] ref string lpCommandLine, int lpProcessAttributes, int lpThreadAttributes, int bInheritHandles, int dwCreationFlags, int lpEnvironment,
                                        int lpCurrentDirectory, ref STARTUPINFO lpStartupInfo, ref PROCESS_INFORMATION lpProcessInformation);
        
        [DllImport("kernel32", EntryPoint = "CloseHandle", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
        public static extern int CloseHandle(int hObject);
        
        [DllImport("kernel32", EntryPoint = "GetExitCodeProcess", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
        public static extern int GetExitCodeProcess(int hProcess, ref int lpExitCode);
        
        [DllImport("kernel32", EntryPoint = "Sleep", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
        public static extern void Sleep(int dwMilliseconds);
        
        [DllImport("user32", EntryPoint = "FindWindowA", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
        public static extern int FindWindow([MarshalAs(UnmanagedType.VBByRefStr)] ref string lpClassName, [MarshalAs(UnmanagedType.VBByRefStr)] ref string lpWindowName);
        
        [DllImport("user32", EntryPoint = "SetForegroundWindow", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
        public static extern int SetForegroundWindow(int hwnd);
        
        [DllImport("user32", EntryPoint = "ShowWindow", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
        public static extern int ShowWindow(int hwnd, int nCmdShow);
        
        /// <summary>
        /// lpszShortPath must already hold at least cchBuffer characters, because the API writes
        /// into that buffer.
        /// </summary>
        [DllImport("kernel32", EntryPoint = "GetShortPathNameA", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
        public static extern int GetShortPathName([MarshalAs(UnmanagedType.VBByRefStr)] ref string lpszLongPath, [MarshalAs(UnmanagedType.VBByRefStr)] ref string lpszShortPath, int cchBuffer);
        
        /// <summary>
        /// Writes vValue as sValueName in the already-open key hkey, using lType to pick the string
        /// or DWORD form, and returns the Win32 status of the write.
        /// </summary>
        public static int SetValueEx(int hkey, ref string sValueName, ref int lType, ref object vValue)
        {
            int num;
            string stringData;
            int dwordData;
            checked
            {
                // result starts at 0, so an lType other than REG_SZ or REG_DWORD writes nothing
                // and returns 0, the same value as ERROR_NONE.
                int result = 0;
                switch (lType)
                {
                    case REG_SZ:
                        {
                            // Appends a null terminator so that it is stored with the text: "abc"
                            // becomes "abc\0", length 4, and that length is passed as cbData.
                            // Counting characters as bytes matches single-byte ANSI text.
                            stringData = Conversions.ToString(Operators.ConcatenateObject(vValue, '\0'));
                            int length = stringData.Length;
                            result = mdlRegistery.RegSetValueExString(hkey, ref sValueName, 0, lType, ref stringData, length);
                            break;
                        }
                    case REG_DWORD:
                        // Throws if vValue cannot convert to an Int32; cbData 4 is that int's size
                        // in bytes.
                        dwordData = Conversions.ToInteger(vValue);
                        result = mdlRegistery.RegSetValueExLong(hkey, ref sValueName, 0, lType, ref dwordData, 4);
                        break;
                }
                num = result;
            }
            return num;
        }
        
        /// <summary>
        /// Reads one value under HKEY_CURRENT_USER. The result is whatever QueryValueEx stored in
        /// lpData, and stays null if it stored nothing.
        /// </summary>
        public static object QueryValue(ref string sKeyName, ref string sValueName)
        {
            int phkResult = 0;
            object lpData = null;
            // samDesired requests read access only, so keys the user can read open without full
            // access rights.
            int openResult = mdlRegistery.RegOpenKeyEx((int)RegRootKeys.HKEY_CURRENT_USER, ref sKeyName, 0, STANDARD_RIGHTS_READ | KEY_QUERY_VALUE | KEY_ENUMERATE_SUB_KEYS | KEY_NOTIFY, ref phkResult);
            int result = mdlRegistery.QueryValueEx(phkResult, sValueName, ref lpData);
            // GetObjectValue returns a copy when lpData holds a boxed value type, and passes a
            // reference type through unchanged.
            object objectValue = RuntimeHelpers.GetObjectValue(lpData);
            // Each call opens and closes its own key handle, so no handle outlives the call.
            mdlRegistery.RegCloseKey(phkResult);
            return objectValue;
        }
        
        /// <summary>
        /// Same sequence as QueryValue, rooted at HKEY_LOCAL_MACHINE.
        /// </summary>
        public static object QueryValueLM(ref string sKeyName, ref string sValueName)
        {
            int phkResult = 0;
            object lpData = null;
            int openResult = mdlRegistery.RegOpenKeyEx((int)RegRootKeys.HKEY_LOCAL_MACHINE, ref sKeyName, 0, STANDARD_RIGHTS_READ | KEY_QUERY_VALUE | KEY_ENUMERATE_SUB_KEYS | KEY_NOTIFY, ref phkResult);
            int result = mdlRegistery.QueryValueEx(phkResult, sValueName, ref lpData);
            object objectValue = RuntimeHelpers.GetObjectValue(lpData);
            mdlRegistery.RegCloseKey(phkResult);
            return objectValue;
        }
        
        /// <summary>
        /// Same sequence as QueryValue, rooted at HKEY_CLASSES_ROOT.
        /// </summary>
        public static object QueryValueCR(ref string sKeyName, ref string sValueName)
        {
            int phkResult = 0;
            object lpData = null;
            int openResult = mdlRegistery.RegOpenKeyEx((int)RegRootKeys.HKEY_CLASSES_ROOT, ref sKeyName, 0, STANDARD_RIGHTS_READ | KEY_QUERY_VALUE | KEY_ENUMERATE_SUB_KEYS | KEY_NOTIFY, ref phkResult);
            int result = mdlRegistery.QueryValueEx(phkResult, sValueName, ref lpData);
            object objectValue = RuntimeHelpers.GetObjectValue(lpData);
            mdlRegistery.RegCloseKey(phkResult);
            return objectValue;
        }
        
        /// <summary>
        /// Runs cmdline as a child process and returns only after it exits. It returns false only
        /// when CreateProcessA fails; otherwise it returns true whatever the child's exit code.
        /// </summary>
        public static bool ExecCmd(ref string cmdline)
        {
            var ProcessInfo = default(PROCESS_INFORMATION);
            var StartupInfo = new STARTUPINFO();
            // With lpApplicationName 0, CreateProcessA takes the program from the first token of
            // cmdline. bInheritHandles 1 lets the child inherit inheritable handles. StartupInfo
            // is all zero or null.
            var num = mdlRegistery.CreateProcessA(0, ref cmdline, 0, 0, 1, NORMAL_PRIORITY_CLASS, 0, 0, ref StartupInfo, ref ProcessInfo);
            if (num == 0)
                return false;
            do
            {
                // A timeout of 0 makes WaitForSingleObject return at once: 0 once the process has
                // ended, another code while it is still running, so the loop polls.
                num = mdlRegistery.WaitForSingleObject(ProcessInfo.hProcess, 0);
                // DoEvents keeps the UI processing messages during the wait, so event handlers can
                // run re-entrantly before ExecCmd returns; the loop never sleeps between polls.
                Application.DoEvents();
            }
            while (num != 0);
            // num is reused to receive the exit code, which is then passed as uExitCode to
            // TerminateProcess.
            mdlRegistery.GetExitCodeProcess(ProcessInfo.hProcess, ref num);
            mdlRegistery.TerminateProcess(ProcessInfo.hProcess, num);
            // CreateProcessA hands both handles to the caller, so both are closed here.
            mdlRegistery.CloseHandle(ProcessInfo.hThread);
            mdlRegistery.CloseHandle(ProcessInfo.hProcess);
            return true;
        }
        
        /// <summary>
        /// Same sequence as QueryValue, with the root key chosen by the caller; HKEY_LOC is only
        /// read.
        /// </summary>
        public static object QueryValueSP(ref RegRootKeys HKEY_LOC, ref string sKeyName, ref string sValueName)
        {
            int phkResult = 0;
            object lpData = null;
            int openResult = mdlRegistery.RegOpenKeyEx((int)HKEY_LOC, ref sKeyName, 0, STANDARD_RIGHTS_READ | KEY_QUERY_VALUE | KEY_ENUMERATE_SUB_KEYS | KEY_NOTIFY, ref phkResult);
            int result = mdlRegistery.QueryValueEx(phkResult, sValueName, ref lpData);
            object objectValue = RuntimeHelpers.GetObjectValue(lpData);
            mdlRegistery.RegCloseKey(phkResult);
            return objectValue;
        }
        
        /// <summary>
        /// Filled by CreateProcessA; field order and int sizes must match the native layout the API
        /// writes into.
        /// </summary>
        public struct PROCESS_INFORMATION
        {
            public int hProcess;
            public int hThread;
            public int dwProcessId;
            public int dwThreadId;
        }
        
        /// <summary>
        /// Predefined root key handles have the high bit set, so they appear as negative ints:
        /// -2147483648 is 0x80000000, and each later root adds 1.
        /// </summary>
        public enum RegRootKeys
        {
            HKEY_CLASSES_ROOT = -2147483648,
            HKEY_CURRENT_USER = -2147483647,
            HKEY_LOCAL_MACHINE = -2147483646,
            HKEY_USERS = -2147483645,
            HKEY_PERFORMANCE_DATA = -2147483644,
            HKEY_CURRENT_CONFIG = -2147483643,
            HKEY_DYN_DATA = -2147483642
        }
        
        /// <summary>
        /// Field order and sizes must match the native STARTUPINFO layout. ExecCmd passes it with
        /// every field zero or null, so dwFlags is 0 and the window and position fields are
        /// ignored.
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
    }
}
