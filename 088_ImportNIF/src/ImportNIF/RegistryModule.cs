/*
 * Thin wrappers over the Win32 registry functions in advapi32, bound to their ANSI entry points.
 * Each public helper takes a root from RegRootKeys and a subkey path, opens the key with
 * RegOpenKeyEx, acts on it, and reports the outcome as a bool instead of the Win32 error code. The
 * only resource involved is the opened key handle, which RegCloseKey releases. Strings are
 * marshalled as VBByRefStr, so the native call gets a writable ANSI buffer and any change it makes
 * is copied back into the caller's string.
 */
using System;
using System.Runtime.InteropServices;
using Microsoft.VisualBasic.CompilerServices;

namespace ImportNIF
{
    [StandardModule]
    static class RegistryModule
    {
        /// <summary>
        /// The two 32-bit halves of a 64-bit file time, low part first. Sequential layout keeps
        /// that order in memory for RegQueryInfoKey.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        private struct FILETIME
        {
            public int lLowDateTime;
            public int lHighDateTime;
        }

        public const string regAutoStartPath = @"Software\Microsoft\Windows\CurrentVersion\Run";

        public const string regAppName = "SampleRegDemo";

        public const string regAppKeyName = @"Software\Example Software Vendor\SampleRegDemo";


        /// <summary>
        /// Win32 return codes. The helpers compare only against ERROR_SUCCESS, so any other code
        /// ends in false.
        /// </summary>
        private const short ERROR_SUCCESS = 0;

        private const short ERROR_BADDB = 1009;

        private const short ERROR_BADKEY = 1010;

        private const short ERROR_CANTOPEN = 1011;

        private const short ERROR_CANTREAD = 1012;

        private const short ERROR_CANTWRITE = 1013;

        private const short ERROR_OUTOFMEMORY = 14;

        private const short ERROR_INVALID_PARAMETER = 87;

        private const short ERROR_ACCESS_DENIED = 5;

        private const short ERROR_NO_MORE_ITEMS = 259;

        private const short ERROR_MORE_DATA = 234;

        /// <summary>
        /// REG_DWORD and REG_DWORD_LITTLE_ENDIAN share the value 4 and name the same value type.
        /// </summary>
        public const short REG_NONE = 0;

        public const short REG_SZ = 1;

        public const short REG_EXPAND_SZ = 2;

        public const short REG_BINARY = 3;

        public const short REG_DWORD = 4;

        public const short REG_DWORD_LITTLE_ENDIAN = 4;

        public const short REG_DWORD_BIG_ENDIAN = 5;

        public const short REG_LINK = 6;

        public const short REG_MULTI_SZ = 7;

        public const short REG_RESOURCE_LIST = 8;

        private const short REG_FULL_RESOURCE_DESCRIPTOR = 9;

        private const short REG_RESOURCE_REQUIREMENTS_LIST = 10;

        private const short REG_OPTION_NON_VOLATILE = 0;

        /// <summary>
        /// Per-key access bits. Each is a power of two, so they combine with |, as regKeyExist
        /// does.
        /// </summary>
        private const short KEY_QUERY_VALUE = 1;

        private const short KEY_SET_VALUE = 2;

        private const short KEY_CREATE_SUB_KEY = 4;

        private const short KEY_ENUMERATE_SUB_KEYS = 8;

        private const short KEY_NOTIFY = 16;

        private const short KEY_CREATE_LINK = 32;

        /// <summary>
        /// These are ints because the values exceed the short range. STANDARD_RIGHTS_READ, WRITE
        /// and EXECUTE all equal READ_CONTROL, 131072.
        /// </summary>
        private const int SYNCHRONIZE = 1048576;

        private const int STANDARD_RIGHTS_ALL = 2031616;

        private const int READ_CONTROL = 131072;

        private const int WRITE_DAC = 262144;

        private const int WRITE_OWNER = 524288;

        private const int STANDARD_RIGHTS_REQUIRED = 983040;

        private const int STANDARD_RIGHTS_READ = 131072;

        private const int STANDARD_RIGHTS_WRITE = 131072;

        private const int STANDARD_RIGHTS_EXECUTE = 131072;

        /// <summary>
        /// These rights are held as bools, so they cannot be OR-ed into a samDesired mask; the
        /// helpers below pass int masks instead.
        /// </summary>
        private const bool KEY_READ = true;

        private const bool KEY_WRITE = true;

        private const bool KEY_EXECUTE = true;

        private const bool KEY_ALL_ACCESS = true;


        
        public struct SECURITY_ATTRIBUTES
        {
            public int nLength;

            public int lpSecurityDescriptor;

            public bool bInheritHandle;
        }

        public static object regValue;

        /// <summary>
        /// Handles are passed as 32-bit ints, and each call returns a Win32 error code that is 0 on
        /// success. ExactSpelling binds the named export exactly as written.
        /// </summary>
        [DllImport("advapi32", EntryPoint = "RegCreateKeyA", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = true)]
        private static extern int RegCreateKey(int hkey, [MarshalAs(UnmanagedType.VBByRefStr)] ref string lpszSubKey, ref int phkResult);

        [DllImport("advapi32.dll", EntryPoint = "RegDeleteKeyA", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = true)]
        private static extern int RegDeleteKey(int hkey, [MarshalAs(UnmanagedType.VBByRefStr)] ref string lpSubKey);

        [DllImport("advapi32.dll", EntryPoint = "RegDeleteValueA", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = true)]
        private static extern int RegDeleteValue(int hkey, [MarshalAs(UnmanagedType.VBByRefStr)] ref string lpValueName);

        [DllImport("advapi32.dll", EntryPoint = "RegCloseKey", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = true)]
        private static extern int RegCloseKey(int hkey);

        /// <summary>
        /// Bound to RegEnumKeyA, which takes a subkey index, a name buffer and the buffer length in
        /// characters.
        /// </summary>
        [DllImport("advapi32", EntryPoint = "RegEnumKeyA", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = true)]
        private static extern int RegEnumKeyEx(int hkey, int iSubKey, [MarshalAs(UnmanagedType.VBByRefStr)] ref string lpszName, int cchName);

        [DllImport("advapi32.dll", EntryPoint = "RegOpenKeyExA", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = true)]
        private static extern int RegOpenKeyEx(int hkey, [MarshalAs(UnmanagedType.VBByRefStr)] ref string lpszSubKey, int dwOptions, int samDesired, ref int lpHKey);

        [DllImport("advapi32", EntryPoint = "RegSetValueExA", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = true)]
        private static extern int RegSetStringEx(int hkey, [MarshalAs(UnmanagedType.VBByRefStr)] ref string lpszValueName, int dwReserved, int fdwType, [MarshalAs(UnmanagedType.AnsiBStr)] ref string lpbData, int cbData);

        [DllImport("kernel32", EntryPoint = "GetCurrentProcessId", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = true)]
        private static extern int GetCurrentProcessId();

        /// <summary>
        /// FILETIME goes by reference so that the key's last write time is written into it.
        /// </summary>
        [DllImport("advapi32.dll", EntryPoint = "RegQueryInfoKeyA", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = true)]
        private static extern int RegQueryInfoKey(int hkey, [MarshalAs(UnmanagedType.VBByRefStr)] ref string lpClass, ref int lpcbClass, int lpReserved, ref int lpcSubKeys, ref int lpcbMaxSubKeyLen, ref int lpcbMaxClassLen, ref int lpcValues, ref int lpcbMaxValueNameLen, ref int lpcbMaxValueLen, ref int lpcbSecurityDescriptor, ref FILETIME lpftLastWriteTime);

        /// <summary>
        /// Returns true only when RegOpenKeyEx succeeds, and the handle it opened is closed at
        /// once. Any failure, whether the key is missing or access is refused, yields false and
        /// raises no exception.
        /// </summary>
        public static bool regKeyExist(ref RegRootKeys hkey, ref string SubKeyPath)
        {
            int ret;
            int result = 0;
            bool functionReturnValue;
            var argKey_hkey = hkey;
            var argdwOptions = 0;
            // samDesired asks for read access only, so a key that exists is found even when
            // full access is denied.
            ret = RegOpenKeyEx((int)argKey_hkey, ref SubKeyPath, argdwOptions, STANDARD_RIGHTS_READ | KEY_QUERY_VALUE | KEY_ENUMERATE_SUB_KEYS | KEY_NOTIFY, ref result);
            if (ret == ERROR_SUCCESS)
            {
                functionReturnValue = true;
                // result holds a handle only after a successful open, which is why the close
                // happens on this branch alone.
                ret = RegCloseKey(result);
            }
            else
            {
                functionReturnValue = false;
            }

            return functionReturnValue;
        }

        /// <summary>
        /// Opens the subkey first as a check, then deletes it by path from the root key. Returns
        /// false when the open or the delete fails. After a successful delete it closes the handle
        /// and returns true. An exception is recorded in the VB Err state, cleared, and turned into
        /// false.
        /// </summary>
        public static bool DeleteRegEntry(ref RegRootKeys hkey, ref string SubKeyPath)
        {
            bool functionReturnValue;
            ProjectData.ClearProjectError();
            int ret, result = 0;
            try
            {
                var argKey_hkey = hkey;
                var argdwOptions = 0;
                // A mask of -1 sets every bit of samDesired. A non-zero return ends the method
                // with false before any delete is attempted.
                ret = RegOpenKeyEx((int)argKey_hkey, ref SubKeyPath, argdwOptions, -1, ref result);
                if (ret != ERROR_SUCCESS)
                {
                    functionReturnValue = false;
                    return functionReturnValue;
                }

                // The key is deleted through the root key and the path, not through the handle
                // opened above.
                ret = RegDeleteKey((int)hkey, ref SubKeyPath);
                if (ret != ERROR_SUCCESS)
                {
                    functionReturnValue = false;
                }
                else
                {
                    ret = RegCloseKey(result);
                    functionReturnValue = true;
                }
            }
            catch (Exception excep)
            {
                // SetProjectError followed at once by ClearProjectError leaves Err empty again, so
                // VB callers see only the false result.
                ProjectData.SetProjectError(excep);
                functionReturnValue = false;
                ProjectData.ClearProjectError();
            }

            return functionReturnValue;
        }

        /// <summary>
        /// Removes one named value under the subkey. Unlike DeleteRegEntry, the delete goes through
        /// the opened handle, and that handle is closed whether or not the delete succeeded. A
        /// failed open, a failed delete or an exception each yield false.
        /// </summary>
        public static bool DeleteRegValue(ref RegRootKeys hkey, ref string SubKeyPath, ref string KeyName)
        {
            bool functionReturnValue;
            ProjectData.ClearProjectError();
            int ret, result = 0;
            try
            {
                var argKey_hkey = hkey;
                var argdwOptions = 0;
                ret = RegOpenKeyEx((int)argKey_hkey, ref SubKeyPath, argdwOptions, -1, ref result);
                if (ret != ERROR_SUCCESS)
                {
                    functionReturnValue = false;
                }
                else
                {
                    ret = RegDeleteValue(result, ref KeyName);
                    if (ret == ERROR_SUCCESS)
                    {
                        functionReturnValue = true;
                    }
                    else
                    {
                        functionReturnValue = false;
                    }

                    // This runs after either outcome of RegDeleteValue, so on this path the handle
                    // opened above is always released.
                    ret = RegCloseKey(result);
                }
            }
            catch (Exception excep)
            {
                ProjectData.SetProjectError(excep);
                functionReturnValue = false;
                ProjectData.ClearProjectError();
            }

            return functionReturnValue;
        }

        /// <summary>
        /// The predefined root handles 0x80000000 to 0x80000006, written as signed ints. They are
        /// cast to int and passed as the hkey argument of the native calls.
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
    }
}
