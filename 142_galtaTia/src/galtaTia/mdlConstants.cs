/*
 * Gathers the report module's shared constants (XPath queries, numeric error codes with their
 * message texts, XML tag names and small enums) together with static helpers for files and paths.
 * CreateFile and GetFile write and read whole text files through VB file numbers. GetFullPath
 * resolves a relative include path against the static M_templatePath, which has to be assigned
 * before it is called. GetIconFileName asks shell32 for the program associated with a file, and
 * FormateFileName turns an arbitrary name into a short one usable for a temporary file.
 */
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace galtaTia
{
    /// <summary>
    /// StandardModule lets VB callers use these members without qualifying them by the class name;
    /// the class holds only constants, enums and static members.
    /// </summary>
    [StandardModule()]
    internal sealed class mdlConstants
    {
        /// <summary>
        /// Same text as C_DISCOUNT_XML; it selects every bomField under a bomFields element that is
        /// a child of any child element of the context node.
        /// </summary>
        public const string xmlFildQuery = "*/bomFields/bomField";

        /// <summary>
        /// Same text as C_REORT_XML; it selects group elements under bomGrouping one level below
        /// the context node.
        /// </summary>
        public const string xmlGroupQuery = "*/bomGrouping/group";

        public const string C_DISCOUNT_XML = "*/bomFields/bomField";

        public const string C_REORT_XML = "*/bomGrouping/group";

        public const string HIDE_SHEET_NAME = "$";

        public const string MSG_TEMPLATE_NOTVALID = "The selected template is not a valid Solbetia® template.";

        public const string MSG_CONTACT_TECH = "Please contact Solbetia® tech support.";

        /// <summary>
        /// Ends with an opening quote, so it serves only as the start of a prompt that needs a name
        /// and closing text appended.
        /// </summary>
        public const string MSG_SAVE_CHANGES = "Do you want to save changes you made to '";

        public const short XL_MAXIMIZED = -4137;

        public const short MAX_PATH = 260;

        public const int REG_SZ = 1;

        public const string START_TBL_TAG = "starttable";

        public const string END_TBL_TAG = "endtable";

        public const string REP_DEF_TAG = "reportDef";

        public const string PL_LIST_DELIM = "^";

        /// <summary>
        /// Success is 0 and failures use 1000 through 1016, mostly paired with a MSG_ constant of
        /// similar name, though not every code has its own message; GetFullPath returns
        /// FAILED_BUILD_TEMPLATE_ERR_CODE.
        /// </summary>
        public const int SUCCESS_ERR_CODE = 0;

        public const int BOM_EMPTY_ERR_CODE = 1000;

        public const string MSG_BOM_EMPTY = "The report is empty.";

        public const int BOM_PARAMS_ERR_CODE = 1001;

        public const string MSG_BOM_PARAMS_ERR = "An error occurred while loading the selected template parameters.";

        public const int BOM_STYLES_ERR_CODE = 1002;

        public const string MSG_BOM_STYLES_ERR = "An error occurred while loading the selected template styles.";

        public const int BOM_GROUP_ERR_CODE = 1003;

        public const string MSG_BOM_GROUPS_ERR = "An error occurred while loading the selected template groups.";

        public const int BOM_PRINT_NODE_ERR_CODE = 1004;

        public const string MSG_BOM_GENERATE_DATA_ERR = "An error occurred while generating the report data.";

        public const string MSG_BOM_EMBEDED_ERR = "An error occurred while embeding file.";

        public const int BOM_OPEN_TEMPLATE_ERR_CODE = 1005;

        public const int BOM_XML_ERR_CODE = 1006;

        public const string MSG_BOM_XML_ERR = "An error occurred while loading the report XML.";

        public const int BOM_TOTAL_ERR_CODE = 1007;

        public const int BOM_PREPARE_TEMPLATE_ERR_CODE = 1008;

        public const string MSG_BOM_PREPARE_TEMPLATE_ERR = "An error occurred while preparing the selected template for data insertion.";

        public const int BOM_MISSING_TAG_ERR_CODE = 1009;

        public const string MSG_BOM_MISSING_TAGE_ERR = "An error occurred while analyzing template structure.";

        public const int PROTECTED_TEMPLATE_ERR_CODE = 1010;

        public const string MSG_PROTECTED_TEMPLATE_ERR = "The template you are trying to use is protected.\r\nPlease remove the file protection and try again.";

        public const int INVALIDE_TEMPLATE_PATH_ERR_CODE = 1011;

        public const string MSG_INVALIDE_TEMPLATE_PATH_ERR = "Invalid file name or path in multi sheet template definitions.";

        public const int FAILED_UNIFY_TEMPLATE_ERR_CODE = 1012;

        public const string MSG_FAILED_UNIFY_TEMPLATE_ERR = "An error occurred while creating include template.";

        public const int FAILED_BUILD_TEMPLATE_ERR_CODE = 1013;

        public const string MSG_FAILED_BUILD_TEMPLATE_ERR = "An error occurred while building template.";

        public const int FAILED_LOCATE_LABEE_ERR_CODE = 1014;

        /// <summary>
        /// This and MSG_FAILED_LOCATE_LABEL_ERR2 read as two halves of one sentence with a label
        /// name between them; the second half begins without a space.
        /// </summary>
        public const string MSG_FAILED_LOCATE_LABEL_ERR = "Failed to locate label ";

        public const string MSG_FAILED_LOCATE_LABEL_ERR2 = "on template. Please verify all required labels were defined on template.";

        public const int INIT_RETURN_XML_ERR_CODE = 1015;

        public const string MSG_INIT_RETURN_XML_ERR = "An error occurred while Initializing return XML.";

        public const int INIT_EXCEL_FILE_SIZE_LIMIT_ERR_CODE = 1016;

        /// <summary>
        /// Worded as a yes/no question, while MSG_EXCEL_EXCCEDD_CAPACITY_LOGGER states the same
        /// point as a plain sentence.
        /// </summary>
        public const string MSG_EXCEL_SIZE_LIMIT = "The following Excel file appears big and might take substantial time to open. Would you like to continue?";

        public const string MSG_EXCEL_EXCCEDD_CAPACITY_LOGGER = "The Excel file appears big and might take substantial time to open.";

        public const short NO_FOOTER = -1;

        public const short PROJ_TOTAL_HIDEN_COL = 80;

        public const short TOTAL_HIDEN_COL = 79;

        public const short MAX_CELL_CHR = 32767;

        public const double MARGINS_COL_WIDTH = 1.31;

        public const string FILE_EXT_ITEM_TAG = "fileExtension";

        public const string IGNORE_VAL = "ignore";

        public const string SITE_ITEM_TAG = "site";

        public const string CHASSIES_ITEM_TAG = "chassis";

        public const string LINE_ITEM_TAG = "lineitem";

        public const string TOTAL_TAG = ".total";

        public const string PROJ_TOTAL_TAG = "project.total";

        public const string PROJ_VAT_TAG = "vat.total";

        public const string PROJ_TOTAL_VAT_TAG = "TotalVat.total";

        public const string MSG_VALIDATION_MSG = "Cannot change the discount of a non discountable product.";

        public const string MSG_VALIDATION_TITLE = "Non discountable";

        public const string MSG_READ_ONLY_CELL_EDITOR = "Read only cell - To change the product discount go to the Specific Discounts or Project Discount column.";

        public const string MSG_READ_ONLY_CELL_REPORT = "Read only cell - To change the product discount go to the Discounts sheet.";

        public const string VAL_NA = "N/A";

        public const string VAL_ANY = "";

        public const string C_DEFAULT_NAME_DISCOUNT = "Discounts";

        public const string C_DEFAULT_NAME_REPORT = "Report";

        public const string C_DEFAULT_NAME_GENERAL = "General";

        public const string C_HEADER = "Header";

        public const string C_FOOTER = "Footer";

        public const string C_BODY = "BODY";

        public const string C_FIELD_POS = "position";

        public const string HAS_NON_ORDERABLE_TAG = "hasNonOrderable";

        public const string INCLUDEPL_TAG = "includePL";

        public const string FREEZE_PRICE_TAG = "freezePriceDate";

        public const short PL_ROW_HIGT = 21;

        public const short RETURN_CODE_SUCCESS = 0;

        public const short LOCALE_SLIST = 12;

        public const double EMBEDDED_CELL_H = 55.5;

        public const double EMBEDDED_CELL_W = 55.5;

        /// <summary>
        /// Numbered from 0, so an unset ReportGUIMode field defaults to NON_SILENT.
        /// </summary>
        public enum ReportGUIMode : int
        {
            NON_SILENT = 0,
            SILENT = 1,
            HALF_SILENT = 2
        } 
        /// <summary>
        /// Private length of the buffer that FindExecutable fills in GetIconFileName; same value as
        /// MAX_PATH.
        /// </summary>
        const short MAX_FILENAME_LEN = 260;

        public const string OUTPUT_XML_TEMPLATE = "<ElterixML><body><nodeList/></body></ElterixML>";

        public const string OUTPUT_XML_ITEM_TEMPLATE = "<node group=??></node>";

        public const string OUTPUT_XML_CHILD_ITEM_TEMPLATE = "<node></node>";

        public const string FORMULA_ALIAS_PARAM = "dxformulaParam";

        /// <summary>
        /// Numbered from 1, so default(RowType), which is 0, is not one of the named values.
        /// </summary>
        public enum RowType : int
        {
            LineItem = 1,
            Total = 2,
            Header = 3,
            GroupFields = 4
        } 

        public enum SectionType : int
        {
            Discount = 0,
            report = 1,
            General = 2
        } 

        public enum eHeaderFooterType : int
        {
            OldHeaderFooter = 0,
            NewHeaderFooter = 1
        }

        /// <summary>
        /// Base path for GetFullPath; this static field is separate from
        /// frmProgress.M_templatePath, so setting one does not set the other.
        /// </summary>
        public static string M_templatePath;

        /// <summary>
        /// VBByRefStr passes each string by reference as an ANSI buffer, so text the API writes
        /// into lpResult comes back in the caller's variable.
        /// </summary>
        [DllImport("shell32.dll", EntryPoint = "FindExecutableA", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = true)]
        static extern int FindExecutable([MarshalAs(UnmanagedType.VBByRefStr)] ref string lpFile, [MarshalAs(UnmanagedType.VBByRefStr)] ref string lpDirectory, [MarshalAs(UnmanagedType.VBByRefStr)] ref string lpResult);

        /// <summary>
        /// Opens FilePath for output, which replaces any existing content, splits FileText on \n
        /// and prints each piece followed by \r\n, so "a\nb" becomes the lines "a" and "b"; a \r
        /// already before a \n stays at the end of its piece. The return value is always the empty
        /// string.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.NoOptimization)]
        public static string CreateFile(ref string FilePath, ref string FileText)
        {
            // FreeFile gives the next unused VB file number; checked makes a number beyond the
            // short range throw instead of wrapping.
            short iFile = checked((short)FileSystem.FreeFile());
            string functionReturnValue = "";
            FileSystem.FileOpen(iFile, FilePath, OpenMode.Output, OpenAccess.Default, OpenShare.Default, -1);
            int i;
            string[] strText = Strings.Split(FileText, "\n", -1, CompareMethod.Binary);
            int lLoop1 = Information.LBound(strText, 1);
            int lLoop2 = Information.UBound(strText, 1);
            for (i = lLoop1; i <= lLoop2; i = checked(i + 1))
                FileSystem.Print(iFile, new object[] { strText[i] + "\r\n" });
            FileSystem.FileClose(new int[] { iFile });

            return functionReturnValue;
        }

        /// <summary>
        /// Reads FilePath line by line, and because LineInput drops each line terminator the lines
        /// are joined with no separator, so "a\r\nb" returns "ab". An empty file returns null,
        /// since the loop never assigns the result; Concat treats that initial null as empty.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.NoOptimization)]
        public static string GetFile(ref string FilePath)
        {
            // open file pointer
            short iFile = checked((short)FileSystem.FreeFile());
            FileSystem.FileOpen(iFile, FilePath, OpenMode.Input, OpenAccess.Default, OpenShare.Default, -1);
            string functionReturnValue = null;
            string s;
            // read line into buffer
            while (!FileSystem.EOF(iFile))
            {
                s = FileSystem.LineInput(iFile);
                functionReturnValue = string.Concat(functionReturnValue, s);
            }
            FileSystem.FileClose(new int[] { iFile });

            return functionReturnValue;
        }

        /// <summary>
        /// Resolves FilePath against the folder of M_templatePath and writes the result back
        /// through the ref argument, returning 0 on success. Both paths are turned to backslashes
        /// and split, the template's last segment is dropped, one more trailing segment is dropped
        /// for each ".." anywhere in FilePath, and every other FilePath segment is then appended in
        /// order; template C:\T\sub\a.xls with ..\inc\b.xls gives C:\T\inc\b.xls.
        /// </summary>
        public static int GetFullPath(ref string FilePath)
        {
            Microsoft.VisualBasic.CompilerServices.ProjectData.ClearProjectError();

            int functionReturnValue;
            try
            {
                string strPath = FilePath;
                string tempPath = M_templatePath;
                // replace slash chars with backslash
                strPath = Strings.Replace(strPath, "/", @"\", 1, -1, CompareMethod.Binary);
                object arrPath = Strings.Split(strPath, @"\", -1, CompareMethod.Binary);
                tempPath = Strings.Replace(tempPath, "/", @"\", 1, -1, CompareMethod.Binary);
                string[] tempPathArr = Strings.Split(tempPath, @"\", -1, CompareMethod.Binary);
                // truncate last part
                tempPathArr = (string[])Utils.CopyArray(tempPathArr, new string[Information.UBound(tempPathArr, 1) - 1 + 1]);
                short iPath;
                {
                    // Each ".." removes one more trailing template segment; with more ".." than
                    // segments left, the new array length is negative, so the allocation throws
                    // and the catch returns the error code.
                    short loopTo = checked((short)Information.UBound((Array)arrPath, 1));
                    for (iPath = checked((short)Information.LBound((Array)arrPath, 1)); iPath <= loopTo; iPath = checked((short)(iPath + 1)))
                    {
                        // case of using ..\ move one folder back
                        if (Operators.ConditionalCompareObjectEqual(NewLateBinding.LateIndexGet(arrPath, new object[] { iPath }, null), "..", false))
                            tempPathArr = (string[])Utils.CopyArray(tempPathArr, new string[Information.UBound(tempPathArr, 1) - 1 + 1]);
                    } 
                }
                // removing damged piece of path
                strPath = Conversions.ToString(Strings.Join(tempPathArr, @"\"));
                short iPos;
                {
                    // Starting from the joined template folder, every segment other than ".." is
                    // appended after a backslash, keeping its original order.
                    short loopTo1 = checked((short)Information.UBound((Array)arrPath, 1));
                    for (iPos = checked((short)Information.LBound((Array)arrPath, 1)); iPos <= loopTo1; iPos = checked((short)(iPos + 1)))
                    {
                        // replacing damaged path with updated one
                        if (Operators.ConditionalCompareObjectNotEqual(NewLateBinding.LateIndexGet(arrPath, new object[] { iPos }, null), "..", false))
                            strPath = Conversions.ToString(Operators.ConcatenateObject(strPath + @"\", NewLateBinding.LateIndexGet(arrPath, new object[] { iPos }, null)));
                    } 
                }
                // FilePath is replaced only here, after both loops finish, so on failure the
                // caller's value stays as it was.
                FilePath = strPath;
                functionReturnValue = 0;
            }
            catch (Exception ex)
            {
                // Any exception, including the negative-length case above, yields
                // FAILED_BUILD_TEMPLATE_ERR_CODE; ClearProjectError then resets VB's Err state.
                Microsoft.VisualBasic.CompilerServices.ProjectData.SetProjectError(ex);
                functionReturnValue = FAILED_BUILD_TEMPLATE_ERR_CODE;
                Microsoft.VisualBasic.CompilerServices.ProjectData.ClearProjectError();
            }

            return functionReturnValue;
        }

        /// <summary>
        /// Returns the path of the program associated with sFileName, or "packager.exe" when the
        /// lookup fails. If the name is empty or Dir finds no such file, it shows an error box and
        /// returns an empty string; both tests always run because | does not short-circuit.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.NoOptimization)]
        public static string GetIconFileName(ref string sFileName)
        {
            // returns the name and path of the file that should be used for the embedded icon
            if (Operators.CompareString(FileSystem.Dir(sFileName, FileAttribute.Normal), "", false) == 0 | Operators.CompareString(sFileName, "", false) == 0)
            {
                Interaction.MsgBox("Embedded file not found!", MsgBoxStyle.Critical, null);
                return "";
            }
            short iRes;
            // Buffer of MAX_FILENAME_LEN spaces for FindExecutable to write its null-terminated
            // result into.
            string tempLateIcon = new string(' ', checked((short)MAX_FILENAME_LEN));
            string lpDirectory = null;
            iRes = checked((short)FindExecutable(ref sFileName, ref lpDirectory, ref tempLateIcon));
            // FindExecutable signals success with a value above 32; the result is cut at the first
            // null character, dropping the terminator and the unused buffer space.
            if (Operators.CompareString(Strings.Trim(Conversions.ToString(tempLateIcon)), "", false) != 0 & iRes > 32)
                return Conversions.ToString(Strings.Left(Conversions.ToString(tempLateIcon), checked(Strings.InStr(Conversions.ToString(tempLateIcon), "\0", CompareMethod.Binary) - 1)));
            return "packager.exe";
        }

        /// <summary>
        /// Empty input becomes "1", anything over 30 characters is cut to its first 30, then each
        /// of \ / ? : [ ] ' * | &gt; &lt; is replaced by an underscore, so "a/b:c?.xls" becomes
        /// "a_b_c_.xls". Truncation comes before replacement and each replacement is one character
        /// for one, so the result never exceeds 30 characters.
        /// </summary>
        public static string FormateFileName(ref string sFileName)
        {
            // formates embedded file name so it can be used as name for new temporary file

            var sRes = sFileName;
            // if new file then no path no name to Excel object yet 
            if (Operators.CompareString(sRes, "", false) == 0)
                sRes = "1";
            // the name is too long truncate it
            if (Strings.Len(sRes) > 30)
                sRes = Strings.Left(sFileName, 30);
            // replace invalid chars
            sRes = Strings.Replace(sRes, @"\", "_", 1, -1, CompareMethod.Binary);
            sRes = Strings.Replace(sRes, "/", "_", 1, -1, CompareMethod.Binary);
            sRes = Strings.Replace(sRes, "?", "_", 1, -1, CompareMethod.Binary);
            sRes = Strings.Replace(sRes, ":", "_", 1, -1, CompareMethod.Binary);
            sRes = Strings.Replace(sRes, "[", "_", 1, -1, CompareMethod.Binary);
            sRes = Strings.Replace(sRes, "]", "_", 1, -1, CompareMethod.Binary);
            sRes = Strings.Replace(sRes, "'", "_", 1, -1, CompareMethod.Binary);
            sRes = Strings.Replace(sRes, "*", "_", 1, -1, CompareMethod.Binary);
            sRes = Strings.Replace(sRes, "|", "_", 1, -1, CompareMethod.Binary);
            sRes = Strings.Replace(sRes, ">", "_", 1, -1, CompareMethod.Binary);
            sRes = Strings.Replace(sRes, "<", "_", 1, -1, CompareMethod.Binary);

            return sRes;
        }
    }
}
