namespace CustomReport
{
    internal static partial class mdlRegistery
    {
        /// <summary>
        /// Reads a value of an open key: first its type and size, then a string (REG_SZ, without its closing
        /// null) or a number (REG_DWORD) into vValue. Returns the API's result; -1 for any other type, which
        /// leaves vValue as it was.
        /// </summary>
        public static int QueryValueEx(int lhKey, string szValueName, ref object vValue)
        {
            int cch = 0, lType = 0;
            int lrc = RegQueryValueExNULL(lhKey, ref szValueName, 0, ref lType, 0, ref cch);
            if (lrc != ERROR_NONE) return lrc;
            switch (lType)
            {
                case REG_SZ:
                    string sValue = new string('\0', cch);
                    lrc = RegQueryValueExString(lhKey, ref szValueName, 0, ref lType, ref sValue, ref cch);
                    vValue = lrc == ERROR_NONE ? sValue.Substring(0, cch - 1) : null;
                    return lrc;
                case REG_DWORD:
                    int lValue = 0;
                    lrc = RegQueryValueExLong(lhKey, ref szValueName, 0, ref lType, ref lValue, ref cch);
                    if (lrc == ERROR_NONE) vValue = lValue;
                    return lrc;
                default:
                    return -1;
            }
        }
    }
}
