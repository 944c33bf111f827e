/*
 * Provides shared helpers: a thin ODBC layer over odbc32.dll, plus string, list-control, file,
 * message and DAO database helpers. The ODBC environment, connection and statement handles live in
 * the static fields glEnv, glDbc and glStmt. Connect fills the first two, SearchELTERIXShape
 * allocates glStmt on that connection and runs its queries through ExecuteStatement and SQLFetch,
 * and Disconnect releases all three, child first. Most methods swallow their exceptions, and the
 * file helpers log errors through ErrorMsgLog. ErrorMsgLog and ShowMessage skip their dialogs when
 * gSilent is set.
 */
using Microsoft.Office.Interop.Access.Dao;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace ImportNIF
{
    [StandardModule]
    internal sealed class mUtils
    {
        /// <summary>
        /// ODBC environment handle, filled by Connect through SQLAllocEnv and released last by
        /// Disconnect.
        /// </summary>
        public static int glEnv;
        /// <summary>
        /// ODBC connection handle allocated on glEnv by Connect. SearchELTERIXShape allocates its
        /// statements on it, so Connect must succeed first.
        /// </summary>
        public static int glDbc;
        /// <summary>
        /// ODBC statement handle shared by ExecuteStatement, GetData and SearchELTERIXShape. It
        /// holds the last statement allocated, so these calls must not interleave.
        /// </summary>
        public static int glStmt;
        public static string sSQL;
        /// <summary>
        /// Values from here to SQL_VARCHAR follow the ODBC return codes, free options, SQL types
        /// and info types. SQL_CLOSE (0) only closes a cursor, while SQL_DROP (1) frees the whole
        /// statement.
        /// </summary>
        public const short MAX_DATA_BUFFER = 255;
        public const short SQL_SUCCESS_WITH_INFO = 1;
        public const short SQL_NO_DATA_FOUND = 100;
        public const short SQL_DROP = 1;
        public const short SQL_NUMERIC = 2;
        public const short SQL_INTEGER = 4;
        public const short SQL_FLOAT = 6;
        public const short SQL_DOUBLE = 8;
        public const short SQL_DATA_SOURCE_NAME = 6;
        public const short SQL_SUCCESS = 0;
        public const short SQL_ERROR = -1;
        public const short SQL_CLOSE = 0;
        public const short SQL_CHAR = 1;
        public const short SQL_DECIMAL = 3;
        public const short SQL_SMALLINT = 5;
        public const short SQL_REAL = 7;
        public const short SQL_VARCHAR = 12;
        public const short SQL_USER_NAME = 8;
        public const short LOCALE_SLIST = 12;
        /// <summary>
        /// ShowWindow commands, followed by the flags and z-order handles that SetWindowPos takes.
        /// </summary>
        public const short SW_MINIMIZE = 6;
        public const short SW_HIDE = 0;
        public const short SW_NORMAL = 1;
        public const short SW_MAXIMIZE = 3;
        public const short SW_RESTORE = 9;
        public const int SWP_HIDEWINDOW = 128;
        public const int SWP_SHOWWINDOW = 64;
        public const int HWND_TOP = 0;
        public const int HWND_TOPMOST = -1;
        public const int HWND_NOTOPMOST = -2;
        public const int HWND_BOTTOM = 1;
        /// <summary>
        /// MsgBox style sums: 36 is 32 (question icon) plus 4 (Yes/No), 35 is 32 plus 3
        /// (Yes/No/Cancel), and 16 is the critical icon with a single OK button.
        /// </summary>
        public const double MSG_YESNO = 36d;
        public const double MSG_YESNOCANCEL = 35d;
        public const double MSG_OK = 16d;
        public const double MSG_ERROR = 16d;
        public const string MSG_TITLE = "Visual Basic";
        public static string sApplicationDesc;
        /// <summary>
        /// When true, ShowMessage returns a fixed answer without a dialog, and ErrorMsgLog shows
        /// nothing unless its force flag is 0.
        /// </summary>
        public static bool gSilent;
        public const string VERSION_1 = "1.0";
        /// <summary>
        /// VersionGet treats any Globals version label that sorts above this string as newer.
        /// </summary>
        public const string VERSION_2 = "2.0";
        public const string VERSION_3 = "3.0";
        public const string ELTERIXTypeViewCust = "custom";
        public const string ELTERIXTypeViewRear = "rear";
        public const string ELTERIXTypeViewFront = "front";
        public const string ELTERIXTypeViewSchematic = "schematic";
        public const string ELTERIXTypeViewBlade = "blade";
        public const string ELTERIXTypeViewAutoBlade = "autoblade";
        public const string ELTERIXTypeViewCust1 = "Custom 1";
        public const string ELTERIXTypeViewCust2 = "Custom 2";
        public const short MAX_CHARACTERS = 255;
        /// <summary>
        /// Each suffix that RemoveViewMode searches for starts with this same text.
        /// </summary>
        public const string DEVICE_VIEW_SIGN = "- ";

        /// <summary>
        /// These ODBC imports pass handles as 32-bit ints. VBByRefStr hands the native side the
        /// string's own buffer to write into, so callers pre-fill output strings with spaces to
        /// reserve room.
        /// </summary>
        [DllImport("odbc32.dll", EntryPoint = "SQLAllocEnv", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
        public static extern short SQLAllocEnv(ref int env);
        [DllImport("odbc32.dll", EntryPoint = "SQLFreeEnv", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
        public static extern short SQLFreeEnv(int env);
        [DllImport("odbc32.dll", EntryPoint = "SQLAllocConnect", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
        public static extern short SQLAllocConnect(int env, ref int ldbc);
        [DllImport("odbc32.dll", EntryPoint = "SQLConnect", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
        public static extern short SQLConnect(int ldbc, [MarshalAs(UnmanagedType.VBByRefStr)] ref string Server, short serverlen, [MarshalAs(UnmanagedType.VBByRefStr)] ref string uid, short uidlen, [MarshalAs(UnmanagedType.VBByRefStr)] ref string pwd, short pwdlen);
        [DllImport("odbc32.dll", EntryPoint = "SQLDriverConnect", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
        public static extern short SQLDriverConnect(int ldbc, int hWnd, [MarshalAs(UnmanagedType.VBByRefStr)] ref string szCSIn, short cbCSIn, [MarshalAs(UnmanagedType.VBByRefStr)] ref string szCSOut, short cbCSMax, ref short cbCSOut, short f);
        [DllImport("odbc32.dll", EntryPoint = "SQLFreeConnect", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
        public static extern short SQLFreeConnect(int ldbc);
        [DllImport("odbc32.dll", EntryPoint = "SQLDisconnect", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
        public static extern short SQLDisconnect(int ldbc);
        [DllImport("odbc32.dll", EntryPoint = "SQLAllocStmt", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
        public static extern short SQLAllocStmt(int ldbc, ref int lStmt);
        [DllImport("odbc32.dll", EntryPoint = "SQLFreeStmt", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
        public static extern short SQLFreeStmt(int lStmt, short EndOption);
        [DllImport("odbc32.dll", EntryPoint = "SQLTables", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
        public static extern short SQLTables(int lStmt, int q, short cbq, int o, short cbo, int t, short cbt, int tt, short cbtt);
        [DllImport("odbc32.dll", EntryPoint = "SQLExecDirect", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
        public static extern short SQLExecDirect(int lStmt, [MarshalAs(UnmanagedType.VBByRefStr)] ref string sqlString, int sqlstrlen);
        [DllImport("odbc32.dll", EntryPoint = "SQLNumResultsCols", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
        public static extern short SQLNumResultsCols(int lStmt, ref short NUMCOLS);
        [DllImport("odbc32.dll", EntryPoint = "SQLDescribeCol", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
        public static extern short SQLDescribeCol(int lStmt, short colnum, [MarshalAs(UnmanagedType.VBByRefStr)] ref string colname, short Buflen, ref short colnamelen, ref short dtype, ref int dl, ref short ds, ref short n);
        [DllImport("odbc32.dll", EntryPoint = "SQLFetch", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
        public static extern short SQLFetch(int lStmt);
        [DllImport("odbc32.dll", EntryPoint = "SQLGetData", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
        public static extern short SQLGetData(int lStmt, short col, short wConvType, [MarshalAs(UnmanagedType.VBByRefStr)] ref string lpbBuf, int dwbuflen, ref int lpcbout);
        [DllImport("odbc32.dll", EntryPoint = "SQLGetInfo", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
        public static extern short SQLGetInfo(int ldbc, int hWnd, [MarshalAs(UnmanagedType.VBByRefStr)] ref string szInfo, short cbInfoMax, ref short cbInfoOut);
        [DllImport("odbc32.dll", EntryPoint = "SQLError", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
        public static extern short SQLError(int env, int ldbc, int lStmt, [MarshalAs(UnmanagedType.VBByRefStr)] ref string SQLState, ref int NativeError, [MarshalAs(UnmanagedType.VBByRefStr)] ref string Buffer, short Buflen, ref short Outlen);
        /// <summary>
        /// These user32 and kernel32 imports take window handles as ints. FindWindowA and
        /// GetLocaleInfoA are the ANSI entry points.
        /// </summary>
        [DllImport("user32", EntryPoint = "SetForegroundWindow", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
        public static extern int SetForegroundWindow(int hWnd);
        [DllImport("user32", EntryPoint = "BringWindowToTop", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
        public static extern int BringWindowToTop(int hWnd);
        [DllImport("user32", EntryPoint = "FindWindowA", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
        public static extern int FindWindow([MarshalAs(UnmanagedType.VBByRefStr)] ref string lpClassName, [MarshalAs(UnmanagedType.VBByRefStr)] ref string lpWindowName);
        [DllImport("user32", EntryPoint = "SetFocus", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
        public static extern int SetFocus(int hWnd);
        [DllImport("user32", EntryPoint = "ShowWindow", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
        public static extern int ShowWindow(int hWnd, int nCmdShow);
        [DllImport("kernel32", EntryPoint = "GetLocaleInfoA", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
        public static extern int GetLocaleInfo(int Locale, int LCType, [MarshalAs(UnmanagedType.VBByRefStr)] ref string lpLCData, int cchData);
        [DllImport("kernel32", EntryPoint = "GetUserDefaultLCID", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
        public static extern int GetUserDefaultLCID();
        [DllImport("user32", EntryPoint = "SetWindowPos", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
        public static extern int SetWindowPos(int hWnd, int hWndInsertAfter, int X, int Y, int cx, int cy, int wFlags);

        /// <summary>
        /// Returns 0 on success and 1 on any failure. It allocates the environment, then a
        /// connection on it, then connects with the given connection string. Only the environment
        /// is freed when the connection allocation fails. SQL_SUCCESS (0) and SQL_SUCCESS_WITH_INFO
        /// (1) both count as connected. The last argument 0 is the ODBC no-prompt completion mode,
        /// so the driver shows no dialog.
        /// </summary>
        public static short Connect(ref int hWnd, ref string sConnect)
        {
            short result;
            string connectOut = string.Empty;
            result = 0;
            short connectOutLen = 0;
            if (mUtils.SQLAllocEnv(ref mUtils.glEnv) != 0)
            {
                result = 1;
            }
            else if (mUtils.SQLAllocConnect(mUtils.glEnv, ref mUtils.glDbc) != 0)
            {
                short freeResult = mUtils.SQLFreeEnv(mUtils.glEnv);
                result = 1;
            }
            else
            {
                int connectResult = (int)mUtils.SQLDriverConnect(mUtils.glDbc, hWnd, ref sConnect, (short)Strings.Len(sConnect), ref connectOut, (short)Strings.Len(connectOut), ref connectOutLen, 0);
                if (connectResult != 0 && connectResult != 1)
                {
                    result = 1;
                }
            }
            return result;
        }
        /// <summary>
        /// Frees the statement with option 1 (drop), disconnects, then frees the connection and the
        /// environment. Each child handle goes before its parent, as ODBC needs. Every return code
        /// is overwritten and ignored.
        /// </summary>
        public static void Disconnect()
        {
            short result = mUtils.SQLFreeStmt(mUtils.glStmt, 1);
            result = mUtils.SQLDisconnect(mUtils.glDbc);
            result = mUtils.SQLFreeConnect(mUtils.glDbc);
            result = mUtils.SQLFreeEnv(mUtils.glEnv);
        }
        /// <summary>
        /// Returns 0 only when SQLExecDirect returns exactly SQL_SUCCESS. Success-with-info (1) and
        /// every other code give 1. On failure it reads the first diagnostic for the shared handles
        /// into 255-character buffers.
        /// </summary>
        public static short ExecuteStatement(ref string sSQL)
        {
            short result = 0;
            if (mUtils.SQLExecDirect(mUtils.glStmt, ref sSQL, Strings.Len(sSQL)) != 0)
            {
                int nativeError = 0;
                short outlen = 0;
                string sqlState = Strings.Space(255);
                string buffer = Strings.Space(255);
                int errorResult = (int)mUtils.SQLError(mUtils.glEnv, mUtils.glDbc, mUtils.glStmt, ref sqlState, ref nativeError, ref buffer, 255, ref outlen);
                // The state buffer has NULs removed and is trimmed, and the message text is cut to
                // the length the driver reported in outlen.
                string errorMessage = "Error Executing SQL Statement\r\nODBC State = " + Strings.Trim(Strings.Replace(sqlState, "\0", "")) + "\r\nODBC Error Message = " + Strings.Left(buffer, (int)outlen);
                result = 1;
            }
            return result;
        }
        /// <summary>
        /// Fetches every row of the current result on glStmt and, for each one, reads columns 1 and
        /// 2 as character data. Each read overwrites data, so the result is column 2 of the last
        /// row. It returns an empty string when the first fetch finds no row.
        /// </summary>
        public static string GetData()
        {
            string data;
            short fetchResult;
            string buffer = Strings.Space(255);
            data = string.Empty;
            int dataLen = 0;

            short col = 1;
            fetchResult = mUtils.SQLFetch(mUtils.glStmt);
            while (fetchResult == 0)
            {
                // The buffer is reset to 255 spaces before the read because the driver writes into
                // it in place. dataLen then says how many of those characters are real.
                buffer = Strings.Space(255);
                int getResult = (int)mUtils.SQLGetData(mUtils.glStmt, col, 1, ref buffer, 255, ref dataLen);
                data = Strings.Left(buffer, dataLen);
                getResult = (int)mUtils.SQLGetData(mUtils.glStmt, 2, 1, ref buffer, 255, ref dataLen);
                data = Strings.Left(buffer, dataLen);
                fetchResult = mUtils.SQLFetch(mUtils.glStmt);
            }
            return data;
        }
        /// <summary>
        /// Brings a top-level window with the given class name to the foreground. A null window
        /// name matches any title. If no such window exists, FindWindow returns 0 and that 0 is
        /// passed on.
        /// </summary>
        public static void ReturnToELTERIX()
        {
            int hWnd;
            int result;
            string className = "CANEMainWindow";
            string lpWindowName = null;
            hWnd = mUtils.FindWindow(ref className, ref lpWindowName);
            result = mUtils.SetForegroundWindow(hWnd);
        }
        /// <summary>
        /// Returns the item at the 1-based position pPosition in a delimited string, or "" for
        /// blank input, position 0, a position past the end, or an empty item. For example, "a;b;c"
        /// with position 2 and ";" gives "b". With pDirrection "BACK", items are counted from the
        /// end, so position 1 gives "c".
        /// </summary>
        public static string GetVectorItem(string pString, short pPosition, ref string pDelimiter, [Optional, DefaultParameterValue("FORWARD")]
ref string pDirrection)
        {
            string result;
            short index;
            short startPos = 0;
            short endPos;
            string originalString = string.Empty;
            result = string.Empty;
            if (Strings.Len(Strings.Trim(pString)) == 0)
            {
            }
            else
            {
                // A delimiter is appended unless the string already ends with it, so the last item
                // is also closed. Line breaks ("\r\n") are exempt, so a last line with no trailing
                // break is never found and gives "".
                if ((Operators.CompareString(pDelimiter, "\r\n", false) != 0) & (Operators.CompareString(Strings.Right(Strings.Trim(pString), Strings.Len(pDelimiter)), pDelimiter, false) != 0))
                {
                    pString += pDelimiter;
                }
                // For "BACK", the string is reversed and its first character, the trailing
                // delimiter, is moved to the end. "ab;cd;" becomes ";dc;ba" and then "dc;ba;",
                // which the forward scan can read.
                if (Operators.CompareString(pDirrection, "BACK", false) == 0)
                {
                    originalString = pString;
                    pString = mUtils.StringInvers(pString);
                    pString = Strings.Mid(pString, 2) + Strings.Mid(pString, 1, 1);
                }
                // endPos starts at 1 minus the delimiter length so that the first startPos comes
                // out as 1. Each later item then starts just after the previous delimiter.
                endPos = (short)(0 - Strings.Len(pDelimiter) + 1);
                short lastPosition = pPosition;
                // Tracing "a;b;c;" with ";": pass 1 gives startPos 1 and endPos 2, and pass 2
                // gives startPos 3 and endPos 4. If InStr finds no further delimiter, endPos
                // becomes 0 and the length test below yields "".
                for (index = 1; index <= lastPosition; index = (short)unchecked(index + 1))
                {
                    startPos = (short)(endPos + Strings.Len(pDelimiter));
                    endPos = (short)Strings.InStr((int)startPos, pString, pDelimiter, CompareMethod.Text);
                    if (endPos == 0)
                    {
                        break;
                    }
                }
                if ((short)unchecked(endPos - startPos) > 0)
                {
                    if (Operators.CompareString(pDirrection, "BACK", false) == 0)
                    {
                        pString = originalString;
                        // The item is cut from the unreversed string so its characters stay in
                        // order. With "ab;cd;" and position 1, endPos is 3 and the length is 2, so
                        // Mid starts at 6 - 3 + 1 = 4 and gives "cd".
                        result = Strings.Mid(pString, checked(Strings.Len(pString) - (int)endPos + 1), (int)(short)unchecked(endPos - startPos));
                    }
                    else
                    {
                        result = Strings.Mid(pString, (int)startPos, (int)(short)unchecked(endPos - startPos));
                    }
                }
                else
                {
                    result = "";
                }
            }
            return result;
        }
        /// <summary>
        /// Builds the reversed string one character at a time from the last position back, so "abc"
        /// becomes "cba". An empty value gives "".
        /// </summary>
        public static string StringInvers(object pString)
        {
            int index;
            string result = "";
            int length = Strings.Len(RuntimeHelpers.GetObjectValue(pString));
            for (index = length; index >= 1; index = checked(index - 1))
            {
                result += Strings.Mid(Conversions.ToString(pString), index, 1);
            }
            return result;
        }
        /// <summary>
        /// Returns true when indexing the collection with the key by late binding succeeds. Any
        /// exception, such as a missing key, is swallowed and gives false.
        /// </summary>
        public static bool ItemIsInCollection(ref object pCollection, ref object pKey)
        {
            ProjectData.ClearProjectError();
            bool result = false;
            try
            {
                result = false;
                object item = RuntimeHelpers.GetObjectValue(NewLateBinding.LateIndexGet(pCollection, new object[]{pKey}, (string[])null));
                result = true;
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                ProjectData.ClearProjectError();
            }
            return result;
        }
        /// <summary>
        /// Searches a list control by late binding through its ListCount, List, ItemData and
        /// ListIndex members. The enum values overlap, so each parameter is read by number.
        /// pWhatToCompare 1 compares item text, and any other value compares ItemData. pSearchMode
        /// 1 means trimmed whole-text equality, 2 means contains, and 3 means starts with, all
        /// ignoring case.
        /// </summary>
        public static object LstSearchItem(ref object pListControl, ref object pSearchItem, [Optional, DefaultParameterValue(mUtils.tListSearchItemConstant.LstReturnListIndex)]
ref mUtils.tListSearchItemConstant pSearchMode, [Optional, DefaultParameterValue(false)]
ref bool pUpdateControl, [Optional, DefaultParameterValue(mUtils.tListSearchItemConstant.LstReturnListIndex)]
ref mUtils.tListSearchItemConstant pWhatToReturn, [Optional, DefaultParameterValue(mUtils.tListSearchItemConstant.LstReturnDesc)]
ref mUtils.tListSearchItemConstant pWhatToCompare)
        {
            short index;
            bool found;
            object result;
            // Sets the not-found result. When the caller asks for an index, an empty search item
            // returns the current ListIndex at once, and otherwise the default is -1. When the
            // caller asks for text, the search item itself comes back unchanged when nothing
            // matches.
            if (pWhatToReturn == mUtils.tListSearchItemConstant.LstReturnListIndex)
            {
                if (Strings.Len(RuntimeHelpers.GetObjectValue(pSearchItem)) == 0)
                {
                    return RuntimeHelpers.GetObjectValue(NewLateBinding.LateGet(pListControl, null, "ListIndex", new object[0], null, null, null));
                }
                result = -1;
            }
            else
            {
                result = RuntimeHelpers.GetObjectValue(pSearchItem);
            }
            object ListCount = NewLateBinding.LateGet(pListControl, null, "ListCount", new object[0], null, null, null);
            // ListCount minus one is the last index. An empty list gives -1, the loop never runs,
            // and the default result stands.
            short lastIndex = Conversions.ToShort(Operators.SubtractObject(ListCount, 1));
            for (index = 0; index <= lastIndex; index = (short)unchecked(index + 1))
            {
                object item;
                found = false;
                if (pWhatToCompare == mUtils.tListSearchItemConstant.LstReturnListIndex)
                {
                    switch (pSearchMode)
                    {
                        case mUtils.tListSearchItemConstant.LstReturnListIndex:
                            item = NewLateBinding.LateGet(pListControl, null, "List", new object[]{index}, null, null, null);
                            // Mode 1 trims both sides, so " Alpha " matches "alpha".
                            found = (Operators.CompareString(Strings.UCase(Strings.Trim(Conversions.ToString(item))), Strings.UCase(Strings.Trim(Conversions.ToString(pSearchItem))), false) == 0);
                            break;
                        case mUtils.tListSearchItemConstant.LstReturnDesc:
                            item = NewLateBinding.LateGet(pListControl, null, "List", new object[]{index}, null, null, null);
                            string itemText = Strings.UCase(Conversions.ToString(item));
                            string searchText = Strings.UCase(Conversions.ToString(pSearchItem));
                            found = (Strings.InStr(itemText, searchText, CompareMethod.Binary) > 0);
                            break;
                        case mUtils.tListSearchItemConstant.LstSearchModeBeginString:
                            item = NewLateBinding.LateGet(pListControl, null, "List", new object[]{index}, null, null, null);
                            // Mode 3 compares the first N characters of the item, where N is the
                            // trimmed length of the search item. "ABC" with search item "ab"
                            // matches.
                            found = (Operators.CompareString(Strings.UCase(Strings.Mid(Conversions.ToString(item), 1, Strings.Len(Strings.Trim(Conversions.ToString(pSearchItem))))), Strings.UCase(Strings.Trim(Conversions.ToString(pSearchItem))), false) == 0);
                            break;
                    }
                }
                else
                {
                    item = NewLateBinding.LateGet(pListControl, null, "ItemData", new object[]{index}, null, null, null);
                    // The ItemData comparison is a late-bound equality test and is not
                    // case-folded.
                    found = Operators.ConditionalCompareObjectEqual(item, pSearchItem, false);
                }
                if (found)
                {
                    // A match returns its index whenever an index was asked for or ItemData was
                    // compared, even if text was requested. Only text matches with a text request
                    // return the List entry. ListIndex moves only on the index path, and only when
                    // pUpdateControl is set. The first match ends the search.
                    if ((pWhatToReturn == mUtils.tListSearchItemConstant.LstReturnListIndex) || (pWhatToCompare != mUtils.tListSearchItemConstant.LstReturnListIndex))
                    {
                        result = index;
                        if (pUpdateControl)
                        {
                            NewLateBinding.LateSet(pListControl, null, "ListIndex", new object[]{index}, null, null);
                        }
                    }
                    else
                    {
                        item = NewLateBinding.LateGet(pListControl, null, "List", new object[]{index}, null, null, null);
                        result = RuntimeHelpers.GetObjectValue(item);
                    }
                    break;
                }
            }
            return RuntimeHelpers.GetObjectValue(result);
        }
        /// <summary>
        /// Appends a block to a log file under the user's application-data folder: date,
        /// description, an optional source file and procedure, and a separator line. It may then
        /// show the message. It always returns null. Any failure, such as the log folder not
        /// existing, is swallowed and skips the dialog as well.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.NoOptimization)]
        public static object ErrorMsgLog(ref object pErrObject, [Optional, DefaultParameterValue("")]
ref string pSourceFileName, [Optional, DefaultParameterValue("")]
ref string pFunctionName, [Optional, DefaultParameterValue(MsgBoxStyle.Critical)]
ref MsgBoxStyle pButtons, [Optional, DefaultParameterValue("")]
ref string pTitle, [Optional, DefaultParameterValue(true)]
ref bool pShowOnlyErrorDec, [Optional, DefaultParameterValue((short)-1)]
ref short pForceSilentMode, [Optional, DefaultParameterValue("Error Description  : ")]
ref string pOptionalErrorCaption, [Optional, DefaultParameterValue("Errors.Txt")]
 ref string pLogFileName)
        {
            ProjectData.ClearProjectError();
            object result = null;
            try
            {
                string message;
                short fileNumber;
                string errorDesc;
                string folder = "Solbetia\\DesignXpert";
                fileNumber = checked((short)FileSystem.FreeFile());
                FileSystem.FileOpen(fileNumber, Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\" + folder + "\\" + pLogFileName, OpenMode.Append, OpenAccess.Write, OpenShare.Default, -1);
                FileSystem.PrintLine(fileNumber, new object[]{"Date               : " + Conversions.ToString(DateAndTime.Now)});
                // A plain string is logged as given. Any other object is read late-bound as its
                // Description followed by its Number in brackets, for example "Overflow  [6]".
                if (Operators.CompareString(Versioned.TypeName(RuntimeHelpers.GetObjectValue(pErrObject)), "String", false) == 0)
                {
                    errorDesc = Conversions.ToString(pErrObject);
                }
                else
                {
                    errorDesc = Conversions.ToString(Operators.ConcatenateObject(Operators.ConcatenateObject(Operators.ConcatenateObject(NewLateBinding.LateGet(pErrObject, null, "Description", new object[0], null, null, null), "  ["), NewLateBinding.LateGet(pErrObject, null, "Number", new object[0], null, null, null)), "]"));
                }
                message = pOptionalErrorCaption + errorDesc;
                FileSystem.PrintLine(fileNumber, new object[]{message});
                if (Operators.CompareString(pSourceFileName, "", false) != 0)
                {
                    // The dialog text joins its parts with "\r", while the log gets one labeled
                    // line per part.
                    message = message + "\rSource File Name: " + pSourceFileName;
                    FileSystem.PrintLine(fileNumber, new object[]{"Source File Name   : " + pSourceFileName});
                }
                if (Operators.CompareString(pFunctionName, "", false) != 0)
                {
                    message = message + "\rProcedure Name : " + pFunctionName;
                    FileSystem.PrintLine(fileNumber, new object[]{"Procedure Name     : " + pFunctionName});
                }
                FileSystem.PrintLine(fileNumber, new object[]{"**------------------------------------------**"});
                FileSystem.FileClose(new int[]{fileNumber});
                // pForceSilentMode -1 follows gSilent, 0 always shows the dialog, and any other
                // value, such as the 1 the file helpers pass, never shows it.
                if ((!mUtils.gSilent & pForceSilentMode == -1) | pForceSilentMode == 0)
                {
                    if (pShowOnlyErrorDec)
                    {
                        mUtils.ShowMessage(ref errorDesc, ref pButtons, ref pTitle);
                    }
                    else
                    {
                        mUtils.ShowMessage(ref message, ref pButtons, ref pTitle);
                    }
                }
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                ProjectData.ClearProjectError();
            }
            return result;
        }
        /// <summary>
        /// In silent mode no dialog appears. If the style includes the Yes/No bits (4), it returns
        /// Yes, so 36 gives Yes while 35, which has only bits 1 and 2 set, gives Ok. Otherwise it
        /// shows MsgBox and returns the user's choice.
        /// </summary>
        public static MsgBoxResult ShowMessage(ref string psMsg, [Optional, DefaultParameterValue(MsgBoxStyle.OkOnly)]
ref MsgBoxStyle pButtons, [Optional, DefaultParameterValue("")]
ref string pTitle)
        {
            MsgBoxResult result;
            if (mUtils.gSilent)
            {
                if ((pButtons & MsgBoxStyle.YesNo) == MsgBoxStyle.YesNo)
                {
                    result = MsgBoxResult.Yes;
                }
                else
                {
                    result = MsgBoxResult.Ok;
                }
            }
            else
            {
                pButtons = (MsgBoxStyle)Conversions.ToInteger(Interaction.IIf(Information.IsNothing(pButtons), mUtils.MSG_OK, pButtons));
                if (Operators.CompareString(pTitle, "", false) == 0)
                {
                    // An empty title is replaced, through the ref parameter, by the trimmed
                    // sApplicationDesc or by the application's assembly title when that is blank.
                    pTitle = Conversions.ToString(Interaction.IIf(Operators.CompareString(Strings.Trim(mUtils.sApplicationDesc), "", false) == 0, ImportNIF.My.MyProject.Application.Info.Title, Strings.Trim(mUtils.sApplicationDesc)));
                }
                result = Interaction.MsgBox(psMsg, pButtons, pTitle);
            }
            return result;
        }
        /// <summary>
        /// Returns the text after the last backslash. A name with no backslash gives "", not the
        /// name itself. For example, "C:\a\b.nif" gives "b.nif".
        /// </summary>
        /// <summary>
        /// True when the name has a file part without characters the file system refuses and its
        /// folder, if one is given, exists.
        /// </summary>
        public static bool FileNameValidation(string pFileName)
        {
            // Path.GetFileName and Path.GetDirectoryName can throw ArgumentException for malformed
            // paths, and that case counts as invalid. A null or blank file part fails the length
            // test first.
            try
            {
                string file = System.IO.Path.GetFileName(pFileName);
                string folder = System.IO.Path.GetDirectoryName(pFileName);
                // Only the file part is checked against the invalid file-name characters. A name
                // with no folder part passes without any Directory.Exists check.
                return Strings.Len(Strings.Trim(file)) > 0 && file.IndexOfAny(System.IO.Path.GetInvalidFileNameChars()) < 0
                    && (string.IsNullOrEmpty(folder) || System.IO.Directory.Exists(folder));
            }
            catch (ArgumentException)
            {
                return false;
            }
        }
        public static string GetFileWithOutPath(ref string pFileName)
        {
            string result = string.Empty;
            int length = Strings.Len(pFileName);
            // Scans from the last character back so that the last backslash wins.
            for (int i = length; i >= 1; i = checked(i - 1))
            {
                if (Operators.CompareString(Strings.Mid(pFileName, i, 1), "\\", false) == 0)
                {
                    result = Strings.Mid(pFileName, i + 1);
                    break;
                }
            }
            return result;
        }
        /// <summary>
        /// Returns the text before the last backslash, without the backslash itself. "C:\a\b.nif"
        /// gives "C:\a", and a name with no backslash gives "".
        /// </summary>
        public static string GetFilePath(ref string pFileName)
        {
            string result = string.Empty;
            int length = Strings.Len(pFileName);
            for (int i = length; i >= 1; i = checked(i - 1))
            {
                if (Operators.CompareString(Strings.Mid(pFileName, i, 1), "\\", false) == 0)
                {
                    result = Strings.Mid(pFileName, 1, i - 1);
                    break;
                }
            }
            return result;
        }
        /// <summary>
        /// Returns the last line of a text file, by default NifPath.txt in a fixed subfolder of the
        /// user's application-data folder. It returns "" when the file does not exist or is empty.
        /// Errors are logged with the force flag 1, so no dialog appears.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.NoOptimization)]
        public static string GetLastFileUsed([Optional, DefaultParameterValue("")]
ref string pPathLocation, [Optional, DefaultParameterValue("NifPath.txt")]
ref string pFileName)
        {
            ProjectData.ClearProjectError();
            string result = null;
            try
            {
                string folder = "Solbetia\\DesignXpert";
                result = "";
                pPathLocation = Conversions.ToString(Interaction.IIf(Operators.CompareString(pPathLocation, "", false) == 0, Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\" + folder, pPathLocation));
                // Adds a trailing backslash only when one is missing, so "C:\x" and "C:\x\" both
                // lead to "C:\x\NifPath.txt". The updated folder also flows back through the ref
                // parameter.
                pPathLocation = Conversions.ToString(Operators.ConcatenateObject(pPathLocation, Interaction.IIf(Operators.CompareString(Strings.Right(pPathLocation, 1), "\\", false) == 0, "", "\\")));
                string fullName = pPathLocation + pFileName;
                if (Operators.CompareString(FileSystem.Dir(fullName, FileAttribute.Normal), "", false) != 0)
                {
                    string lastLine = "";
                    // File number 45 is fixed instead of taken from FreeFile, so it clashes if
                    // that number is already open elsewhere.
                    short fileNumber = 45;
                    FileSystem.FileOpen(fileNumber, fullName, OpenMode.Input, OpenAccess.Read, OpenShare.Default, -1);
                    // Every line is read and only the last one is kept, so a file written by
                    // SaveLastFileUsed yields its single saved line.
                    while (!FileSystem.EOF(fileNumber))
                    {
                        lastLine = FileSystem.LineInput(fileNumber);
                    }
                    FileSystem.FileClose(new int[]{fileNumber});
                    result = lastLine;
                }
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                object errObject = Information.Err();
                string sourceFileName = "mUtils.bas";
                string functionName = "GetLastFileUsed";
                MsgBoxStyle buttons = MsgBoxStyle.Critical;
                string title = "";
                bool showOnlyErrorDesc = true;
                short forceSilentMode = 1;
                string errorCaption = "Error Description  : ";
                string logFileName = "Errors.Txt";
                mUtils.ErrorMsgLog(ref errObject, ref sourceFileName, ref functionName, ref buttons, ref title, ref showOnlyErrorDesc, ref forceSilentMode, ref errorCaption, ref logFileName);
                ProjectData.ClearProjectError();
            }
            return result;
        }
        /// <summary>
        /// Writes the string as the only line of the same text file that GetLastFileUsed reads.
        /// Output mode replaces any earlier content. It returns true only after the file is closed.
        /// Errors are logged without a dialog and give false.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.NoOptimization)]
        public static bool SaveLastFileUsed(ref string pStringToWrite, [Optional, DefaultParameterValue("")]
ref string pPathLocation, [Optional, DefaultParameterValue("NifPath.txt")]
ref string pFileName)
        {
            ProjectData.ClearProjectError();
            bool result = false;
            try
            {
                string folder = "Solbetia\\DesignXpert";
                result = false;
                pPathLocation = Conversions.ToString(Interaction.IIf(Operators.CompareString(pPathLocation, "", false) == 0, Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\" + folder, pPathLocation));
                pPathLocation = Conversions.ToString(Operators.ConcatenateObject(pPathLocation, Interaction.IIf(Operators.CompareString(Strings.Right(pPathLocation, 1), "\\", false) == 0, "", "\\")));
                string fileName = pPathLocation + pFileName;
                short fileNumber = 45;
                FileSystem.FileOpen(fileNumber, fileName, OpenMode.Output, OpenAccess.Write, OpenShare.Default, -1);
                FileSystem.PrintLine(fileNumber, new object[]{pStringToWrite});
                FileSystem.FileClose(new int[]{fileNumber});
                result = true;
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                object errObject = Information.Err();
                string sourceFileName = "mUtils.bas";
                string functionName = "SaveLastFileUsed";
                MsgBoxStyle buttons = MsgBoxStyle.Critical;
                string title = "";
                bool showOnlyErrorDesc = true;
                short forceSilentMode = 1;
                string errorCaption = "Error Description  : ";
                string logFileName = "Errors.Txt";
                mUtils.ErrorMsgLog(ref errObject, ref sourceFileName, ref functionName, ref buttons, ref title, ref showOnlyErrorDesc, ref forceSilentMode, ref errorCaption, ref logFileName);
                ProjectData.ClearProjectError();
            }
            return result;
        }
        /// <summary>
        /// A non-null recordset is closed and the caller's reference set to null. Close errors are
        /// swallowed, and the return value is always false.
        /// </summary>
        public static bool CloseRecordset(ref Recordset pRecordset)
        {
            ProjectData.ClearProjectError();
            try
            {
                if (Operators.CompareString(Versioned.TypeName(pRecordset), "Nothing", false) != 0)
                {
                    pRecordset.Close();
                    pRecordset = null;
                }
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                ProjectData.ClearProjectError();
            }
            return false;
        }
        /// <summary>
        /// Finds the first view suffix that appears, case-sensitive, in the fixed order Front,
        /// AutoBlade, Rear, Schematic, Custom 1, Custom 2, Blade. It returns that view's name, with
        /// AutoBlade reported as "Front". It cuts the name just before the suffix, leaving the
        /// space in front of it: "Switch - Front" becomes "Switch " and returns "Front".
        /// </summary>
        public static string RemoveViewMode(ref string pLibDeviceName)
        {
            string result = "";
            int position = Strings.InStr(pLibDeviceName, "- Front", CompareMethod.Binary);
            if (position > 0)
            {
                result = "Front";
            }
            else if ((position = Strings.InStr(pLibDeviceName, "- AutoBlade", CompareMethod.Binary)) > 0)
            {
                result = "Front";
            }
            else if ((position = Strings.InStr(pLibDeviceName, "- Rear", CompareMethod.Binary)) > 0)
            {
                result = "Rear";
            }
            else if ((position = Strings.InStr(pLibDeviceName, "- Schematic", CompareMethod.Binary)) > 0)
            {
                result = "Schematic";
            }
            else if ((position = Strings.InStr(pLibDeviceName, "- Custom 1", CompareMethod.Binary)) > 0)
            {
                result = "Custom 1";
            }
            else if ((position = Strings.InStr(pLibDeviceName, "- Custom 2", CompareMethod.Binary)) > 0)
            {
                result = "Custom 2";
            }
            else if ((position = Strings.InStr(pLibDeviceName, "- Blade", CompareMethod.Binary)) > 0)
            {
                result = "Blade";
            }

            // Each failed branch has already stored 0 in position, so a name with no suffix is
            // left unchanged and the result is "".
            if (position > 0)
            {
                pLibDeviceName = Strings.Left(pLibDeviceName, checked(position - 1));
            }

            return result;
        }
        /// <summary>
        /// Looks up a device in the products-to-mapping join on the shared connection. It returns
        /// the product name (column 2) and sets pShapeTypeDesc to the component type (column 3). It
        /// returns "" when no row matches or when statement allocation fails. Any exception also
        /// gives "".
        /// </summary>
        public static string SearchELTERIXShape(ref Database pVisioConDB, string pDeviceNameToSearch, ref string pSecondOption, ref string pShapeTypeDesc)
        {
            int dataLen = 0;
            ProjectData.ClearProjectError();
            string result;
            try
            {
                string buffer = Strings.Space(255);
                result = "";
                string baseSql = "SELECT TBL_VISIO_MAP.VISIO_NAME, TBL_PRODUCTS.PRODUCT_NAME, TBL_VISIO_MAP.COMPONENT_TYPE, TBL_VISIO_MAP.VIEW_TYPE_ID FROM TBL_PRODUCTS INNER JOIN TBL_VISIO_MAP ON TBL_PRODUCTS.PRODUCT_ID = TBL_VISIO_MAP.PRODUCT_ID";
                // The view suffix is removed from the local copy only, since pDeviceNameToSearch
                // is passed by value. The caller's string stays as it was.
                RemoveViewMode(ref pDeviceNameToSearch);
                if (SQLAllocStmt(mUtils.glDbc, ref mUtils.glStmt) != 0)
                {
                    result = "";
                }
                else
                {
                    // Single quotes are doubled so that a name like O'Brien stays inside the SQL
                    // string literal. A null name becomes "".
                    string sDeviceName = Strings.Replace(pDeviceNameToSearch ?? "", "'", "''");
                    string sSQL = baseSql + " WHERE TBL_VISIO_MAP.VISIO_NAME='" + sDeviceName + "'";
                    short statementResult = ExecuteStatement(ref sSQL);
                    short fetchResult = mUtils.SQLFetch(mUtils.glStmt);
                    // When no row matches on the mapping name, the cursor is closed with
                    // SQL_CLOSE, which keeps the statement handle, and the same name is tried
                    // against the product name.
                    if (fetchResult != 0)
                    {
                        sSQL = baseSql + " WHERE TBL_PRODUCTS.PRODUCT_NAME='" + sDeviceName + "'";
                        statementResult = mUtils.SQLFreeStmt(mUtils.glStmt, mUtils.SQL_CLOSE);
                        statementResult = mUtils.ExecuteStatement(ref sSQL);
                        fetchResult = mUtils.SQLFetch(mUtils.glStmt);
                    }
                    if (fetchResult == 0)
                    {
                        buffer = Strings.Space(255);
                        statementResult = mUtils.SQLGetData(mUtils.glStmt, 2, 1, ref buffer, 255, ref dataLen);
                        result = Strings.Left(buffer, dataLen);
                        buffer = Strings.Space(255);
                        statementResult = mUtils.SQLGetData(mUtils.glStmt, 3, 1, ref buffer, 255, ref dataLen);
                        pShapeTypeDesc = Strings.Left(buffer, dataLen);
                    }
                    // Option 1 drops the statement, so each call allocates and frees its own
                    // glStmt.
                    statementResult = mUtils.SQLFreeStmt(mUtils.glStmt, 1);
                }
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                result = "";
                ProjectData.ClearProjectError();
            }
            return result;
        }
        /// <summary>
        /// Formats the whole seconds between the start time and now as hours, minutes and seconds.
        /// For 3725 seconds, hours is 3725 / 3600 = 1, minutes is 62 mod 60 = 2 and seconds is 5,
        /// giving "1:2:5" before it is passed to Format. Any failure gives "".
        /// </summary>
        public static string CalcProcessTime(ref DateTime pStartTime)
        {
            ProjectData.ClearProjectError();
            string result;
            try
            {
                result = "";
                string elapsed = Conversions.ToString(DateAndTime.DateDiff(DateInterval.Second, pStartTime, DateAndTime.Now, FirstDayOfWeek.Sunday, FirstWeekOfYear.Jan1));
                int hours = checked((int)Conversion.Int(Conversion.Val(elapsed) / 3600.0));
                int minutes = checked((int)Conversion.Int(Conversion.Val(elapsed) / 60.0) % 60);
                int seconds = checked((int)Math.Round(Conversion.Val(elapsed) % 60.0));
                elapsed = Conversions.ToString(hours) + ":" + Conversions.ToString(minutes) + ":" + Conversions.ToString(seconds);
                result = Strings.Format(elapsed, "hh:mm:ss");
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                result = "";
                ProjectData.ClearProjectError();
            }
            return result;
        }
        /// <summary>
        /// Returns VersionVeryOld when the database has no table named Globals (case-insensitive)
        /// or when reading fails. Otherwise it reads the Version field of Globals' first row into
        /// pReturnedVersionLabel. The label is compared as a string with "2.0": "3.0" gives
        /// VersionNewer, and "2.0" or "1.0" gives VersionOK.
        /// </summary>
        public static mUtils.eVersionHandle VersionGet(ref Database pNIFdb, ref string pReturnedVersionLabel)
        {
            mUtils.eVersionHandle result = mUtils.eVersionHandle.VersionVeryOld;
            ProjectData.ClearProjectError();
            try
            {
                result = mUtils.eVersionHandle.VersionVeryOld;
                Database database = pNIFdb;
                short lastTable = checked((short)(database.TableDefs.Count - 1));
                for (short tableIndex = 0; tableIndex <= lastTable; tableIndex = checked((short)(tableIndex + 1)))
                {
                    if (Operators.CompareString(Strings.UCase(database.TableDefs[tableIndex].Name), "GLOBALS", false) == 0)
                    {
                        Recordset recordset = pNIFdb.OpenRecordset("Globals", RecordsetTypeEnum.dbOpenSnapshot, RecordsetOptionEnum.dbReadOnly, Missing.Value);
                        // Concatenating with "" turns a null field value into an empty label
                        // instead of throwing.
                        pReturnedVersionLabel = Conversions.ToString(Operators.ConcatenateObject("", recordset.Fields["Version"].Value));
                        CloseRecordset(ref recordset);
                        if (Operators.CompareString(pReturnedVersionLabel, mUtils.VERSION_2, false) > 0)
                        {
                            result = mUtils.eVersionHandle.VersionNewer;
                        }
                        else
                        {
                            result = mUtils.eVersionHandle.VersionOK;
                        }
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                ProjectData.ClearProjectError();
            }
            return result;
        }
        /// <summary>
        /// Starts at true and turns false only when Globals has a CREATOR field whose value,
        /// ignoring case, differs from pComparedCreator. A database without Globals or without that
        /// field passes. An exception keeps whatever value was set before it.
        /// </summary>
        public static bool GetProgramCreator(ref Database pNIFdb, ref string pComparedCreator)
        {
            bool result = false;
            ProjectData.ClearProjectError();
            try
            {
                result = true;
                Database database = pNIFdb;
                short lastTable = checked((short)(database.TableDefs.Count - 1));
                for (short tableIndex = 0; tableIndex <= lastTable; tableIndex = checked((short)(tableIndex + 1)))
                {
                    if (Operators.CompareString(Strings.UCase(database.TableDefs[tableIndex].Name), "GLOBALS", false) == 0)
                    {
                        Recordset recordset = pNIFdb.OpenRecordset("Globals", RecordsetTypeEnum.dbOpenSnapshot, RecordsetOptionEnum.dbReadOnly, Missing.Value);
                        short lastField = checked((short)(recordset.Fields.Count - 1));
                        for (short fieldIndex = 0; fieldIndex <= lastField; fieldIndex = checked((short)(fieldIndex + 1)))
                        {
                            Field field = recordset.Fields[fieldIndex];
                            if (Operators.CompareString(Strings.UCase(field.Name), "CREATOR", false) == 0)
                            {
                                string creator = Strings.UCase(Conversions.ToString(field.Value));
                                if (Operators.CompareString(creator, Strings.UCase(pComparedCreator), false) != 0)
                                {
                                    result = false;
                                }
                                break;
                            }
                        }
                        CloseRecordset(ref recordset);
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                ProjectData.ClearProjectError();
            }
            return result;
        }


        public enum eControlTypes
        {
            ControlTypeLable = 2,
            ControlTypeRepositionTxt = 1,
            ControlTypeNotHandled = -1
        }
        /// <summary>
        /// VersionVeryOld means no Globals table was found. VersionGet then chooses between the
        /// other two by comparing against VERSION_2.
        /// </summary>
        public enum eVersionHandle
        {
            VersionVeryOld,
            VersionNewer,
            VersionOK
        }
        public enum tTextBoxUpDownSynchronize
        {
            SynchronizeTextBoxToUpDown = 1,
            SynchronizeUpDownToTextBox = 2,
            SynchronizeNothing = 3
        }
        /// <summary>
        /// Several names share a value: 1 is LstReturnListIndex, LstCompareDesc and
        /// LstSearchModeAllString, and 2 is LstReturnDesc, LstCompareListIndex and
        /// LstSearchModeInsideString. LstSearchItem reads each parameter by value, so the name used
        /// does not matter.
        /// </summary>
        public enum tListSearchItemConstant
        {
            LstReturnListIndex = 1,
            LstReturnDesc = 2,
            LstCompareListIndex = 2,
            LstCompareDesc = 1,
            LstSearchModeAllString = 1,
            LstSearchModeInsideString = 2,
            LstSearchModeBeginString = 3
        }
        /// <summary>
        /// Values are explicit and not in name order. 100 marks an unsupported link type.
        /// </summary>
        public enum eLinksTypes
        {
            LinksTypeLighting = 5,
            LinksTypeCurve = 6,
            LinksTypeSine = 7,
            LinksTypePolyHorToHor = 2,
            LinksTypePolyHorToVer = 0,
            LinksTypePolyVerToHor = 1,
            LinksTypePolyVerToVer = 3,
            LinksTypeStraight = 4,
            LinksTypePolyLineTo = 8,
            LinksTypePolyFormula = 9,
            LinksTypeMultiLine = 10,
            LinksTypeBridge = 11,
            LinksTypeNotSupport = 100
        }
        /// <summary>
        /// Numbering starts at 1 and runs one apart, up to 17 for DeviceTypeGroup.
        /// </summary>
        public enum eDeviceTypes
        {
            DeviceTypeMappedDevice = 1,
            DeviceTypeComponent,
            DeviceTypeSubnet,
            DeviceTypeVlan,
            DeviceTypeSymbol,
            DeviceTypeText,
            DeviceTypeFreeShape,
            DeviceTypeDrwShortcut,
            DeviceTypeSubDrawing,
            DeviceTypeOther,
            DeviceTypeLink,
            DeviceTypeLine,
            DeviceTypeMaster,
            DeviceTypeCustomizedDevice,
            DeviceTypeCustomizedComponent,
            DeviceTypeLabel,
            DeviceTypeGroup
        }


    }
}
