using System.Globalization;
using System.Runtime.InteropServices;
using Microsoft.VisualBasic.CompilerServices;

namespace galtaTia
{
    /// <summary>
    /// The Windows calls of the report: the host's main window (found by class name) is told
    /// that the report ended and brought to the front; the list separator of the user's locale.
    /// </summary>
    [StandardModule]
    internal sealed class mdlRegistry
    {
        private const int LOCALE_SLIST = 12;

        [DllImport("user32", EntryPoint = "FindWindowA", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
        public static extern int FindWindow([MarshalAs(UnmanagedType.VBByRefStr)] ref string lpClassName, [MarshalAs(UnmanagedType.VBByRefStr)] ref string lpWindowName);

        [DllImport("user32", EntryPoint = "PostMessageA", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
        public static extern int PostMessage(int hwnd, int wMsg, int wParam, int lParam);

        [DllImport("user32", EntryPoint = "SetForegroundWindow", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
        public static extern int SetForegroundWindow(int hwnd);

        /// <summary>
        /// As kernel32's GetLocaleInfo for the user's locale, from the framework's culture data
        /// (which reads the same settings): LOCALE_SLIST gives the list separator. At most
        /// cchData characters are written; the result is their count, 0 for another item.
        /// </summary>
        public static int GetLocaleInfo(int Locale, int LCType, ref string lpLCData, int cchData)
        {
            if (LCType != LOCALE_SLIST)
                return 0;
            string value = CultureInfo.CurrentCulture.TextInfo.ListSeparator;
            if (value.Length > cchData)
                value = value.Substring(0, cchData);
            lpLCData = value;
            return value.Length;
        }
    }
}
