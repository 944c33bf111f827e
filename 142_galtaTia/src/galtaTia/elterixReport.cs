/*
 * Builds an Excel report workbook from report XML and a template, using Aspose.Cells and an Excel
 * interface object that holds the workbook, its sheets, row styles and the row cursor. A static
 * entry point creates an instance, whose constructor sets up the XML document, the collections and
 * a progress form. GenerateReport then loads the XML, opens and prepares the templates, and for
 * each body nodeList section calls SetSection and then GenerateSection. GenerateSection loads
 * template parameters and styles and calls PrintDocument, which walks the node tree recursively
 * through PrintChildren, printing node rows, group headers and footers, subtotal rows, and finally
 * project total and VAT rows. Numeric codes from 1000 up travel back up this chain and
 * ShowReportError turns them into messages. After all sections, the sheets are ordered, print
 * settings are copied from the template, and the file is saved, then optionally protected,
 * converted to PDF or opened.
 */
using System;

using Microsoft.VisualBasic;
using Microsoft.VisualBasic.Compatibility;
using Microsoft.VisualBasic.CompilerServices;
using System.Runtime.InteropServices;
using System.ComponentModel;
using MSXML2;
using Aspose.Cells;

using Microsoft.VisualBasic.Compatibility.VB6;
using System.IO;
using System.Threading;
using System.Globalization;
using System.Diagnostics;
using ZenraFen;
using Interaction = Microsoft.VisualBasic.Interaction;

namespace galtaTia
{
    [ProgId("elterixReport_NET.elterixReport")]
    public partial class elterixReport
    {
        /// <summary>
        /// Win32 ShowWindow show-state values that can be passed as its nCmdShow argument.
        /// </summary>
        private const int SW_SHOWNORMAL = 1;
        private const int SW_SHOWMINIMIZED = 2;
        private const short SW_SHOWMAXIMIZED = 3;

        /// <summary>
        /// Name and value pair taken from one XML attribute; PrintHeaders and PrintChildren fill it
        /// and pass it to the Excel interface's header printers.
        /// </summary>
        public struct HeaderCell
        {
            public string Name;
            public string data;

        }

        /// <summary>
        /// One cell of a row handed to PrintDataRow. col is the target column, and data holds text,
        /// or formula text when IsFormula is set. IsFile with sFileName sends the text to an
        /// embedded file instead of the cell. IsLookup with LookupValues marks a list-constrained
        /// cell. MergedCells and Comment add layout and a cell note.
        /// </summary>
        public struct DataCell
        {
            public short col;
            public string data;
            public string Reference;
            public bool IsFormula;
            public bool IsReadOnly;
            public bool IsLookup;
            public string LookupValues;
            public bool IsFile;
            public string sFileName;
            public eFormatType dFormat;
            public int MergedCells;
            public string Comment;
        }

        /// <summary>
        /// Compared with totalLevel in PrintSubTotals to pick out the grouping level where quantity
        /// sums cover only the start row.
        /// </summary>
        private int NumOfGroups;

        /// <summary>
        /// Compared against the upper-cased outputFormat in GenerateReport to choose PDF conversion
        /// over opening the workbook.
        /// </summary>
        private const string FILE_FORMAT_PDF = "PDF"; 

        /// <summary>
        /// File-size threshold for OpenExcelFile: a smaller file opens directly, otherwise the user
        /// is asked first. The constructor sets it to 10, measured in whatever unit
        /// AsposeWrapper.GetFileSize reports.
        /// </summary>
        private int EXCEL_OUTPUT_REPORT_SIZE_LIMIT;

        /// <summary>
        /// Set to 6 in the constructor, the value Interaction.MsgBox returns when the user answers
        /// Yes.
        /// </summary>
        private int DIALOG_RESULT_YES;

        public enum eFormatType : int
        {
            Notdefind,
            Text,
            fGeneral,
            Number
        }





        private MSXML2.DOMDocument60 m_xmlDoc;
        /// <summary>
        /// Group definitions keyed by group name; GetGroup resolves a node's group attribute
        /// against these keys.
        /// </summary>
        private Collection m_ColGroups;
        /// <summary>
        /// Report column fields, read 1-based by position or by key. A field's position drives its
        /// column in PrintNode and the indexes returned by GetItemIndex.
        /// </summary>
        private Collection m_ColFields;
        /// <summary>
        /// Total column definitions, read 1-based as dynamic objects carrying SummingCol,
        /// HiddenCol, ProjetSumming, TotalVat and similar members; their count sizes the subtotal
        /// and project total rows.
        /// </summary>
        private Collection m_ColTotals;
        /// <summary>
        /// Set in PrintDocument to the Excel interface's column map, so catalog entries added while
        /// printing a discounts section stay visible to later report sections.
        /// </summary>
        private Collection m_colRef;
        /// <summary>
        /// Filled by UnifyTemplates with one entry per section type. Each entry supplies the
        /// section's sheet (SheetObject) and whether the sheet may stay when the section is empty
        /// (AllowEmpty).
        /// </summary>
        private Collection m_colSheets;
        /// <summary>
        /// Owns the workbook, the active and design sheets, row styles and the row cursor
        /// m_nextRowNum; nearly every printing step here is a call on it.
        /// </summary>
        private bomExcelInterface m_ExcelRep;

        /// <summary>
        /// Label printed in the project total row; GetTemplateStyles fills it, along with
        /// m_hasProjTotal.
        /// </summary>
        private string m_sLastTotalRange;
        private string m_sProjTotalTag;
        private string m_Currency;
        /// <summary>
        /// Currency text appended in brackets to total labels; the first currency header fills it
        /// while it is blank.
        /// </summary>
        private string m_TotalPostfix;
        /// <summary>
        /// Quoted field name that the 1014 message inserts; PrintHeaderFooter clears it on entry
        /// and sets it when a label cannot be placed.
        /// </summary>
        private string m_InjectField;
        private bool m_hasProjTotal;
        private bool m_HasDiscountEditor;
        /// <summary>
        /// PrintChildren prints node rows only while both m_PrintTable and m_HasTableDesign are
        /// true. GenerateReport sets both after each section, and GetTemplateStyles refreshes
        /// m_HasTableDesign for each section.
        /// </summary>
        private bool m_PrintTable;
        private bool m_HasTableDesign;
        /// <summary>
        /// Set by HasEditor when any nodeList carries a hasNonOrderable attribute; GenerateSection
        /// then passes it on to the Excel interface.
        /// </summary>
        private bool m_bNonOrderable;
        /// <summary>
        /// Next number for AUTOINCRLINEITEM fields. It starts at 1 and keeps growing across all
        /// sections of one report.
        /// </summary>
        private int m_Count;

        private int m_Section;

        /// <summary>
        /// Chosen by SetSection for each nodeList; it drives read-only, lookup and discount
        /// handling in PrintNode and its helpers.
        /// </summary>
        private mdlConstants.SectionType m_SectionType;

        /// <summary>
        /// When 1, GenerateReport rotates the tabs so the last sheet becomes the first.
        /// </summary>
        private int moveTabToStart;

        /// <summary>
        /// Progress bar position. It grows by one per section and by one per printed node, and
        /// GenerateReport tops it up to the bar's maximum at the end.
        /// </summary>
        public int m_GlobalNodeCounter;

        /// <summary>
        /// Deepest subtotal nesting level reached while walking the tree; PrintChildren only raises
        /// it.
        /// </summary>
        public short m_TopLevelTotal;

        /// <summary>
        /// Created in the initializer and shared with m_ExcelRep. GenerateReport places it next to
        /// the caller's window and shows it unless the run is silent.
        /// </summary>
        public frmProgress frmProgress = null;

        /// <summary>
        /// Win32 ShowWindow import, taking the window handle as an int.
        /// </summary>
        [DllImport("user32", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
        private static extern int ShowWindow(int hwnd, int nCmdShow);


        /// <summary>
        /// Scans every body nodeList and returns true if any of them has type discounts. Each
        /// nodeList that has a type also sets EditMode, MapperPath and InputXML on the Excel
        /// interface, so EditMode ends up reflecting the last typed nodeList: types edit then bom
        /// leave it false. Because it is called again later (IsSetDiscReport, SetEditorProperties
        /// and before closing the progress form), these settings are reapplied each time.
        /// </summary>
        private bool HasEditor()
        {
            bool functionReturnValue = default(bool);
            MSXML2.IXMLDOMNodeList NodeList = null;
            MSXML2.IXMLDOMAttribute attribute = null;
            MSXML2.IXMLDOMNode tempNode = null;
            short i = 0;

            NodeList = m_xmlDoc.selectNodes("*/body/nodeList");
            functionReturnValue = false;

            for (i = 0; i <= NodeList.length - 1; i++)
            {
                attribute = (MSXML2.IXMLDOMAttribute)NodeList[i].attributes.getNamedItem("type");
                if (attribute != null)
                {
                    if (Conversions.ToString(attribute.nodeValue) == "discounts")
                        functionReturnValue = true;

                    m_ExcelRep.EditMode = Conversions.ToString(attribute.nodeValue) == "edit";
                    tempNode = NodeList[i];
                    m_ExcelRep.MapperPath = GetNodeAttr(ref tempNode, "mapperPath");
                    m_ExcelRep.InputXML = m_xmlDoc;
                }
                // Only the presence of hasNonOrderable is checked; hasNonOrderable="false" still
                // turns the flag on.
                attribute = (MSXML2.IXMLDOMAttribute)NodeList[i].attributes.getNamedItem("hasNonOrderable");

                if (attribute != null)
                    m_bNonOrderable = true;
            }

            attribute = null;
            NodeList = null;
            return functionReturnValue;
        }

        /// <summary>
        /// Maps the nodeList type onto m_SectionType and names the target sheet. For discounts and
        /// bom, the node's name attribute becomes the default sheet name, falling back to Discounts
        /// or Report; the current sheet name comes from the active sheet for discounts and from the
        /// first workbook sheet for bom. Any other type is General: both names become the first
        /// sheet's name, or an empty string when the workbook has no sheets, and SheetType keeps
        /// the raw type. A nodeList without a type attribute throws on the first line.
        /// </summary>
        private void SetSection(ref MSXML2.IXMLDOMNode NodeList)
        {
            object attr = NodeList.attributes.getNamedItem("type").nodeValue;

            if (Conversions.ToString(attr) == "discounts")
            {
                m_SectionType = mdlConstants.SectionType.Discount;

                if (NodeList.attributes.getNamedItem("name") != null)
                    m_ExcelRep.DefaultSheetName = Conversions.ToString(NodeList.attributes.getNamedItem("name").nodeValue);
                else
                {
                    m_ExcelRep.DefaultSheetName = "Discounts";
                }

                m_ExcelRep.SheetName = m_ExcelRep.m_ActiveSheet.Name;

                m_ExcelRep.SheetType = "discounts";
            }
            else if (Conversions.ToString(attr) == "bom")
            {
                m_SectionType = mdlConstants.SectionType.report;

                if (NodeList.attributes.getNamedItem("name") != null)
                    m_ExcelRep.DefaultSheetName = Conversions.ToString(NodeList.attributes.getNamedItem("name").nodeValue);
                else
                {
                    m_ExcelRep.DefaultSheetName = "Report";
                }

                m_ExcelRep.SheetName = m_ExcelRep.m_ActiveWorkbook.Worksheets[0].Name;

                m_ExcelRep.SheetType = "bom";
            }
            else
            {
                m_SectionType = mdlConstants.SectionType.General;

                if (m_ExcelRep.m_ActiveWorkbook.Worksheets.Count > 0)
                    m_ExcelRep.DefaultSheetName = m_ExcelRep.m_ActiveWorkbook.Worksheets[0].Name;
                else
                {
                    m_ExcelRep.DefaultSheetName = "";
                }

                m_ExcelRep.SheetName = m_ExcelRep.DefaultSheetName;

                m_ExcelRep.SheetType = Conversions.ToString(NodeList.attributes.getNamedItem("type").nodeValue);
            }
        }
        
        /// <summary>
        /// Runs one section's pipeline on the active workbook and returns 0, or an error code: 1001
        /// when template parameters fail to load, 1002 when styles fail, 1008 when preparation
        /// fails, or PrintDocument's code. The steps run in a fixed order: parameters, first table
        /// row and price settings, styles, header and footer styles bound to groups, preparation,
        /// printing, then deleting design sheets. Only after printing succeeds does a discounts
        /// section get editor properties, and with table info support the SetTableRange text is
        /// written into cell A1.
        /// </summary>
        private short GenerateSection(ref MSXML2.IXMLDOMNode NodeList, ref string templatePath,
                ref bool bSilent, ref string path,short sheetIndex=0)
        {
            short functionReturnValue = default(short);
            string errMsg = null;
            int err = 0;

            if (m_bNonOrderable)
            {
                bool nonOrderable = true;
                m_ExcelRep.SetNonOrderable(ref nonOrderable);
            }

            if (LoadBomParams() == false)
            {
                errMsg = "An error occurred while loading the selected template parameters.";
                err = 1001;
            }

            else
            {
                // Switches the thread culture to en-US for the rest of the run; GenerateReport
                // saved the earlier culture in cultUp and restores it on its normal opening path.
                if (m_ExcelRep.m_CultureSupport)
                    Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("en-US");

                string designSheet = ".DesignSheet";
                m_ExcelRep.GetFirstTableRow(m_ExcelRep.m_ActiveWorkbook, ref designSheet);

                m_ExcelRep.SetFreezePrices(ref m_xmlDoc);
                m_ExcelRep.SetPriceLists(ref m_xmlDoc);

                designSheet = ".DesignSheet";
                // The first table row is read again after SetFreezePrices and SetPriceLists have
                // applied the price settings from the XML.
                m_ExcelRep.GetFirstTableRow(m_ExcelRep.m_ActiveWorkbook, ref designSheet);

                if (m_ExcelRep.GetTemplateStyles(ref m_hasProjTotal, ref m_sProjTotalTag, ref m_HasTableDesign) == false)
                {
                    errMsg = "";
                    err = 1002;
                }
                else
                {
                    m_ExcelRep.GetHeaderFooterDefinedStyles(ref m_ColGroups);

                    m_ExcelRep.ConnectHeaderFooterToFields(ref m_ColGroups);

                    if (m_ExcelRep.PrepDocBeforeDataInsertion(ref m_xmlDoc) == false)
                    {
                        errMsg = "";
                        err = 1008;
                    }

                    else
                    {
                        // Discounts sections print as an editor; every other section type does
                        // not.
                        if (m_SectionType == mdlConstants.SectionType.Discount)
                            m_ExcelRep.IsEditor = true;
                        else
                        {
                            m_ExcelRep.IsEditor = false;
                        }

                        err = PrintDocument(ref NodeList);

                        if (err != 0)
                            errMsg = "An error occurred while generating the report data.";

                        else
                        {
                            m_ExcelRep.DeleteDesignSheets();

                            if (m_SectionType == mdlConstants.SectionType.Discount)
                                SetEditorProperties();

                            // Set active cell table range
                            if (m_ExcelRep.m_TableInfoSuppot)
                            {
                                string tableRange;

                                tableRange = SetTableRange(sheetIndex);

                                m_ExcelRep.m_ActiveSheet.Cells[0, 0].Value = tableRange;
                            }

                            functionReturnValue = 0;
                            return functionReturnValue;
                        }
                    }
                }
            }

            functionReturnValue = (short)err;
            return functionReturnValue;
        }

        /// <summary>
        /// Builds the table range text stored in A1, in the form B-first:end-last. The end column
        /// letter is 'B' (66) plus LastTotalCol, so LastTotalCol 3 gives 'E'. With FirstTableRow
        /// 50, LastTableRow 80 and two total styles: includeTotalRow gives B-50:E-78,
        /// includeTotalRowWithDesignSheetRow gives B-17:E-80, and any other setting gives
        /// B-50:E-80. An index past the end of the map returns an empty string when the map is
        /// empty, and null otherwise.
        /// </summary>
        private string SetTableRange(short sheetIndex = 0)
        {
            string activeCellRange = null;
            if (m_ExcelRep.m_sheetIndexTableInfoMap.Count == 0)
                activeCellRange = "";

            char endColumn = Strings.Chr(66 + m_ExcelRep.LastTotalCol);
            if (sheetIndex < m_ExcelRep.m_sheetIndexTableInfoMap.Count)
            {
                int endRow = m_ExcelRep.LastTableRow;
                if (m_ExcelRep.m_sheetIndexTableInfoMap[sheetIndex].Equals(ZenraFen.TableInfoRange.includeTotalRow))
                    endRow = m_ExcelRep.LastTableRow - m_ExcelRep.m_colTotalDefinedStyles.Count;
                string cellRange = "B" + "-" + m_ExcelRep.FirstTableRow + ":" + endColumn + "-" + endRow;
                if (m_ExcelRep.m_sheetIndexTableInfoMap[sheetIndex].Equals(ZenraFen.TableInfoRange.includeTotalRowWithDesignSheetRow))
                    cellRange = "B" + "-" + (m_ExcelRep.FirstTableRow-33) + ":" + endColumn + "-" + endRow;
                activeCellRange = cellRange;
            }
            return activeCellRange;
        }
        /// <summary>
        /// Reads ReturnDiscountsXML from the Excel interface. A value of "?" returns false with an
        /// empty string; anything else returns true with the text, so an empty result still counts
        /// as success.
        /// </summary>
        public bool GetDiscounts(ref string Discounts)
        {
            string strTmp = m_ExcelRep.ReturnDiscountsXML;

            if (strTmp == "?")
            {
                Discounts = "";
                return false;
            }

            if (strTmp == "")
            {
                Discounts = "";
                return true;
            }

            Discounts = strTmp;
            return true;
        }

        /// <summary>
        /// Picks the output folder: the custom folder when bCustomizeReport is nonzero, otherwise
        /// the default folder. If the chosen folder is null or empty, outputPath is kept. For
        /// example, bCustomizeReport 1 with an empty custom folder returns outputPath even when a
        /// default folder is set.
        /// </summary>
        private string GetRoamingOutputPath(string outputPath, int bCustomizeReport, string defaultReportFolderPath, string customReportFolderPath)
        {
            string reportOutPath;
            string tempdefaultReportFolderPath;

            try
            {
                tempdefaultReportFolderPath = defaultReportFolderPath;
                if (bCustomizeReport != 0)
                    tempdefaultReportFolderPath = customReportFolderPath;

                if ((!string.IsNullOrEmpty(tempdefaultReportFolderPath)))
                    reportOutPath = tempdefaultReportFolderPath;
                else
                    reportOutPath = outputPath;
            }
            catch
            {
                reportOutPath = outputPath;
            }

            return reportOutPath;
        }

        /// <summary>
        /// Static entry point with a fixed subset of options. Any pGuiMode other than 1 becomes 0,
        /// and an empty format becomes EXCEL. It passes no file path, window position, optional
        /// template list, pivot or customization. The resulting code is returned and also copied
        /// into retVal.
        /// </summary>
        public static short GenerateReportByTemplate(string XML, string templatePath, short pGuiMode, string tempDirPath, string outputFormat, int bOpenIt, string defaultReportFolderPath, string customReportFolderPath, ref short retVal)
        {
            short functionReturnValue = default(short);
            var Obj = new elterixReport();

            short guiMode = 0;

            string path = "";
            int x = 0;
            int y = 0;
            if (pGuiMode == 1)
                guiMode = 1;

            if (String.IsNullOrEmpty(outputFormat))
                outputFormat = "EXCEL";

            functionReturnValue = Obj.GenerateReport(ref XML, ref templatePath, ref guiMode, ref path, ref x, ref y, tempDirPath, outputFormat, "", 0, bOpenIt,0, defaultReportFolderPath, customReportFolderPath);

            retVal = functionReturnValue;
            return functionReturnValue;
        }

        /// <summary>
        /// Static entry point that sets the Aspose.Cells license and then passes every option
        /// through to GenerateReport; the result is returned and also copied into retVal.
        /// </summary>
        public static short GenerateReportDotNet(string XML, string templatePath, short guiMode, string path, int parentLeft, int parentTop, string tempDirPath, string outputFormat, string optionalTempaltesList, int bIncludePivot, int bOpenIt, int bCustomizeReport, string defaultReportFolderPath, string customReportFolderPath, ref short retVal)
        {
            short functionReturnValue = default(short);

            var Obj = new elterixReport();

            //REM: Set Aspose.Cells License at first time.
            AsposeWrapper.SetLicense();

            //REM: Start reporting generation Main flow
            functionReturnValue = Obj.GenerateReport(ref XML, ref templatePath, ref guiMode, ref path, ref parentLeft, ref parentTop, tempDirPath, outputFormat, optionalTempaltesList, bIncludePivot, bOpenIt, bCustomizeReport, defaultReportFolderPath, customReportFolderPath);

            retVal = functionReturnValue;
            return functionReturnValue;
        }

        /// <summary>
        /// Main flow for one report. It returns 0, or the error code also shown through
        /// ShowReportError: 1006 for XML load, 1005 for template open, 1010 for a protected
        /// template, or codes from UnifyTemplates and GenerateSection. Sections are processed in
        /// document order against the prepared template sheets; then come sheet order, print
        /// settings and saving. A fixed file path or a hidden report ends the method right after
        /// saving. Only the visible path without a fixed file path protects the file, restores the
        /// culture and converts or opens the output.
        /// </summary>
        public short GenerateReport(ref string XML, ref string templatePath,ref short guiMode, ref string path, ref int parentLeft,ref int parentTop, string tempDirPath, string outputFormat, string optionalTempaltesList,int bIncludePivot, int bOpenIt,int bCustomizeReport, string defaultReportFolderPath, string customReportFolderPath)
        {
            short functionReturnValue = default(short);
            string projectXMLPath;
            int i;
            MSXML2.IXMLDOMNodeList NodeList;
            var TempCollection = new System.Collections.ArrayList();
            var cultUp = Thread.CurrentThread.CurrentCulture;
            try
            {
                // Replaces the temp folder with the default or custom report folder when one is
                // configured.
                tempDirPath = GetRoamingOutputPath(tempDirPath, bCustomizeReport, defaultReportFolderPath, customReportFolderPath);

                // Sorting line items based on attributes
                ZenraFen.XmlFilterManager.SortXmlLineItemsBasedAttribute(ref XML);

                var tempDir = new DirectoryInfo(tempDirPath);
                if (!tempDir.Exists)
                    Directory.CreateDirectory(tempDirPath);

                // Stored globally; ProtectExcelFile reads it again near the end.
                mdlConstants.M_templatePath = templatePath;

                // A report that is not to be opened runs hidden: guiMode 1 later makes the method
                // return right after saving.
                if (bOpenIt == 0)
                    guiMode = 1; 

                bool hideReport = false;
                bool HideGUI = false;
                // guiMode 0 shows both report and GUI, 1 hides both, and any other value hides
                // only the GUI.
                if (guiMode == 1)
                    hideReport = true;

                if (guiMode == 0)
                    HideGUI = false;
                else
                {
                    HideGUI = true;
                }
                this.frmProgress.m_ParentLeft = parentLeft;
                this.frmProgress.m_ParentTop = parentTop;

                m_ExcelRep.Init(ref hideReport, ref HideGUI, ref templatePath, ref path, tempDirPath);

                // The progress form appears only when the Excel interface is not silent.
                if (m_ExcelRep.IsSilent() == false)
                    frmProgress.Show();

                if (loadXML(ref m_xmlDoc, ref XML) == false)
                {
                    functionReturnValue = 1006;
                }
                else
                {
                    m_HasDiscountEditor = HasEditor();

                    if (m_ExcelRep.OpenTemplate() == false)
                    {
                        functionReturnValue = 1005;
                    }
                    else
                    {
                        if (m_ExcelRep.IsProtected())
                        {
                            functionReturnValue = 1010;
                        }
                        else
                        {
                            // Without a discounts nodeList and outside edit mode, the template's
                            // Discounts sheet is removed; otherwise it becomes the active
                            // workgroup.
                            if (m_HasDiscountEditor == false & m_ExcelRep.EditMode == false)
                            {
                                string discountsSheet = "Discounts";
                                m_ExcelRep.DeleteWorksheet(ref discountsSheet);
                            }
                            else
                            {
                                m_ExcelRep.SetDiscountActiveWorkgroup();
                            }

                            int nodeCounter;
                            // The node count over all depths under body sets the progress range;
                            // each section and each printed node then advances the bar by one.
                            nodeCounter = CountNodes();

                            int progressMin = 0;
                            frmProgress.InitProgressBar(ref progressMin, ref nodeCounter);

                            NodeList = m_xmlDoc.selectNodes("*/body/nodeList");
                            // UnifyTemplates prepares the template sheets, including those in
                            // optionalTempaltesList, and fills m_colSheets by section type; a
                            // nonzero result aborts with its message.
                            functionReturnValue = (short)m_ExcelRep.UnifyTemplates(ref templatePath, ref m_colSheets, optionalTempaltesList);

                            if (functionReturnValue != 0)
                                return ShowReportError(functionReturnValue, guiMode);

                            for (short j = 0; j < NodeList.length; j++)
                            {
                                // Defaults to true, so an empty section is only dropped in unified
                                // mode, where the sheet entry's AllowEmpty decides.
                                bool bAllowEmpty = true;

                                m_GlobalNodeCounter = m_GlobalNodeCounter + 1;

                                frmProgress.SetProgressBar(ref m_GlobalNodeCounter);

                                MSXML2.IXMLDOMNode sectionNode = NodeList[j];
                                SetSection(ref sectionNode);

                                // In unified mode the sheet comes from m_colSheets under the
                                // nodeList's type; otherwise it is the sheet SetSection chose.
                                if (m_ExcelRep.Unified)
                                {
                                    projectXMLPath = Conversions.ToString(((dynamic)m_colSheets[NodeList[j].attributes.getNamedItem("type").nodeValue]).SheetObject.Name);
                                    bAllowEmpty = Conversions.ToBoolean(((dynamic)m_colSheets[NodeList[j].attributes.getNamedItem("type").nodeValue]).AllowEmpty);
                                }
                                else
                                {
                                    projectXMLPath = m_ExcelRep.SheetName;
                                }

                                // An empty section whose sheet does not allow emptiness loses its
                                // sheet. Its index j is recorded so the matching table info entry
                                // can be removed after the loop.
                                if (bAllowEmpty == false & NodeList[j].childNodes.length == 0)
                                {
                                    string sheetToDeleteName = Conversions.ToString(((dynamic)m_colSheets[NodeList[j].attributes.getNamedItem("type").nodeValue]).SheetObject.Name);
                                    Worksheet sheetToDelete = m_ExcelRep.m_ActiveWorkbook.Worksheets[sheetToDeleteName];
                                    bomExcelInterface.DeleteSheet(ref sheetToDelete);

                                    TempCollection.Add(j);
                                }

                                else if (Operators.ConditionalCompareObjectNotEqual(m_ExcelRep.m_ActiveWorkbook.Worksheets[projectXMLPath].Cells[0, 1].Value, "", false))
                                {
                                    // Reached when cell B1 of the section's sheet is not empty.
                                    // That sheet becomes the design sheet, and the section is
                                    // generated with j as its table info index.
                                    m_ExcelRep.SetDesignSheet(ref projectXMLPath);

                                    m_ExcelRep.ReportPages = 1;

                                    sectionNode = NodeList[j];
                                    functionReturnValue = (short)GenerateSection(ref sectionNode, ref templatePath, ref hideReport, ref path, j);
                                    if (functionReturnValue != 0)
                                        return ShowReportError(functionReturnValue, guiMode);
                                }
                                else
                                {
                                    // A sheet whose B1 is empty is not generated and is moved to
                                    // the last position.
                                    m_ExcelRep.m_ActiveWorkbook.Worksheets[projectXMLPath].MoveTo(m_ExcelRep.m_ActiveWorkbook.Worksheets.Count - 1);
                                }


                                // Turned on after every section so that node rows print in the
                                // sections that follow.
                                m_PrintTable = true;
                                m_HasTableDesign = true;
                            }
                            // Removal runs from the last recorded index down, so earlier removals
                            // do not shift later ones: recorded 1 and 3 remove 3 first, then 1.
                            // Indexes beyond the map's size are skipped.
                            for (var k = (short)(TempCollection.Count - 1); k >= 0; k--)
                                if (Conversions.ToInteger(TempCollection[k]) < m_ExcelRep.m_sheetIndexTableInfoMap.Count)
                                    m_ExcelRep.m_sheetIndexTableInfoMap.RemoveAt(Conversions.ToInteger(TempCollection[k]));

                            m_ExcelRep.ProtectWorkbook();

                            // Fills the bar when fewer steps were counted than the maximum.
                            if (m_GlobalNodeCounter < frmProgress.ProgressBar1.Maximum)
                            {
                                m_GlobalNodeCounter = frmProgress.ProgressBar1.Maximum;
                                frmProgress.SetProgressBar(ref m_GlobalNodeCounter);
                            }

                            functionReturnValue = 0;
                            // From here on, projectXMLPath holds the workbook's file name, the
                            // default save path.
                            projectXMLPath = m_ExcelRep.m_ActiveWorkbook.FileName;

                            bool bCreateNewReport = false;

                            // Sorting worksheets by name
                            try
                            {
                                // Sorting failures are ignored and the current sheet order is
                                // kept.
                                m_ExcelRep.m_ActiveWorkbook.Worksheets.SortNames();
                            }
                            catch(Exception ex) {
                            }


                            // Each pass copies the first sheet to the end, removes the original
                            // and gives the copy the original name. With sheets A, B, C, two
                            // passes give B, C, A and then C, A, B, so the last tab ends up first.
                            if (moveTabToStart == 1)
                            {
                                int sheetCount = m_ExcelRep.m_ActiveWorkbook.Worksheets.Count;
                                for (i = 0; i <= sheetCount - 2; i++)
                                {
                                    string sheetNameToCopy = m_ExcelRep.m_ActiveWorkbook.Worksheets[0].Name;

                                    m_ExcelRep.m_ActiveWorkbook.Worksheets.AddCopy(0);
                                    m_ExcelRep.m_ActiveWorkbook.Worksheets.RemoveAt(0);
                                    m_ExcelRep.m_ActiveWorkbook.Worksheets[sheetCount - 1].Name = sheetNameToCopy;
                                }
                            }

                            // Opens the workbook on the first sheet at A1, with the first tab,
                            // column and row scrolled into view; the column and row resets require
                            // the sheet to have cells.
                            if (m_ExcelRep.m_ActiveWorkbook.Worksheets.Count > 0)
                            {
                                m_ExcelRep.m_ActiveWorkbook.Worksheets.ActiveSheetIndex = 0;
                                m_ExcelRep.m_ActiveWorkbook.Worksheets[0].ActiveCell = "A1";
                                m_ExcelRep.m_ActiveWorkbook.Settings.FirstVisibleTab = 0;

                                if (m_ExcelRep.m_ActiveWorkbook.Worksheets[0].Cells.Columns.Count > 0)
                                    m_ExcelRep.m_ActiveWorkbook.Worksheets[0].FirstVisibleColumn = 0;

                                if (m_ExcelRep.m_ActiveWorkbook.Worksheets[0].Cells.Rows.Count > 0)
                                    m_ExcelRep.m_ActiveWorkbook.Worksheets[0].FirstVisibleRow = 0;

                            }
                            if (m_ExcelRep.m_ActiveWorkbook.Worksheets.Count > 0)
                            {
                                m_ExcelRep.m_ActiveWorkbook.Worksheets.ActiveSheetIndex = 0;
                                m_ExcelRep.m_ActiveWorkbook.Worksheets[0].ActiveCell = "A1";
                                m_ExcelRep.m_ActiveWorkbook.Settings.FirstVisibleTab = 0;

                                if (m_ExcelRep.m_ActiveWorkbook.Worksheets[0].Cells.Columns.Count > 0)
                                    m_ExcelRep.m_ActiveWorkbook.Worksheets[0].FirstVisibleColumn = 0;

                                if (m_ExcelRep.m_ActiveWorkbook.Worksheets[0].Cells.Rows.Count > 0)
                                    m_ExcelRep.m_ActiveWorkbook.Worksheets[0].FirstVisibleRow = 0;

                            }
                            // Set print area as advance template support with pageSetup
                            SetPrintArea(templatePath, m_ExcelRep.m_ActiveWorkbook);

                            // A set m_FilePath fixes the output file. The workbook is saved there
                            // and bCreateNewReport is set, which skips protection and opening
                            // below.
                            if (m_ExcelRep.m_FilePath != "")
                            {
                                // An empty workbook gets one worksheet before saving, so the saved
                                // file always contains a sheet.
                                if (m_ExcelRep.m_ActiveWorkbook.Worksheets.Count == 0)
                                    m_ExcelRep.m_ActiveWorkbook.Worksheets.Add(SheetType.Worksheet);

                                m_ExcelRep.m_ActiveWorkbook.Save(m_ExcelRep.m_FilePath);

                                bCreateNewReport = true;
                            }
                            else
                            {
                                if (m_ExcelRep.m_ActiveWorkbook.Worksheets.Count == 0)
                                    m_ExcelRep.m_ActiveWorkbook.Worksheets.Add(SheetType.Worksheet);

                                // Puts the text after the last ^ of the template list in place of
                                // the text after the last - of the file path, and then re-appends
                                // the extension. For example, Rep-old.xlsx with list a^B1 becomes
                                // Rep-B1.xlsx.
                                if (!String.IsNullOrEmpty(optionalTempaltesList))
                                {
                                    // Update Output file name  - include BOM names
                                    int tmpBomNameIndexStart = optionalTempaltesList.LastIndexOf("^");
                                    int tmpFinalFilePathIndexStart = projectXMLPath.LastIndexOf("-");

                                    if (!(tmpBomNameIndexStart == -1) & !(tmpFinalFilePathIndexStart == -1))
                                    {
                                        string tmpExtName = System.IO.Path.GetExtension(projectXMLPath);
                                        projectXMLPath = projectXMLPath.Replace(projectXMLPath.Substring(tmpFinalFilePathIndexStart + 1), optionalTempaltesList.Substring(tmpBomNameIndexStart + 1)) + tmpExtName;
                                    }
                                }

                                // To save in macro-enabled format.
                                if (AsposeWrapper.IsTemplateSupportExcelMacros(templatePath))
                                {
                                    // Templates that support macros are saved in the Xltm format
                                    // and then post-processed by SaveTemplateEnabledMacro.
                                    m_ExcelRep.m_ActiveWorkbook.Save(projectXMLPath, SaveFormat.Xltm);
                                    AsposeWrapper.SaveTemplateEnabledMacro(projectXMLPath);
                                }
                                else
                                {
                                    m_ExcelRep.m_ActiveWorkbook.Save(projectXMLPath);
                                }
                            }

                            // Create pivot sheet
                            if (bIncludePivot != 0)
                                AsposeWrapper.CreatePivotSheet(m_ExcelRep.m_ActiveWorkbook, projectXMLPath, m_ExcelRep.FirstTableRow, m_ExcelRep.LastTableRow, m_ColFields.Count);

                            // Update worksheet names after generating the report
                            if (m_ExcelRep.m_ShowOnlyDrawingNameForSheet)
                                AsposeWrapper.UpdateExcelSheetNames(projectXMLPath);

                            // Close Process Dialog box
                            if (!(HasEditor() | m_ExcelRep.EditMode))
                                frmProgress.Close();

                            // Reports that are hidden or that have a fixed path stop here, after
                            // saving, pivot creation and sheet renaming. They skip protection, the
                            // service copy, the table union, culture restore and opening.
                            if (bCreateNewReport == true || hideReport == true)
                                return functionReturnValue;

                            // Applies the protection settings from the template to the saved file.
                            AsposeWrapper.ProtectExcelFile(m_ExcelRep.m_ActiveWorkbook, mdlConstants.M_templatePath, projectXMLPath);

                            if (m_ExcelRep.m_ShowOnlyDrawingNameForSheet)
                                AsposeWrapper.UpdateExcelSheetNames(projectXMLPath);

                            // In service mode the workbook is also saved under the app stream
                            // folder with the same file name, and the user is told where it is.
                            // Opening is then turned off, but PDF conversion still uses the new
                            // path.
                            if (ZenraFen.DXUtils.IsDxServiceMode)
                            {
                                string appStreamPath = ZenraFen.DXUtils.AppStreamReportPath;
                                if (!Directory.Exists(appStreamPath))
                                    ZenraFen.DXUtils.CreateTempDirectory(appStreamPath);

                                projectXMLPath = System.IO.Path.Combine(appStreamPath, System.IO.Path.GetFileName(projectXMLPath));
                                m_ExcelRep.m_ActiveWorkbook.Save(projectXMLPath);
                                bOpenIt = 0;
                                Interaction.MsgBox("Report" + Environment.NewLine + projectXMLPath + " had been created successfully", MsgBoxStyle.OkOnly, string.Empty);
                            }

                            if (m_ExcelRep.m_TableInfoSuppot)
                            {
                                // With table info support, the tables recorded per sheet index are
                                // combined onto one sheet of the saved file.
                                AsposeWrapper.UnionExcelTablesToOneSheet(projectXMLPath, m_ExcelRep.m_sheetIndexTableInfoMap, true);
                            }

                            if (m_ExcelRep.m_CultureSupport)
                                Thread.CurrentThread.CurrentCulture = cultUp;

                            // PDF output converts the saved workbook and opens it only when
                            // bOpenIt is set; otherwise the workbook itself is opened when bOpenIt
                            // is nonzero.
                            if (outputFormat.ToUpper() == FILE_FORMAT_PDF)
                                AcrobatWrapper.createInstance().ConvertExcelToPDF(projectXMLPath, Convert.ToBoolean(bOpenIt));
                            else if (bOpenIt != 0)
                                OpenExcelFile(projectXMLPath);

                            return functionReturnValue;
                        }
                    }
                }

                functionReturnValue = ShowReportError(functionReturnValue, guiMode);
            }
            catch (Exception ex)
            {
                // A code already set is kept; a failure after none was set is not reported as success.
                if (functionReturnValue == 0)
                    functionReturnValue = 1004;
            }

            return functionReturnValue;
        }

        /// <summary>
        /// Turns an error code into user feedback and shuts the Excel interface down. Codes with an
        /// empty message, such as 1005 or any unlisted code, show nothing. 1000, 1010 and 1014 show
        /// an information box; all others show a critical box with a support line. When a message
        /// was shown, alerts are turned off, and guiMode 0 also sets the quit flag. ReleaseApp runs
        /// in every case, and the code comes back unchanged so callers can return it directly.
        /// </summary>
        private short ShowReportError(short errCode, short guiMode)
        {
            int code = errCode;
            string errMsg = GetErrorMsgFromCode(ref code);
            if (Strings.Trim(errMsg) != "")
            {
                if (frmProgress.Visible) frmProgress.Close();

                if (code == 1000 | code == 1010 | code == 1014)
                    Interaction.MsgBox(errMsg, MsgBoxStyle.Information | MsgBoxStyle.SystemModal, "Reports");
                else
                {
                    Interaction.MsgBox(errMsg + "\r\n" + "Please contact Solbetia® tech support.", MsgBoxStyle.Critical | MsgBoxStyle.SystemModal, "Error");

                }
                m_ExcelRep.m_DisplayAlerts = false;
                if (guiMode == 0)
                    m_ExcelRep.m_bQuit = true;
            }

            m_ExcelRep.ReleaseApp();

            return errCode;
        }

        /// <summary>
        /// Copies the page setup of the template file's first sheet onto every output sheet: print
        /// area, title rows and columns, and fit-to-pages-wide. Orientation changes only when the
        /// template reports landscape support (giving Landscape) or portrait support (giving
        /// Portrait); otherwise each sheet keeps its own. A null path returns at once, and any load
        /// or copy failure is swallowed, leaving the sheets already updated as they are.
        /// </summary>
        public void SetPrintArea(string templatePath, Aspose.Cells.Workbook workbookOutput)
        {
            bool isLandScape = false;
            if (templatePath is null) return;

            try
            {
                Aspose.Cells.Workbook workbook = new Workbook(templatePath);
                if (workbook != null)
                {
                    string printArea = workbook.Worksheets[0].PageSetup.PrintArea;
                    PageOrientationType pageOrientationType = PageOrientationType.Landscape;
                    if (AsposeWrapper.IsTemplateSupportLandscapeOrientation(templatePath))
                    {
                        isLandScape = true;
                        pageOrientationType = PageOrientationType.Landscape;
                    }
                    else if (AsposeWrapper.IsTemplateSupportPortraitOrientation(templatePath))
                    {
                        isLandScape = true;
                        pageOrientationType = PageOrientationType.Portrait;
                    }

                    string titleRows = workbook.Worksheets[0].PageSetup.PrintTitleRows;
                    string titleColumns = workbook.Worksheets[0].PageSetup.PrintTitleColumns;
                    int fitWide = workbook.Worksheets[0].PageSetup.FitToPagesWide;
                    foreach (Worksheet worksheet in workbookOutput.Worksheets)
                    {
                        worksheet.PageSetup.PrintArea = printArea;
                        worksheet.PageSetup.PrintTitleRows = titleRows;
                        worksheet.PageSetup.PrintTitleColumns = titleColumns;
                        worksheet.PageSetup.FitToPagesWide = fitWide;
                        if (isLandScape) worksheet.PageSetup.Orientation = pageOrientationType;
                    }
                }
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Opens the output directly when its size, as reported by AsposeWrapper.GetFileSize, is
        /// under EXCEL_OUTPUT_REPORT_SIZE_LIMIT. At or above the limit, the 1016 message asks Yes
        /// or No, and only Yes opens the file.
        /// </summary>
        public void OpenExcelFile(string filePath)
        {
            string filePathTmp = filePath;
            double length = 0;
            int msgBoxResult;
            string query;
            float tempLength = (float)length;

            // Check excel size
            AsposeWrapper.GetFileSize(filePathTmp, ref tempLength);
            length = tempLength;

            if (length < EXCEL_OUTPUT_REPORT_SIZE_LIMIT)
                OpenWorkbookWithExcel(filePath);
            else
            {
                int errCode = 1016;
                query = GetErrorMsgFromCode(ref errCode);
                msgBoxResult = (int)Interaction.MsgBox(query, (MsgBoxStyle)((int)MsgBoxStyle.YesNo + (int)MsgBoxStyle.Question + (int)MsgBoxStyle.SystemModal), "Reports");
                if (msgBoxResult == DIALOG_RESULT_YES)
                    OpenWorkbookWithExcel(filePath);
            }
        }


        /// <summary>
        /// Hands the path to Process.Start; if that throws, only a console line is written and no
        /// error reaches the caller.
        /// </summary>
        public void OpenWorkbookWithExcel(string FileName)
        {

            try
            {
                System.Diagnostics.Process.Start(FileName);
            }
            catch (Exception ex)
            {
                Console.WriteLine(FileName + " created in application folder");
            }
        }

        /// <summary>
        /// Maps report error codes to user text. Codes not listed and 1005 give an empty string,
        /// which ShowReportError treats as nothing to show. The 1014 text quotes m_InjectField, as
        /// set by PrintHeaderFooter.
        /// </summary>
        private string GetErrorMsgFromCode(ref int ErrCode)
        {
            string functionReturnValue = default(string);
            string errDesc;
            functionReturnValue = "";
            errDesc = "";

            switch (ErrCode)
            {
                case 1000:
                    {
                        errDesc = "The report is empty.";
                        break;
                    }

                case 1001:
                    {
                        errDesc = "An error occurred while loading the selected template parameters.";
                        break;
                    }

                case 1002:
                    {
                        errDesc = "An error occurred while loading the selected template styles.";
                        break;
                    }

                case 1003:
                    {
                        errDesc = "An error occurred while loading the selected template groups.";
                        break;
                    }

                case 1004:
                    {
                        errDesc = "An error occurred while generating the report data.";
                        break;
                    }

                case 1005:
                    {
                        errDesc = "";
                        break;
                    }

                case 1006:
                    {
                        errDesc = "An error occurred while loading the report XML.";
                        break;
                    }

                case 1009:
                    {
                        errDesc = "An error occurred while analyzing template structure.";
                        break;
                    }

                case 1010:
                    {
                        errDesc = "The template you are trying to use is protected.\r\nPlease remove the file protection and try again.";
                        break;
                    }

                case 1011:
                    {
                        errDesc = "Invalid file name or path in multi sheet template definitions.";
                        break;
                    }

                case 1012:
                    {
                        errDesc = "An error occurred while creating include template.";
                        break;
                    }

                case 1014:
                    {
                        errDesc = "Failed to locate label " + m_InjectField + "on template. Please verify all required labels were defined on template.";
                        break;
                    }

                case 1016:
                    {
                        errDesc = "The following Excel file appears big and might take substantial time to open. Would you like to continue?";
                        break;
                    }
            }

            functionReturnValue = errDesc;
            return functionReturnValue;
        }

        /// <summary>
        /// True when the XML has exactly one body nodeList and it is a discounts one. HasEditor's
        /// settings on the Excel interface are applied again, and any exception gives false.
        /// </summary>
        private bool IsSetDiscReport()
        {
            bool functionReturnValue = default(bool);
            MSXML2.IXMLDOMNodeList NodeList;
            try
            {
                NodeList = m_xmlDoc.selectNodes("*/body/nodeList");
                if (NodeList.length == 1 & HasEditor())
                    functionReturnValue = true;
                else
                    functionReturnValue = false;
            }
            catch (Exception err)
            {
                functionReturnValue = false;
            }

            return functionReturnValue;
        }

        /// <summary>
        /// Returns the 1-based field position of price1 plus one, or of finalPrice1 plus one when
        /// price1 is missing. For example, price1 in fourth place gives 5. With neither field
        /// present, GetItemIndex gives -1, so the result is 0.
        /// </summary>
        public short GetTotalCol()
        {
            short fieldIndex = GetItemIndex(ref m_ColFields, "price1");
            if (fieldIndex > 0)
                fieldIndex = (short)(fieldIndex + 1);
            else
            {
                fieldIndex = (short)(GetItemIndex(ref m_ColFields, "finalPrice1") + 1);
            }

            return fieldIndex;
        }
        /// <summary>
        /// Builds the empty state a report needs: a synchronous DOM document that does not resolve
        /// external references, the group, field and sheet collections, the Excel interface, and a
        /// progress form shared with it. m_Count starts at 1, so the first automatic line number is
        /// 1.
        /// </summary>
        private void Class_Initialize_Renamed()
        {
            m_xmlDoc = new MSXML2.DOMDocument60();
            m_xmlDoc.resolveExternals = false;
            m_xmlDoc.async = false;
            m_ColGroups = new Collection();
            m_ColFields = new Collection();
            m_colSheets = new Collection();

            m_ExcelRep = new bomExcelInterface();

            frmProgress = new frmProgress();

            m_ExcelRep.frmProgress = this.frmProgress;
            m_bNonOrderable = false;
            m_Count = 1;
        }

        /// <summary>
        /// Fixes the size limit and the MsgBox Yes value before the shared initialization runs.
        /// </summary>
        public elterixReport()
        {
            NumOfGroups = 0;
            EXCEL_OUTPUT_REPORT_SIZE_LIMIT = 10;
            DIALOG_RESULT_YES = 6;
            Class_Initialize_Renamed();
        }

        /// <summary>
        /// Drops the XML document and the field, group and sheet collections.
        /// </summary>
        private void Class_Terminate_Renamed()
        {
            m_xmlDoc = null;
            m_ColFields = null;
            m_ColGroups = null;
            m_colSheets = null;
        }

        /// <summary>
        /// Reads a group's header, footer and body field lists from the children of the node's
        /// first child, using each child's position attribute. Every field is created as Text, with
        /// name and dxName as its name and display name. Field names are collection keys, so a
        /// repeated name throws; the catch then ends the method and the remaining fields are not
        /// added.
        /// </summary>
        private void SetGroupFields(ref bomGroup CurGroup, ref MSXML2.IXMLDOMNode oNode)
        {
            try
            {
                CurGroup.HeaderFooterType = mdlConstants.eHeaderFooterType.OldHeaderFooter;

                if (oNode.hasChildNodes())
                {
                    foreach (IXMLDOMNode n in oNode.childNodes[0].childNodes)
                    {
                        bomField tempField;
                        if (n.attributes.getNamedItem("position") != null)
                        {
                            // Header and Footer must match exactly; BODY is compared in upper
                            // case, so any casing matches, and it switches the group to the new
                            // header and footer style.
                            if (Operators.ConditionalCompareObjectEqual(n.attributes.getNamedItem("position").nodeTypedValue, "Header", false))
                            {
                                tempField = new bomField();
                                tempField.m_Name = Conversions.ToString(n.attributes.getNamedItem("name").nodeTypedValue);
                                tempField.m_DisplayName = Conversions.ToString(n.attributes.getNamedItem("dxName").nodeTypedValue);
                                tempField.m_Format = elterixReport.eFormatType.Text;
                                CurGroup.Header.Add(tempField, tempField.m_Name);
                            }
                            else if (Operators.ConditionalCompareObjectEqual(n.attributes.getNamedItem("position").nodeTypedValue, "Footer", false))
                            {
                                tempField = new bomField();
                                tempField.m_Name = Conversions.ToString(n.attributes.getNamedItem("name").nodeTypedValue);
                                tempField.m_DisplayName = Conversions.ToString(n.attributes.getNamedItem("dxName").nodeTypedValue);
                                tempField.m_Format = elterixReport.eFormatType.Text;
                                CurGroup.Footer.Add(tempField, tempField.m_Name);
                            }
                            else if (Strings.UCase(Conversions.ToString(n.attributes.getNamedItem("position").nodeTypedValue)) == "BODY")
                            {
                                tempField = new bomField();
                                tempField.m_Name = Conversions.ToString(n.attributes.getNamedItem("name").nodeTypedValue);
                                tempField.m_DisplayName = Conversions.ToString(n.attributes.getNamedItem("dxName").nodeTypedValue);
                                tempField.m_Format = elterixReport.eFormatType.Text;
                                CurGroup.Body.Add(tempField, tempField.m_Name);
                                CurGroup.HeaderFooterType = mdlConstants.eHeaderFooterType.NewHeaderFooter;
                            }

                        }

                        // ORs in this group's style, so once any group uses Body fields, the whole
                        // report prints headers and footers through PrintHeaderFooter.
                        m_ExcelRep.SupportNewHeaderFooter = m_ExcelRep.SupportNewHeaderFooter | CurGroup.HeaderFooterType == mdlConstants.eHeaderFooterType.NewHeaderFooter;
                    }
                }
            }
            catch (Exception err)
            {

            }
        }

        /// <summary>
        /// Returns the attribute's typed value as a string, or an empty string when the attribute
        /// is absent or reading it throws.
        /// </summary>
        private string GetNodeAttr(ref MSXML2.IXMLDOMNode oNode, string Attr, object GroupName = null)
        {
            try
            {

                if (oNode.attributes.getNamedItem(Attr) != null)
                    return Conversions.ToString(oNode.attributes.getNamedItem(Attr).nodeTypedValue);
                else
                    return "";
            }
            catch (Exception err)
            {
                return "";
            }
        }

        /// <summary>
        /// Prints one node and its subtree, and returns 0 or an error code: 1003 for an unknown
        /// group, 1004 for a row or subtotal failure, 1014 for a missing header or footer label, or
        /// a child's code, which stops the walk. The order for each node is: drawing headers, node
        /// row, group header, children recursively, group footer, subtotal row, then sheet or page
        /// break. lTotalLevel counts subtotal nesting, and indent accumulates group indents down
        /// the tree. When the group builds a table of contents, each child gets a hyperlink row in
        /// the header, and its formula is written after that child is printed, once the target row
        /// is known.
        /// </summary>
        private int PrintChildren(ref MSXML2.IXMLDOMNode oNode, int lLevel, int lTotalLevel, short indent)
        {
            int functionReturnValue = default(int);
            bomGroup oGroup = null;

            bomGroup oGroupHyperlink = null;

            Collection colHyperlinks = null;
            bomHyperlink tempHyperlink = null;

            MSXML2.IXMLDOMNodeList NodeList;
            MSXML2.IXMLDOMNode tempNode;
            int i;
            int j;

            HeaderCell tempHeader;

            long k;
            long MaxAttributes;
            int TempTotalLevel;

            Collection groupFields;
            bool isHeader;


            if (GetGroup(ref oNode, ref oGroup) == false)
                functionReturnValue = 1003;
            else
            {
                // Drawing nodes, recognized by a first attribute group="drawing", send every later
                // attribute except group, header and hasNonOrderable to the drawing header
                // printer; a failed print does not stop the loop.
                if (Conversions.ToBoolean(Operators.AndObject(oNode.attributes[0].baseName == "group", Operators.ConditionalCompareObjectEqual(oNode.attributes[0].nodeValue, "drawing", false))))
                {
                    MaxAttributes = oNode.attributes.length;

                    for (k = 1L; k <= MaxAttributes - 1; k++)
                    {
                        tempHeader.Name = oNode.attributes[(int)k].baseName;
                        tempHeader.data = Conversions.ToString(oNode.attributes[(int)k].nodeValue);

                        if (tempHeader.Name == "group" | tempHeader.Name == "header")
                            continue;

                        if (tempHeader.Name != "hasNonOrderable")
                        {
                            if (!m_ExcelRep.PrintDrawingHeader(ref tempHeader))
                                functionReturnValue = 0;
                        }
                    }
                }

                // Keeps the row where this node's output starts; PrintSubTotals sums from here.
                i = m_ExcelRep.m_nextRowNum;


                if (oGroup.HasIndent() == true)
                    indent = (short)(indent + oGroup.m_Indent);

                // A node that needs a subtotal raises the level passed to its own row, its totals
                // and its children; m_TopLevelTotal keeps the highest level seen.
                if (oGroup.m_bSubTotal & IsSubTotalRequired(ref oNode, ref oGroup) == true)
                {
                    lTotalLevel = lTotalLevel + 1;
                    if (m_TopLevelTotal < lTotalLevel)
                        m_TopLevelTotal = (short)lTotalLevel;
                }

                if (m_PrintTable & m_HasTableDesign)
                {
                    if (PrintNode(ref oNode, ref oGroup, ref indent, ref lTotalLevel) == false)
                    {
                        functionReturnValue = 1004;
                        return functionReturnValue;
                    }

                    // A table-of-contents group collects one hyperlink per child for
                    // PrintHeaderFooter to place.
                    if (Conversions.ToBoolean(oGroup.CreateTOC))
                        colHyperlinks = new Collection();
                }

                lLevel = lLevel + 1;

                if (oNode.hasChildNodes())
                {
                    NodeList = oNode.childNodes;
                    foreach (IXMLDOMNode node in NodeList)
                    {
                        tempNode = node;
                        // Only children that resolve to a group get a hyperlink. Chassis children
                        // are captioned with their instanceName, others with their header.
                        if (Conversions.ToBoolean(oGroup.CreateTOC))
                            if (GetGroup(ref tempNode, ref oGroupHyperlink))
                            {
                                tempHyperlink = new bomHyperlink();
                                if (oGroupHyperlink.m_Name == "chassis")
                                    tempHyperlink.Caption = GetNodeAttr(ref tempNode, "instanceName");
                                else
                                    tempHyperlink.Caption = GetNodeAttr(ref tempNode, "header");
                                colHyperlinks.Add(tempHyperlink);
                            }
                    }
                }

                // In the new style, the Body fields print as a header block through
                // PrintHeaderFooter; otherwise the Header fields print vertically.
                if (m_ExcelRep.SupportNewHeaderFooter)
                {
                    if (oGroup.Body.Count > 0)
                    {
                        groupFields = oGroup.Body;
                        isHeader = true;
                        if (!PrintHeaderFooter(ref oGroup, ref groupFields, ref oNode, ref isHeader, ref colHyperlinks))
                        {
                            functionReturnValue = 1014;
                            return functionReturnValue;
                        }
                    }
                }
                else if (oGroup.Header.Count > 0)
                {
                    groupFields = oGroup.Header;
                    isHeader = true;
                    PrintNodeVertically(ref oGroup, ref groupFields, ref oNode, ref indent, ref isHeader);
                }

                string tmpRef1 = null;
                short idx = 0;

                if (oNode.hasChildNodes())
                {
                    NodeList = oNode.childNodes;
                    foreach (IXMLDOMNode node in NodeList)
                    {
                        tempNode = node;
                        idx = (short)(idx + 1);

                        // The link targets column B at one past the row cursor, and quotes in the
                        // caption are doubled: cursor 24 and caption Rack "A" give
                        // =HYPERLINK("#B25","Rack ""A"""). It is built before the recursive call
                        // because the child's rows start at that row.
                        if (colHyperlinks != null)
                            tmpRef1 = "=HYPERLINK(\"#B" + (m_ExcelRep.m_nextRowNum + 1) + "\",\"" + ((bomHyperlink)colHyperlinks[idx]).Caption.Replace("\"", "\"\"") + '\"' + ")";
                        

                        j = PrintChildren(ref tempNode, lLevel, lTotalLevel, indent);

                        if (j != 0)
                        {
                            functionReturnValue = j;
                            return functionReturnValue;
                        }

                        if (colHyperlinks != null)
                        {
                            // After the child is printed, the formula goes into the cell
                            // PrintHeaderFooter reserved for this hyperlink (CurrentRow,
                            // CurrentCol).
                            tempHyperlink = (bomHyperlink)colHyperlinks[idx];
                            Aspose.Cells.Cell cell = m_ExcelRep.m_ActiveSheet.Cells[tempHyperlink.CurrentRow, tempHyperlink.CurrentCol];

                            cell.Formula = tmpRef1;

                            cell.GetStyle().IndentLevel = (int)(short)(indent + oGroupHyperlink.m_Indent);
                            cell = null;

                            // For each hyperlink after the first, one design row that
                            // PrintHeaderFooter inserted is removed again, and the group's header
                            // style end row shrinks by one, taking back the growth added there.
                            if (idx > 1)
                            {
                                if (tempHyperlink.DesignRow < m_ExcelRep.DesignSheet.Cells.Rows.Count)
                                    m_ExcelRep.DesignSheet.Cells.Rows.RemoveAt(tempHyperlink.DesignRow);

                                dynamic headerStyle = m_ExcelRep.m_colRowDefinedStyles[oGroup.m_Name + ".Header"];
                                headerStyle.m_EndRow = (short)(headerStyle.m_EndRow - 1);
                            }
                        }
                    }
                }

                if (m_ExcelRep.SupportNewHeaderFooter)
                {
                    if (oGroup.Body.Count > 0)
                    {
                        groupFields = oGroup.Body;
                        isHeader = false;
                        if (!PrintHeaderFooter(ref oGroup, ref groupFields, ref oNode, ref isHeader, ref colHyperlinks))
                        {
                            functionReturnValue = 1014;
                            return functionReturnValue;
                        }
                    }
                }
                else if (oGroup.Footer.Count > 0)
                {
                    groupFields = oGroup.Footer;
                    isHeader = false;
                    PrintNodeVertically(ref oGroup, ref groupFields, ref oNode, ref indent, ref isHeader);
                }

                // Subtotals print only for subtotal groups, and only when the first total column
                // is past the first column.
                TempTotalLevel = lTotalLevel;
                if (oGroup.m_bSubTotal & m_ExcelRep.FirstTotalCol > 1)
                {
                    int nextRow = m_ExcelRep.m_nextRowNum;
                    if (!PrintSubTotals(ref oNode, ref i, ref oGroup, ref nextRow, ref TempTotalLevel))
                    {
                        functionReturnValue = 1004;
                        return functionReturnValue;
                    }
                }


                // Sheet and page breaks only separate siblings, so the last child of a parent
                // triggers neither. A sheet break also increases ReportPages and freezes the NOW()
                // cells again on the new sheet.
                if (oGroup.m_bSheetBreak)
                    if (oNode.nextSibling != null)
                    {
                        m_ExcelRep.OnSheetBraek();
                        m_ExcelRep.ReportPages = (short)(m_ExcelRep.ReportPages + 1);
                        SetDateFields();
                    }

                if (oGroup.m_bPageBreak)
                    if (oNode.nextSibling != null)
                    {
                        m_ExcelRep.OnPageBraek();
                    }

                // Each printed node advances the progress bar by one step.
                m_GlobalNodeCounter = m_GlobalNodeCounter + 1;

                frmProgress.SetProgressBar(ref m_GlobalNodeCounter);

                functionReturnValue = 0;
            }

            return functionReturnValue;
        }

        /// <summary>
        /// True when m_colRef holds an item under the key and its Value can be read as a string; a
        /// missing key throws inside and gives false.
        /// </summary>
        private bool MapItemExist(ref string ItemKey)
        {
            bool functionReturnValue = default(bool);
            try
            {
                string val = Conversions.ToString(((dynamic)m_colRef[ItemKey]).Value);

                functionReturnValue = true;
            }
            catch (Exception err)
            {
                functionReturnValue = false;
            }

            return functionReturnValue;
        }

        /// <summary>
        /// Builds the DataCell row for one node and prints it under the group's row style,
        /// returning false when the print fails or anything throws. Line-item groups get one cell
        /// for each report field whose value is non-blank, is a discount field, or is a lookup
        /// field. Other groups get a single cell holding the node's header. The discount editor
        /// logic lives here: discounts sections record catalog numbers in the shared map, and
        /// report sections replace a discount with a formula that points to that map entry.
        /// </summary>
        private bool PrintNode(ref MSXML2.IXMLDOMNode oNode, ref bomGroup oGroup, ref short indent, ref int lTotalLevel)
        {
            DataCell[] temparray;
            bool functionReturnValue = default(bool);
            bomField tempField;
            bomMapItem tempMapItem;
            short j = 1;
            string fileExt;
            object count = 0;
            short k = 0;
            string data = null;
            string fileHeader = null;
            string rowName;
            short rowIndent;
            bool rowFlag1;
            bool rowFlag2;
            var header_Renamed = GetNodeAttr(ref oNode, "header", oGroup.m_Name);
            try
            {
                // Sheet-break groups rename the active sheet after the node's header. In unified
                // mode, a sheet name without $ is used as a prefix: sheet Report and header Rack 1
                // give Report.Rack 1.
                if (oGroup.m_bSheetBreak)
                {
                    string sheetPrefix = "";
                    if (Strings.InStr(m_ExcelRep.SheetName, "$", CompareMethod.Binary) < 1)
                        sheetPrefix = m_ExcelRep.SheetName + ".";

                    if (Strings.Trim(header_Renamed) != "")
                        m_ExcelRep.SetActiveSheetName(Conversions.ToString(Operators.ConcatenateObject(
                            Interaction.IIf(m_ExcelRep.Unified, sheetPrefix, ""), header_Renamed)));
                }

                // Groups without a header row count as printed without producing a row.
                if (oGroup.m_bNoHeader)
                {
                    functionReturnValue = true;
                    return functionReturnValue;
                }

                DataCell[] tempDataCell = new DataCell[1];
                bool bPrintNew = false;

                // j is the 1-based field position that becomes the cell's column, and k shifts
                // columns after actualDiscount in a discounts section.
                if (oGroup.IsLineItem())
                {
                    foreach (bomField tempField_loopVariable in m_ColFields)
                    {
                        tempField = tempField_loopVariable;
                        string val_Renamed;
                        if (tempField.m_Name != "AUTOINCRLINEITEM")
                        {
                            val_Renamed = GetNodeAttr(ref oNode, tempField.m_Name);
                            data = NormalizeNumericFields(ref val_Renamed, tempField.m_Name);
                        }
                        // Line item numbering is skipped for chassis nodes
                        else if (!oNode.xml.ToString().StartsWith("<node group=\"chassis\""))
                        {
                            val_Renamed = GetNodeAttr(ref oNode, tempField.m_Name);
                            data = NormalizeNumericFields(ref val_Renamed, tempField.m_Name);
                        }

                        // In a discounts section, a per-instance line (useProjectDiscount
                        // INSTANCE) is left out entirely. In a report section the field only flags
                        // the line as per-instance, and continue skips the j increment, so this
                        // field takes no column and later fields move one column left.
                        if (tempField.m_Name == "useProjectDiscount")
                        {
                            if (m_SectionType == mdlConstants.SectionType.Discount & Strings.UCase(data) == "INSTANCE")
                            {
                                functionReturnValue = true;
                                return functionReturnValue;
                            }
                            else if (m_SectionType == mdlConstants.SectionType.report)
                            {
                                if (Strings.UCase(data) == "INSTANCE")
                                    bPrintNew = true;
                                continue;
                            }
                        }

                        // When the discount field comes before useProjectDiscount, the attribute
                        // is read here so that the per-instance flag is already known.
                        if (tempField.m_Name == "discount")
                        {
                            if (bPrintNew == false)
                            {
                                val_Renamed = GetNodeAttr(ref oNode, "useProjectDiscount");
                                var useProjDisc = NormalizeNumericFields(ref val_Renamed, "useProjectDiscount");
                                if (Strings.UCase(useProjDisc) == "INSTANCE")
                                    bPrintNew = true;
                            }
                        }


                        // Discount, actualDiscount and lookup fields get a cell even when blank,
                        // so the editor columns keep their place; other blank fields are skipped
                        // but still advance j.
                        if (Strings.Trim(data) != "" | tempField.m_Name == "Discount" | tempField.m_Name == "actualDiscount" | GetLookupField(tempField.m_Name, tempField.m_LookupValues) == true)
                        {
                            Array.Resize(ref tempDataCell, Conversions.ToInteger(count) + 1);
                            tempDataCell[Conversions.ToInteger(count)].Reference = "";

                            // In a discounts section, each actualDiscount adds a map entry keyed
                            // and valued by the catalog number and sets k to -1, so this cell and
                            // every later one land one column left: actualDiscount as the fifth
                            // field goes to column 4. A second line with the same catalog number
                            // makes Collection.Add throw, and the row fails.
                            if (m_SectionType == mdlConstants.SectionType.Discount & tempField.m_Name == "actualDiscount")
                            {
                                tempMapItem = new bomMapItem();
                                tempMapItem.Value = GetNodeAttr(ref oNode, "modelCatalogNum");

                                m_colRef.Add(tempMapItem, Conversions.ToString(tempMapItem.Value));
                                tempDataCell[Conversions.ToInteger(count)].Reference = Conversions.ToString(tempMapItem.Value);
                                k = -1;
                            }

                            tempDataCell[Conversions.ToInteger(count)].IsFormula = false;

                            // In a report section with a discount editor, a non-instance discount
                            // whose catalog number is in the map, and whose unitPrice1 is not
                            // Included, becomes a formula taken from that map entry's Reference;
                            // otherwise the plain value is kept.
                            if (m_SectionType == mdlConstants.SectionType.report & m_HasDiscountEditor & tempField.m_Name == "discount" & !bPrintNew)
                            {
                                string catalogNum = GetNodeAttr(ref oNode, "modelCatalogNum");
                                if (MapItemExist(ref catalogNum) & GetNodeAttr(ref oNode, "unitPrice1") != "Included")
                                {
                                    tempDataCell[Conversions.ToInteger(count)].data = Conversions.ToString(((dynamic)m_colRef[GetNodeAttr(ref oNode, "modelCatalogNum")]).Reference);
                                    tempDataCell[Conversions.ToInteger(count)].IsFormula = true;
                                }
                                else
                                    tempDataCell[Conversions.ToInteger(count)].data = data;
                            }
                            else if (m_SectionType == mdlConstants.SectionType.Discount & tempField.m_Name == "actualDiscount")
                                tempDataCell[Conversions.ToInteger(count)].data = ".";
                            else
                                tempDataCell[Conversions.ToInteger(count)].data = data;

                            // The instanceName value becomes the base name for embedded files; it
                            // is passed through FormateFileName on every included cell.
                            if (tempField.m_Name == "instanceName")
                                fileHeader = data;

                            fileHeader = mdlConstants.FormateFileName(ref fileHeader);


                            if (tempField.m_Name == "instanceName")
                            {
                                // Set Comment for instance name 
                                string comment = GetNodeAttr(ref oNode, "instanceNameComment");
                                if (!String.IsNullOrEmpty(comment))
                                    tempDataCell[Conversions.ToInteger(count)].Comment = comment;
                            }

                            fileExt = GetNodeAttr(ref oNode, "fileExtension");

                            // & binds tighter than |, so text goes to an embedded file either when
                            // the field is embedded, the extension is not ignore and the text is
                            // non-blank, or whenever the text is over the 32767-character cell
                            // limit. The name is the instance name plus fileExtension when it
                            // contains a dot, otherwise the field's own extension, otherwise .txt:
                            // instance Rack1 with extension pdf and no field extension gives
                            // Rack1.txt.
                            if (tempField.m_IsEmbeded & Strings.Trim(Strings.LCase(fileExt)) != "ignore" & Strings.Trim(tempDataCell[Conversions.ToInteger(count)].data) != "" | Strings.Len(tempDataCell[Conversions.ToInteger(count)].data) > 32767)
                            {
                                tempDataCell[Conversions.ToInteger(count)].IsFile = true;
                                tempDataCell[Conversions.ToInteger(count)].sFileName = Conversions.ToString(
                                    Operators.AddObject(fileHeader,
                                    Interaction.IIf(Strings.InStr(fileExt, ".", CompareMethod.Binary) > 0, fileExt,
                                    Interaction.IIf(Strings.Trim(tempField.m_FileExt) != "", tempField.m_FileExt, ".txt"))));
                            }

                            tempDataCell[Conversions.ToInteger(count)].col = (short)(j + k);
                            // Read-only and lookup state depend on the field and the section type.
                            tempDataCell[Conversions.ToInteger(count)].IsReadOnly = GetReadOnlyField(data, tempField.m_Name);

                            tempDataCell[Conversions.ToInteger(count)].IsLookup = GetLookupField(tempField.m_Name, tempField.m_LookupValues);

                            if (tempDataCell[Conversions.ToInteger(count)].IsLookup)
                                tempDataCell[Conversions.ToInteger(count)].LookupValues = tempField.m_LookupValues;

                            tempDataCell[Conversions.ToInteger(count)].dFormat = tempField.m_Format;
                            tempDataCell[Conversions.ToInteger(count)].MergedCells = tempField.m_MergedCells;
                            count = Operators.AddObject(count, 1);
                        }

                        j = (short)(j + 1);
                    }

                    // With totals, an extra cell at column 78 carries the subtotal level. For
                    // level 2 it is "2" when the node needs no subtotal, and " 2" with
                    // Conversion.Str's sign space when it does.
                    if (m_ExcelRep.HasTotal)
                    {
                        Array.Resize(ref tempDataCell, Conversions.ToInteger(count) + 1);
                        tempDataCell[Conversions.ToInteger(count)].col = 78;
                        tempDataCell[Conversions.ToInteger(count)].data = Conversions.ToString(Interaction.IIf(!IsSubTotalRequired(ref oNode, ref oGroup), (short)lTotalLevel, Conversion.Str(lTotalLevel)));
                        tempDataCell[Conversions.ToInteger(count)].IsFormula = false;

                        // A chassis group with a header line first prints an extra row holding the
                        // first cell's text in the group's header column.
                        if (oGroup.m_headerLine & oGroup.m_Name == "chassis")
                        {
                            temparray = new DataCell[1];
                            temparray[0].col = oGroup.m_headerCell;
                            temparray[0].data = tempDataCell[0].data;
                            temparray[0].IsFormula = false;

                            rowName = oGroup.m_Name;
                            rowIndent = 0;
                            rowFlag1 = false;
                            rowFlag2 = false;
                            m_ExcelRep.PrintDataRow(ref temparray, ref rowName, ref rowIndent, ref rowFlag1, ref rowFlag2);
                        }
                    }
                }
                else
                {
                    tempDataCell = new DataCell[1];
                    tempDataCell[0].col = oGroup.m_headerCell;
                    tempDataCell[0].data = header_Renamed;
                    tempDataCell[0].IsFormula = false;
                }

                // Moves the first cell to the group's header column, except when the chassis
                // header line already printed it there.
                if (oGroup.m_headerCell > 1 & !(oGroup.m_headerLine & oGroup.m_Name == "chassis"))
                    tempDataCell[0].col = oGroup.m_headerCell;

                rowName = oGroup.m_Name;
                rowFlag1 = false;
                rowFlag2 = false;
                functionReturnValue = m_ExcelRep.PrintDataRow(ref tempDataCell, ref rowName, ref indent, ref rowFlag1, ref rowFlag2);
            }
            catch (Exception err)
            {
                functionReturnValue = false;
            }

            return functionReturnValue;
        }

        /// <summary>
        /// Fills a group's header or footer block on the design sheet from the node's attributes,
        /// then prints the block through PrintDataRow with two empty cells and the last flag set.
        /// It returns true without printing when the template defines no Header or Footer row for
        /// the group. Only fields in the group's own Header or Footer collection are written, each
        /// into the design sheet cell named after the field. For a table of contents, hyperlink
        /// rows are inserted under the hyperlink's named cell, and each bomHyperlink receives the
        /// design row and the output cell that PrintChildren fills later.
        /// </summary>
        private bool PrintHeaderFooter(ref bomGroup oGroup, ref Collection oGroupFields, ref MSXML2.IXMLDOMNode oNode, ref bool IsHeader, ref Collection colTOC)
        {
            bool functionReturnValue = default(bool);
            bomField tempField = null;
            ProjectData.ClearProjectError();

            try
            {
                bomHyperlink oHyperlink;
                string HeaderFooterSfx = Conversions.ToString(Interaction.IIf(IsHeader, ".Header", ".Footer"));
                string VarArr;
                string rowName;
                m_InjectField = "";
                rowName = oGroup.m_Name + HeaderFooterSfx;
                if (m_ExcelRep.RowDefined(ref rowName) == false)
                {
                    functionReturnValue = true;
                    return functionReturnValue;
                }

                var tempDataCell = new DataCell[2];

                DataCell tempArr = default(DataCell);
                Aspose.Cells.Range tempRange;
                Aspose.Cells.Cell tempCell;

                foreach (bomField tempField_loopVariable in oGroupFields)
                {
                    tempField = tempField_loopVariable;
                    // A SheetName field with a non-empty value renames the active sheet for
                    // sheet-break groups, whether or not the block later lists the field.
                    if ((Strings.Trim(tempField.m_Name) == "SheetName") & oGroup.m_bSheetBreak)
                    {
                        VarArr = GetNodeAttr(ref oNode, tempField.m_Name);
                        if (VarArr != "")
                        {
                            m_ExcelRep.SetActiveSheetName(GetNodeAttr(ref oNode, tempField.m_Name));
                        }
                    }

                    // Skips fields that are not part of this group's header or footer list.
                    if (IsHeader)
                    {
                        if (ItemExist(oGroup.Header, tempField.m_Name) == false)
                        {
                            continue;
                        }
                    }
                    else
                    {
                        if (ItemExist(oGroup.Footer, tempField.m_Name) == false)
                        {
                            continue;
                        }
                    }

                    string val_Renamed = GetNodeAttr(ref oNode, tempField.m_Name, oGroup.m_Name);
                    string field = tempField.m_Name;
                    string Value = NormalizeNumericFields(ref val_Renamed, field);
                    string fileExt = GetNodeAttr(ref oNode, "fileExtension");

                    // Long or embedded values are written as an embedded file, named after the
                    // field and the same extension rule as in PrintNode; other values go into the
                    // named cell.
                    if (Strings.Trim(Value) != "")
                        if (tempField.m_IsEmbeded & Strings.Trim(Strings.LCase(fileExt)) != "ignore" & Strings.Trim(tempDataCell[0].data) != "" | Strings.Len(Value) > 32767)
                        {
                            VarArr = Conversions.ToString(Operators.AddObject(tempField.m_Name,
                                    Interaction.IIf(Strings.InStr(fileExt, ".", CompareMethod.Binary) > 0, fileExt,
                                    Interaction.IIf(Strings.Trim(tempField.m_FileExt) != "", tempField.m_FileExt, ".txt"))));

                            {
                                ref DataCell cell = ref tempArr;
                                cell.IsFile = true;
                                cell.data = Value;
                                cell.sFileName = mdlConstants.FormateFileName(ref VarArr);
                            }

                            bool embedded = true;
                            m_ExcelRep.SetEmbededFile(ref tempArr, ref embedded);
                        }
                        else
                        {
                            tempRange = m_ExcelRep.GetRangeByName(m_ExcelRep.DesignSheet, tempField.m_Name);

                            if (tempRange != null)
                            {
                                float result = 0;
                                // Values that parse as a number in the current culture are written
                                // as a formula and recalculated, so the cell holds a number: 12.5
                                // becomes =12.5. Other values are put in as text.
                                if (float.TryParse(Value, out result))
                                {
                                    m_ExcelRep.DesignSheet.Cells[tempRange.FirstRow, tempRange.FirstColumn].R1C1Formula = "=" + Value;
                                    m_ExcelRep.DesignSheet.Workbook.CalculateFormula();
                                }
                                else
                                    m_ExcelRep.DesignSheet.Cells[tempRange.FirstRow, tempRange.FirstColumn].PutValue(Value);
                            }
                        }
                    else
                    {
                        {
                            // Empty value: clear the named cell on the design sheet
                            tempRange = m_ExcelRep.GetRangeByName(m_ExcelRep.DesignSheet, tempField.m_Name);
                            if (tempRange != null)
                                m_ExcelRep.DesignSheet.Cells[tempRange.FirstRow, tempRange.FirstColumn].PutValue("");
                        }
                    }
                }
                short TempCounter = 0;
                short TempEnd = Conversions.ToShort(((dynamic)m_ExcelRep.m_colRowDefinedStyles[oGroup.m_Name + HeaderFooterSfx]).m_EndRow);
                //  Appending Hyper link coming from colTOC - hyperlink inside collection and emit one by one with rows
                if (colTOC != null)
                {

                    // The workbook name for the hyperlink cell marks where the table-of-contents
                    // rows begin on the design sheet.
                    Aspose.Cells.Name namedRange = m_ExcelRep.DesignSheet.Workbook.Worksheets.Names["ELTERIX.HyperLink"];
                    if (namedRange != null & namedRange.GetRange() != null)
                    {
                        var ranges = namedRange.GetRanges();
                        tempRange = ranges[0];
                        tempCell = m_ExcelRep.DesignSheet.Cells[tempRange.FirstRow, tempRange.FirstColumn];
                        foreach (bomHyperlink tmpHyperlink in colTOC)
                        {
                            oHyperlink = tmpHyperlink;
                            // Every hyperlink after the first inserts a row under the named cell,
                            // so each one gets its own design row. Its output row is the cursor
                            // plus the named cell's offset in the block plus its position: cursor
                            // 30, named cell on design row 12, block start 10 and the third
                            // hyperlink give 34.
                            if (TempCounter > 0)
                                m_ExcelRep.DesignSheet.Cells.InsertRow(tempRange.FirstRow + TempCounter);

                            oHyperlink.DesignRow = (short)(tempRange.FirstRow + TempCounter);
                            rowName = oGroup.m_Name + HeaderFooterSfx;
                            oHyperlink.CurrentRow = (short)(m_ExcelRep.m_nextRowNum + (tempRange.FirstRow - m_ExcelRep.GetStartOfHeaderFooter(ref rowName)) + TempCounter);
                            oHyperlink.CurrentCol = (short)tempRange.FirstColumn;

                            TempCounter = (short)(TempCounter + 1);
                        }
                    }
                    dynamic rowStyle = m_ExcelRep.m_colRowDefinedStyles[oGroup.m_Name + HeaderFooterSfx];
                    // Grows the block's end row by TempCounter - 1, the number of rows inserted:
                    // two for three hyperlinks.
                    rowStyle.m_EndRow = (short)(rowStyle.m_EndRow + TempCounter - 1);
                }

                rowName = oGroup.m_Name + HeaderFooterSfx;
                short rowIndent = 0;
                bool rowFlag1 = false;
                bool rowFlag2 = true;
                if (m_ExcelRep.PrintDataRow(ref tempDataCell, ref rowName, ref rowIndent, ref rowFlag1, ref rowFlag2))
                {
                    functionReturnValue = true;
                    return functionReturnValue;
                }

                // VB error 1004 stores the last field's name in quotes, for example 'PO' followed
                // by a space, which the 1014 message then names as the missing label.
                if (Information.Err().Number == 1004)
                    m_InjectField = "'" + tempField.m_Name + "' ";

                functionReturnValue = false;
            }


            catch (Exception err)
            {
                ProjectData.SetProjectError(err);
                if (Information.Err().Number == 1004)
                    m_InjectField = "'" + tempField.m_Name + "' ";
                functionReturnValue = false;
                ProjectData.ClearProjectError();
            }

            return functionReturnValue;
        }

        /// <summary>
        /// True when the collection has an item under ItemKey; a missing key throws inside and
        /// gives false.
        /// </summary>
        private bool ItemExist(Collection SearchCol, string ItemKey)
        {
            bool functionReturnValue = default(bool);
            try
            {
                object tmp = SearchCol[ItemKey];
                functionReturnValue = true;
                return functionReturnValue;
            }
            catch (Exception err)
            {
                functionReturnValue = false;
            }

            return functionReturnValue;
        }

        /// <summary>
        /// True only while the current section is a discounts section.
        /// </summary>
        internal bool IsDiscountEditor()
        {
            bool functionReturnValue = default(bool);
            functionReturnValue = Conversions.ToBoolean(Interaction.IIf(m_SectionType == mdlConstants.SectionType.Discount, true, false));
            return functionReturnValue;
        }

        /// <summary>
        /// Sends every attribute of the section node except hasNonOrderable to the header printer,
        /// and returns false if any print fails while still printing the rest.
        /// </summary>
        private bool PrintHeaders(ref MSXML2.IXMLDOMNode oNode)
        {
            bool functionReturnValue = default(bool);
            short i;
            HeaderCell tmpHeader;

            functionReturnValue = true;

            for (i = 0; i <= oNode.attributes.length - 1; i++)
            {
                tmpHeader.Name = oNode.attributes[i].baseName;
                tmpHeader.data = Conversions.ToString(oNode.attributes[i].nodeValue);

                // Strings.Trim treats the initial null postfix as empty, so the first currency
                // header also becomes the total postfix, and later currencies do not replace it.
                if (tmpHeader.Name == "currency")
                {
                    m_Currency = tmpHeader.data;
                    if (Strings.Trim(m_TotalPostfix) == "")
                        m_TotalPostfix = m_Currency;
                }
                else if (tmpHeader.Name == "projectName")
                    m_ExcelRep.ProjectName = tmpHeader.data;

                if (tmpHeader.Name != "hasNonOrderable")
                {
                    if (!m_ExcelRep.PrintHeader(ref tmpHeader))
                        functionReturnValue = false;
                }
            }

            return functionReturnValue;
        }

        /// <summary>
        /// Looks up the bomGroup named by the node's trimmed group attribute; a missing or blank
        /// attribute means lineitem. Returns false, leaving oGroup unchanged, when no group has
        /// that name.
        /// </summary>
        private bool GetGroup(ref MSXML2.IXMLDOMNode oNode, ref bomGroup oGroup)
        {
            bool functionReturnValue = default(bool);
            string grpName;

            grpName = Strings.Trim(GetNodeAttr(ref oNode, "group"));

            if (grpName == "")
                grpName = "lineitem";

            try
            {
                oGroup = (bomGroup)m_ColGroups[grpName];
                functionReturnValue = true;
            }
            catch (Exception err)
            {
                functionReturnValue = false;
            }

            return functionReturnValue;
        }

        /// <summary>
        /// Prints one section on a fresh copy of the master template sheet and returns 0 or the
        /// first error code. The nodeList's attributes become headers and its children the
        /// top-level nodes, each printed by PrintChildren at level 0. When the template has a
        /// project total and the fields include finalPrice1, price1 or TOTAL, the project total row
        /// follows; its failure returns 1007. The last defined style, the footer, the cleanup of
        /// embedded rows and the removal of conditional formatting then close the sheet.
        /// </summary>
        private int PrintDocument(ref MSXML2.IXMLDOMNode NodeList)
        {
            int functionReturnValue = default(int);
            MSXML2.IXMLDOMNode oNode;
            MSXML2.IXMLDOMElement docElement;

            docElement = (MSXML2.IXMLDOMElement)NodeList;
            MSXML2.IXMLDOMNode TempDocElement = docElement;
            PrintHeaders(ref TempDocElement);
            docElement = (MSXML2.IXMLDOMElement)TempDocElement;

            short masterSheetIndex = m_ExcelRep.GetMasterSheetIndex();
            bool copyTemplate = true;
            // The copy becomes the active sheet that every row of this section goes to.
            m_ExcelRep.m_ActiveSheet = m_ExcelRep.CopyTemplateSheet(ref masterSheetIndex, ref copyTemplate);

            // Shares the Excel interface's column map, so discount references recorded in an
            // earlier section stay visible here.
            m_colRef = m_ExcelRep.m_ColMap;

            SetDateFields();

            foreach (IXMLDOMNode eNode in docElement.childNodes)
            {
                oNode = eNode;
                // Conditional formatting is copied before each top-level subtree and deleted once
                // at the end.
                m_ExcelRep.CopyConditionalFormating();
                functionReturnValue = PrintChildren(ref oNode, 0, 0, 0);
                if (functionReturnValue > 0)
                    return functionReturnValue;
            }

            if (m_hasProjTotal)
                if (ProjTotalNeeded() == true)
                    if (!PrintProjectTotals())
                    {
                        functionReturnValue = 1007;
                        return functionReturnValue;
                    }

            m_ExcelRep.CopyLastDefinedStyle();

            m_ExcelRep.CopyFooter();
            docElement = null;

            m_ExcelRep.ClearEmbededRows();

            m_ExcelRep.DeleteConditionalFormating();

            functionReturnValue = 0;
            return functionReturnValue;
        }

        /// <summary>
        /// Freezes NOW() cells in the active sheet's first row. It finds cells in columns 0 to 99
        /// of row 0 whose formula contains NOW(), recalculates the workbook, and then replaces each
        /// found cell with its value formatted as MM/dd/yy. Each search resumes after the previous
        /// cell, and a replaced cell no longer holds a formula, so the loop ends when no NOW()
        /// formula remains in the range.
        /// </summary>
        private void SetDateFields()
        {


            Aspose.Cells.Cell cell;
            Aspose.Cells.FindOptions opt = new Aspose.Cells.FindOptions();

            opt.LookInType = LookInType.Formulas;
            opt.LookAtType = LookAtType.Contains;
            opt.SeachOrderByRows = true;
            opt.SearchNext = true;
            CellArea rng = default(CellArea);

            rng.StartRow = 0;
            rng.StartColumn = 0;
            rng.EndRow = 0;
            rng.EndColumn = 99;

            opt.SetRange(rng);

            cell = m_ExcelRep.m_ActiveSheet.Cells.Find("NOW()", null, opt);

            m_ExcelRep.m_ActiveSheet.Workbook.CalculateFormula(true);

            while (cell != null)
            {
                cell.PutValue(Strings.Format(cell.Value, "MM/dd/yy"));
                cell = m_ExcelRep.m_ActiveSheet.Cells.Find("NOW()", cell, opt);
            }

        }

        /// <summary>
        /// True when the fields include finalPrice1, price1 or TOTAL, compared without regard to
        /// case by GetItemIndex.
        /// </summary>
        private bool ProjTotalNeeded()
        {
            short i;

            i = GetItemIndex(ref m_ColFields, "finalPrice1");
            if (i > 0)
                return true;
            i = GetItemIndex(ref m_ColFields, "price1");
            if (i > 0)
                return true;
            i = GetItemIndex(ref m_ColFields, "TOTAL");
            if (i > 0)
                return true;

            return false;
        }

        /// <summary>
        /// Every node needs a subtotal except a chassis-group node that is a line item without
        /// children, when its group is not set to subtotal empty chassis.
        /// </summary>
        private bool IsSubTotalRequired(ref MSXML2.IXMLDOMNode oNode, ref bomGroup oGroup)
        {
            if (IsLineWithoutChildren(ref oNode, ref oGroup) & !oGroup.m_bSubTotalEmptyChassis & oGroup.m_Name == "chassis")
                return false;
            else
            {
                return true;
            }
        }

        private bool PrintSubTotals(ref MSXML2.IXMLDOMNode oNode, ref int startRow, ref bomGroup oGroup, ref int lastRow, ref int totalLevel)
        {
            bool functionReturnValue = default(bool);
            short i, j, tempLastCol, tempFirstCol;
            short ObjArrSize;
            short tempLastRow;
            string tempFormula;
            bool tempBool;
            try
            {
                DataCell[] TempData;

                if (IsSubTotalRequired(ref oNode, ref oGroup) == false)
                {
                    functionReturnValue = true;
                    return functionReturnValue;
                }

                // Room for n formula cells, n label cells, a blank slot, the level cell and, with
                // a sheet break, n more: 3 totals give 8 cells, or 11 with a break.
                ObjArrSize = Conversions.ToShort(Operators.AddObject(m_ColTotals.Count + m_ColTotals.Count + 2, Interaction.IIf(oGroup.m_bSheetBreak, m_ColTotals.Count, 0)));

                TempData = new DataCell[ObjArrSize - 1 + 1];

                //   Total Line 1

                tempBool = true;

                for (i = 0; i <= (short)(m_ColTotals.Count - 1); i++)
                {
                    dynamic colTotal = m_ColTotals[i + 1];
                    TempData[i].col = Conversions.ToShort(colTotal.SummingCol);
                    tempLastRow = (short)(lastRow - 1);

                    // Quantity at the NumOfGroups level with SumLevels 1 sums only the node's
                    // start row instead of running to lastRow - 1.
                    if (Conversions.ToBoolean((colTotal.SummingColName.ToString().ToLower().Equals("quantity") & totalLevel == NumOfGroups) & Operators.ConditionalCompareObjectEqual(colTotal.SumLevels, "1", false)))
                        tempLastRow = (short)startRow;

                    {
                        ref DataCell cell = ref TempData[i];
                        ref int argrow = ref startRow;
                        int zrow = tempLastRow;
                        string levelText = Conversions.ToString(totalLevel);
                        short summingCol = Conversions.ToShort(colTotal.SummingCol);
                        short hiddenCol = Conversions.ToShort(colTotal.HiddenCol);
                        string formula = m_ExcelRep.GetSubTotalFormula(ref argrow, ref zrow, ref levelText, ref summingCol, ref hiddenCol);
                        colTotal.HiddenCol = hiddenCol;
                        colTotal.SummingCol = summingCol;
                        tempLastRow = (short)zrow;
                        cell.data = formula;
                    }
                    // When SumDivisor and SumDivider letters are set, the sum is replaced by a
                    // percentage of two columns in the row after the summed range. Letters become
                    // 0-based indexes by subtracting 65, so F is 5 and H is 7.
                    if (Conversions.ToBoolean(Operators.AndObject(Operators.ConditionalCompareObjectNotEqual(colTotal.SumDivisor, string.Empty, false), Operators.ConditionalCompareObjectNotEqual(colTotal.SumDivider, string.Empty, false))))
                    {
                        tempLastCol = (short)(Strings.Asc((string)Conversions.ToString(colTotal.SumDivisor)) - 65);

                        tempFirstCol = (short)(Strings.Asc((string)Conversions.ToString(colTotal.SumDivider)) - 65);

                        int precentRow = tempLastRow + 1;
                        TempData[i].data = m_ExcelRep.GetSubTotalFormulaPrecentage(ref precentRow, ref tempFirstCol, ref tempLastCol);

                    }

                    TempData[i].IsFormula = true;
                }

                // Total Line 2
                tempFirstCol = i;
                // Label cells follow the formula cells, each placed one column left of its summing
                // column.
                tempLastCol = (short)(i + m_ColTotals.Count - 1);

                for (i = tempFirstCol; i <= tempLastCol; i++)
                {
                    dynamic colTotal = m_ColTotals[i - tempFirstCol + 1];
                    TempData[i].col = Conversions.ToShort(Operators.SubtractObject(colTotal.SummingCol, 1));
                    // Only the label beside the first total column gets text: the node's header
                    // attribute, or failing that, the attribute named by the group's header field.
                    if (Conversions.ToBoolean(Operators.ConditionalCompareObjectEqual(colTotal.SummingCol, m_ExcelRep.FirstTotalCol, false)))
                    {
                        {
                            ref DataCell cell = ref TempData[i];
                            string groupName = oGroup.m_Name;
                            cell.data = Strings.Trim(GetNodeAttr(ref oNode, "header")) != "" ? Strings.Trim(GetNodeAttr(ref oNode, "header")) : Strings.Trim(GetNodeAttr(ref oNode, GetGroupHeader(ref groupName)));
                        }
                    }

                    // A label reading materials in any case, or an empty label, is replaced by the
                    // total's MaterialsHeaderName when that is set.
                    if (TempData[i].data != null)
                        if (Conversions.ToBoolean(TempData[i].data != null & TempData[i].data.Trim().ToLower().Equals("materials") & colTotal.MaterialsHeaderName.ToString() != ""))
                            TempData[i].data = colTotal.MaterialsHeaderName.ToString();

                    if (Conversions.ToBoolean(string.IsNullOrEmpty(TempData[i].data) & (colTotal.MaterialsHeaderName.ToString() != "")))
                        TempData[i].data = colTotal.MaterialsHeaderName.ToString();

                    TempData[i].IsFormula = false;

                    // On sheet-break groups, the first label gets the currency postfix unless that
                    // total hides it: Rack 1 with USD gives Rack 1(USD).
                    if (Conversions.ToBoolean(((Strings.Trim(m_TotalPostfix) != "") & oGroup.m_bSheetBreak) & (Operators.ConditionalCompareObjectEqual(colTotal.SummingCol, m_ExcelRep.FirstTotalCol, false)) & colTotal.HideTotalCurrency.Equals(false)))
                        TempData[i].data = TempData[i].data + "(" + m_TotalPostfix + ")";
                }

                i = (short)(i + 1); // Blank this will keep original Header in mem in PrintDatarow

                // The level cell holds Conversion.Str(totalLevel - 1), so level 2 writes " 1" with
                // VB's leading sign space.
                TempData[i].col = 78;
                TempData[i].data = Conversion.Str(totalLevel - 1);
                TempData[i].IsFormula = false;

                i = (short)(i + 1);
                tempFirstCol = i;
                tempLastCol = (short)(i + m_ColTotals.Count - 1);

                // Total Row 3
                j = 79;
                // Only sheet-break groups add the saved project sums, one per total, in columns
                // 79, 80 and onward.
                if (oGroup.m_bSheetBreak)
                    for (i = tempFirstCol; i <= tempLastCol; i++)
                    {
                        dynamic colTotal = m_ColTotals[i - tempFirstCol + 1];
                        TempData[i].col = j;
                        tempFormula = Conversions.ToString(colTotal.ProjetSumming);
                        short summingCol = Conversions.ToShort(colTotal.SummingCol);
                        TempData[i].data = m_ExcelRep.GetSavedProjTotal(ref tempFormula, ref j, ref summingCol);
                        colTotal.SummingCol = summingCol;
                        colTotal.ProjetSumming = tempFormula;
                        TempData[i].IsFormula = true;

                        j = (short)(j + 1);
                    }

                string rowName = oGroup.m_Name + ".total";
                short rowIndent = 0;
                bool rowFlag1 = true;
                bool rowFlag2 = false;
                functionReturnValue = m_ExcelRep.PrintDataRow(ref TempData, ref rowName, ref rowIndent, ref rowFlag1, ref rowFlag2);

                functionReturnValue = tempBool;
            }
            catch (Exception err)
            {
                functionReturnValue = false;
            }

            return functionReturnValue;
        }

        /// <summary>
        /// Chooses which field names the group's total label when the node has no header. Chassis
        /// tries modelName, instanceName, then modelCatalogNum; vendor uses vendorName;
        /// externalCategory uses category; any other group uses the first report field. A missing
        /// choice also falls back to the first field, and any exception gives an empty string.
        /// </summary>
        private string GetGroupHeader(ref string GroupName)
        {
            string functionReturnValue = default(string);
            string tmp;

            try
            {
                switch (GroupName ?? "")
                {
                    case "chassis":
                        {
                            tmp = GetField("modelName");
                            if (tmp == "")
                                tmp = GetField("instanceName");
                            if (tmp == "")
                                tmp = GetField("modelCatalogNum");
                            break;
                        }

                    case "vendor":
                        {
                            tmp = GetField("vendorName");
                            break;
                        }

                    case "externalCategory":
                        {
                            tmp = GetField("category");
                            break;
                        }

                    default:
                        {
                            tmp = Conversions.ToString(((bomField)m_ColFields[1]).m_Name);
                            break;
                        }
                }


                if (tmp == "")
                    tmp = Conversions.ToString(((bomField)m_ColFields[1]).m_Name);

                functionReturnValue = tmp;


            }
            catch (Exception err)
            {
                functionReturnValue = "";
            }


            return functionReturnValue;
        }

        /// <summary>
        /// Returns the name of the field stored under the key FieldName, or an empty string when
        /// the key is absent or the lookup throws; GetGroupHeader uses it to test which header
        /// fields the report has.
        /// </summary>
        private string GetField(string FieldName)
        {
            string functionReturnValue = default(string);
            string tmp;
            try
            {
                if (m_ColFields.Contains(FieldName))
                {
                    tmp = Conversions.ToString(((bomField)m_ColFields[FieldName]).m_Name);

                    functionReturnValue = tmp;
                    return functionReturnValue;
                }

                functionReturnValue = "";
            }
            catch (Exception err)
            {
                functionReturnValue = "";
            }

            return functionReturnValue;
        }

        /// <summary>
        /// Prints the project total row, with one formula cell per total column and a label cell,
        /// under the project.total style, followed by the two VAT rows when the first total defines
        /// TotalVat. The label sits one column left of the first total column and holds the
        /// template's project total tag, plus the currency postfix in brackets unless the first
        /// total hides currency.
        /// </summary>
        private bool PrintProjectTotals()
        {
            bool functionReturnValue = default(bool);
            int i;
            DataCell[] TempData;
            short ObjArrSize;

            ObjArrSize = (short)(m_ColTotals.Count + 1);
            TempData = new DataCell[ObjArrSize + 1];

            for (i = 0; i <= m_ColTotals.Count - 1; i++)
            {
                dynamic colTotal = m_ColTotals[i + 1];
                short summingCol = Conversions.ToShort(colTotal.SummingCol);
                TempData[i].col = summingCol;

                // Without sheet breaks in use, and with the level column present, each total sums
                // its column only where column CA equals "0": for column F this gives
                // =SUMIF(CA:CA,"0",F:F).
                if ((!m_ExcelRep.HasSheetBreak | !m_ExcelRep.SheetBreakUsed) & m_ExcelRep.HasTotal)
                {
                    TempData[i].data = "=" + Strings.Trim("SUMIF(CA:CA,\"0\"," + m_ExcelRep.GetColumnChar(ref summingCol) + ":" + m_ExcelRep.GetColumnChar(ref summingCol) + ")");
                    colTotal.SummingCol = summingCol;
                }
                else if (Conversions.ToBoolean(Operators.ConditionalCompareObjectEqual(colTotal.ProjetSumming, "", false)))
                {
                    // Without a saved project sum, the whole table range is summed: =SUM(F10:F40)
                    // for FirstTableRow 10 and LastTableRow 40.
                    TempData[i].data = "=SUM(" + m_ExcelRep.GetColumnChar(ref summingCol) + Conversions.ToString((int)m_ExcelRep.FirstTableRow) + ":" + m_ExcelRep.GetColumnChar(ref summingCol) + Conversions.ToString((int)m_ExcelRep.LastTableRow) + ")";
                    colTotal.SummingCol = summingCol;
                }
                else
                {
                    // Otherwise the sum saved while sheet breaks were printed becomes the formula.
                    TempData[i].data = Conversions.ToString(Operators.ConcatenateObject("=", colTotal.ProjetSumming));
                }

                TempData[i].IsFormula = true;
            }

            // After the loop, i equals the number of totals, so the label takes the slot right
            // after the formula cells.
            TempData[i].col = (short)(m_ExcelRep.FirstTotalCol - 1);
            TempData[i].data = m_sProjTotalTag;
            TempData[i].IsFormula = false;

            if (Conversions.ToBoolean((Strings.Trim(m_TotalPostfix) != "") & ((dynamic)m_ColTotals[0 + 1]).HideTotalCurrency.Equals(false)))
                TempData[i].data = TempData[i].data + "(" + m_TotalPostfix + ")";

            string rowName = "project.total";
            short rowIndent = 0;
            bool rowFlag1 = true;
            bool rowFlag2 = false;
            functionReturnValue = m_ExcelRep.PrintDataRow(ref TempData, ref rowName, ref rowIndent, ref rowFlag1, ref rowFlag2);

            if (Conversions.ToBoolean(Operators.ConditionalCompareObjectNotEqual(((dynamic)m_ColTotals[0 + 1]).TotalVat, string.Empty, false)))
            {
                PrintTotalVAT(ref TempData, ObjArrSize);
            }

            return functionReturnValue;
        }

        /// <summary>
        /// Adds two rows under the project total, both starting from a copy of its cells. vat.total
        /// shows the first total's TotalVat rate, upper-cased, with the label VAT in the second
        /// cell. TotalVat.total multiplies the first total's formula by one plus that rate and is
        /// labelled with VatHeader.
        /// </summary>
        private System.Object PrintTotalVAT(ref DataCell[] TotalData, short intArraySize)
        {
            System.Object functionReturnValue = default(System.Object);
            bool tempBool;
            string rowName;
            short rowIndent;
            bool rowFlag1;
            bool rowFlag2;

            var TempData = new DataCell[intArraySize + 1];

            //Printing VAT rate row
            TempData = (DataCell[])TotalData.Clone();
            TempData[0].data = ((dynamic)m_ColTotals[0 + 1]).TotalVat.ToString().ToUpper();

            TempData[0].IsFormula = false;

            TempData[1].data = "VAT";
            TempData[1].MergedCells = 1;
            rowName = "vat.total";
            rowIndent = 0;
            rowFlag1 = true;
            rowFlag2 = false;
            tempBool = m_ExcelRep.PrintDataRow(ref TempData, ref rowName, ref rowIndent, ref rowFlag1, ref rowFlag2);


            //Printing Total Vat
            var TempIndex = new DataCell[intArraySize + 1];
            TempIndex = (DataCell[])TempData.Clone();
            // For a total of =SUM(F10:F40) and a rate of 0.17, this gives =SUM(F10:F40)*(1+0.17).
            TempIndex[0].data = TotalData[0].data.ToString() + "*(1+" + TempData[0].data.ToString() + ")";
            TempIndex[0].IsFormula = true;
            m_ExcelRep.m_ActiveWorkbook.CalculateFormula();
            TempIndex[1].data = ((dynamic)m_ColTotals[0 + 1]).VatHeader.ToString();
            TempIndex[1].MergedCells = 1;

            rowName = "TotalVat.total";
            rowIndent = 0;
            rowFlag1 = true;
            rowFlag2 = false;
            tempBool = m_ExcelRep.PrintDataRow(ref TempIndex, ref rowName, ref rowIndent, ref rowFlag1, ref rowFlag2);

            return functionReturnValue;
        }

        /// <summary>
        /// Classifies the sections and returns 0 when the report has content, 1000 when it is
        /// empty, or 1001 as soon as a nodeList lacks a type. BOM is matched in any case, while
        /// discounts and edit must match exactly; those two also set EditMode and MapperPath.
        /// </summary>
        private int AnalizeXML()
        {
            int functionReturnValue = default(int);
            MSXML2.IXMLDOMNodeList NodeList;
            MSXML2.IXMLDOMAttribute attribute;
            MSXML2.IXMLDOMNode tempNode;
            bool hasBOM = false;
            bool hasChild;
            bool hasDiscounts = false;
            hasChild = false;
            bool hasPricesChild = false;
            short i;
            NodeList = m_xmlDoc.selectNodes("*/body/nodeList");

            for (i = 0; i <= NodeList.length - 1; i++)
            {
                attribute = (MSXML2.IXMLDOMAttribute)NodeList[i].attributes.getNamedItem("type");
                if (attribute != null)
                {
                    if (Strings.UCase(Conversions.ToString(attribute.nodeValue)) == "BOM")
                    {
                        hasBOM = true;
                        // Both child checks test NodeList[0], the first nodeList, whichever
                        // section matched.
                        if (NodeList[0].hasChildNodes())
                            hasChild = true;
                    }

                    if (Conversions.ToBoolean(Operators.OrObject(Operators.CompareObjectEqual(attribute.nodeValue, "discounts", false), Operators.CompareObjectEqual(attribute.nodeValue, "edit", false))))
                    {
                        hasDiscounts = true;
                        if (NodeList[0].hasChildNodes())
                            hasPricesChild = true;

                        m_ExcelRep.EditMode = Operators.ConditionalCompareObjectEqual(attribute.nodeValue, "edit", false);
                        tempNode = NodeList[i];
                        m_ExcelRep.MapperPath = GetNodeAttr(ref tempNode, "mapperPath");
                    }
                }
                else

                {
                    functionReturnValue = 1001;
                    return functionReturnValue;
                }
            }

            // A BOM section makes content depend on hasChild; with only discounts or edit sections
            // it depends on hasPricesChild; a report with neither kind is empty (1000).
            if (hasBOM & hasDiscounts)
                if (hasChild == false)
                    functionReturnValue = 1000;
                else
                    functionReturnValue = 0;
            else if (hasBOM == false & hasDiscounts)
                if (hasPricesChild == false)
                    functionReturnValue = 1000;
                else
                    functionReturnValue = 0;
            else if (hasBOM & hasDiscounts == false)
            {
                if (hasChild == false)
                    functionReturnValue = 1000;
                else
                    functionReturnValue = 0;
            }

            else
            {
                functionReturnValue = 1000;
            }

            attribute = null;
            NodeList = null;
            return functionReturnValue;
        }

        private bool IsLineWithoutChildren(ref MSXML2.IXMLDOMNode oNode, ref bomGroup oGroup)
        {
            if (!oNode.hasChildNodes() & oGroup.IsLineItem())
                return true;
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Turns a raw attribute into cell text by field name. quantity keeps only numeric text,
        /// judged by VB IsNumeric, and otherwise becomes "0". AUTOINCR always becomes an empty
        /// string. AUTOINCRLINEITEM takes the running m_Count and advances it, so three numbered
        /// lines get 1, 2 and 3, and numbering continues across sections. Every other field is
        /// returned unchanged.
        /// </summary>
        private string NormalizeNumericFields(ref string val_Renamed, string FieldName)
        {
            string functionReturnValue = default(string);
            functionReturnValue = "";

            switch (FieldName ?? "")
            {
                case "quantity":
                    {
                        functionReturnValue = Conversions.ToString(Interaction.IIf(Versioned.IsNumeric(val_Renamed), val_Renamed, "0"));
                        break;
                    }

                case "AUTOINCR":
                    {
                        break;
                    }

                case "AUTOINCRLINEITEM":
                    {
                        functionReturnValue = m_Count.ToString();
                        m_Count = m_Count + 1;
                        break;
                    }

                default:
                    {
                        functionReturnValue = val_Renamed;
                        break;
                    }
            }

            return functionReturnValue;
        }

        /// <summary>
        /// Marks a cell read-only only for the editable discount column: discount in a report
        /// section that has a discount editor, and actualDiscount in a discounts section. Every
        /// other field, and every field in other section setups, stays writable.
        /// </summary>
        private bool GetReadOnlyField(string val_Renamed, string FieldName)
        {
            if (m_SectionType == mdlConstants.SectionType.report & m_HasDiscountEditor)
            {
                if (FieldName != "discount")
                {
                    return false;
                }
            }
            else if (m_SectionType == mdlConstants.SectionType.Discount)
            {
                if (FieldName != "actualDiscount")
                {
                    return false;
                }
            }
            else
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// A cell gets a lookup list when it is useProjectDiscount in a discounts section, or when
        /// the field has non-blank lookup values in any section; &amp; binds tighter than |, so the
        /// values test stands on its own.
        /// </summary>
        private bool GetLookupField(string FieldName, string OptionalValues)
        {
            if (m_SectionType == mdlConstants.SectionType.Discount & FieldName == "useProjectDiscount" | Strings.Trim(OptionalValues) != "")
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Tells the Excel interface where the editor's key cells are. Column numbers are the
        /// 1-based field position plus one, so modelCatalogNum in second place gives "3", and a
        /// missing field gives -1 + 1 = "0". The project discount row comes from the template's
        /// ProjectDiscount header position, and HasEditor is evaluated again.
        /// </summary>
        private void SetEditorProperties()
        {
            m_ExcelRep.HeaderRow = Conversions.ToString(m_ExcelRep.m_firstTableRow);

            m_ExcelRep.CatNumCol = Conversions.ToString(GetItemIndex(ref m_ColFields, "modelCatalogNum") + 1);

            m_ExcelRep.DiscountCol = Conversions.ToString(GetItemIndex(ref m_ColFields, "Discount") + 1);

            m_ExcelRep.ProjDiscountRow = Conversions.ToString(((dynamic)m_ExcelRep.m_colHeadersDefinedPos["ProjectDiscount"]).m_Row);

            m_ExcelRep.UseProjDiscountCol = Conversions.ToString(GetItemIndex(ref m_ColFields, "UseProjectDiscount") + 1);

            m_ExcelRep.HasEditor = HasEditor();
        }

        /// <summary>
        /// Returns the 1-based position of the first field whose name matches ItemName without
        /// regard to case, or -1 when none does; price1 and PRICE1 find the same field.
        /// </summary>
        private short GetItemIndex(ref Collection col, Object ItemName)
        {
            short functionReturnValue = default(short);
            short i;
            functionReturnValue = -1;

            for (i = 1; i <= col.Count; i++)
            {

                if (Strings.UCase(((bomField)col[(int)i]).m_Name) == Strings.UCase(Conversions.ToString(ItemName)))
                {
                    functionReturnValue = i;
                    break;
                }
            }

            return functionReturnValue;
        }

        public int CountNodes()
        {
            int functionReturnValue = default(int);
            string NodeSpec;
            MSXML2.IXMLDOMNodeList NodeList;

            NodeSpec = "*/body/*";


            NodeList = m_xmlDoc.selectNodes(NodeSpec);

            while (NodeList.length > 0)
            {
                functionReturnValue = functionReturnValue + NodeList.length;
                NodeSpec = NodeSpec + "/*";
                NodeList = m_xmlDoc.selectNodes(NodeSpec);
            }

            NodeList = null;

            return functionReturnValue;
        }
    }
}
