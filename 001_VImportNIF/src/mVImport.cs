/*
 * Imports a NIF database, opened through DAO, into a Visio document; this part holds the shared
 * state and the helper routines for that work. Sub-drawings and pages are tracked in
 * two-dimensional lookup arrays whose entries start at column 1. CreateFullPathDrawingsArray fills
 * aSubDrawingsArray, and the name and ID lookups then scan it linearly, returning 0 or an empty
 * string on a miss. Other helpers turn NIF values into Visio settings: constraint layers and layer
 * membership, line patterns, arrow styles, colours, fonts, page sizes and label text blocks, plus
 * shape images written from the Shapes table to temp files. ChasisHandle drives grouping by
 * selecting each parent shape, letting GroupComponents add its children through DevMap, then
 * grouping the selection. Many helpers catch every exception, clear the VB error state and return
 * their default value.
 */
using System;
using System.Collections.Generic;
using Microsoft.Office.Interop.Visio;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using Recordset = Microsoft.Office.Interop.Access.Dao.Recordset;
using RecordsetTypeEnum = Microsoft.Office.Interop.Access.Dao.RecordsetTypeEnum;
using RecordsetOptionEnum = Microsoft.Office.Interop.Access.Dao.RecordsetOptionEnum;
using ImportNIF;

namespace VImportNIF
{
    internal static partial class mVImport
    {

        // -- Constants for array aSubDrawingsArray
        private const short DRW_INX_ORIGINAL_NAME = 1;
        /// <summary>
        /// Row indices into aSubDrawingsArray, where each column from 1 upward describes one
        /// sub-drawing; CreateFullPathDrawingsArray sizes the first dimension 0 to 5, so row 0 is
        /// never filled and it leaves the DRW_INX_CHANGED_NAME row empty.
        /// </summary>
        private const short DRW_INX_CHANGED_NAME = 2;
        private const short DRW_INX_ORIGINAL_FULL_PATH = 3;
        private const short DRW_INX_ID = 4;
        private const short DRW_INX_PARENT_ID = 5;
        /// <summary>
        /// Page renaming table read by GetChangedPageNameByPageName: per column from 1, row
        /// PAGE_INX_ORIGINAL_NAME holds a page's original name and row PAGE_INX_CHANGED_NAME its
        /// replacement.
        /// </summary>
        private static object[,] aPagesNewNames = default;

        // -- Constants for array aPagesNewNames
        private const short PAGE_INX_ORIGINAL_NAME = 1;
        private const short PAGE_INX_CHANGED_NAME = 2;
        private const short PAGE_INX_ID = 3;

        /// <summary>
        /// Page size table for PagesReSize: per column from 1, row PAGES_NAME holds a page name and
        /// rows PAGES_WIDTH and PAGES_HEIGHT values convertible to doubles in Visio internal units.
        /// </summary>
        private static object[,] aPagesNames = default;

        private const short PAGES_NAME = 1;
        private const short PAGES_WIDTH = 2;
        private const short PAGES_HEIGHT = 3;

        private const short LINK_HEIGHT1 = 4;
        private const double LINK_HEIGHT2 = 1.4d;
        private const int visPasteRTF = 65537;
        private const string DRAWING_SHORTCUT_CAPTION = "DrawingShortcut";
        /// <summary>
        /// Both ratios are 1, matching PixelsToTwipsX and PixelsToTwipsY, which return their
        /// argument unchanged.
        /// </summary>
        public const int TwipsPerPixelX = 1;
        public const int TwipsPerPixelY = 1;
        private static Collection linksObjects = new Collection();
        /// <summary>
        /// AddLabel appends each label rectangle here once AnalyzeText has processed it.
        /// </summary>
        private static Collection LabelObjMap = new Collection();
        /// <summary>
        /// Visio application whose ActivePage, ActiveWindow, ActiveDocument and Version the helpers
        /// below use; it must be set before any of them run.
        /// </summary>
        public static Application appObj;
        public static Documents DocsObj;
        public static Document DocObj;
        /// <summary>
        /// Pages of the target document; PagesReSize indexes it from 1 and Get_Page adds to it.
        /// </summary>
        public static Pages PagsObj;
        private static Document oConnectorsStencil;
        private static Master oMasterLightStencil;
        private static Window vWindow;
        /// <summary>
        /// Stencil whose masters GetMasterNameByPromt searches by prompt.
        /// </summary>
        private static Document StenObj;
        private static Page pagObj;
        /// <summary>
        /// Total page count, shown in the grouping progress text.
        /// </summary>
        private static short iPagesCount = default;

        /// <summary>
        /// Open NIF database; the lookups below query its Constraints, Drawings and Devices tables
        /// directly.
        /// </summary>
        private static Microsoft.Office.Interop.Access.Dao.Database NIFDB = default;
        private static Microsoft.Office.Interop.Access.Dao.Recordset NIFDevices = default;
        private static Microsoft.Office.Interop.Access.Dao.Recordset NIFLibDevices = default;
        private static Microsoft.Office.Interop.Access.Dao.Recordset NIFLinks = default;
        private static Microsoft.Office.Interop.Access.Dao.Recordset NIFDrawings = default;
        private static Microsoft.Office.Interop.Access.Dao.Recordset NIFAttributes = default;
        /// <summary>
        /// Shapes table recordset that GetShape rewinds and scans for an image blob by Shape ID.
        /// </summary>
        private static Microsoft.Office.Interop.Access.Dao.Recordset NIFShapes = default;

        private static Microsoft.Office.Interop.Access.Dao.Recordset NIFLinkPositions = default;
        public static string NIFPath;
        private static string ProjName = default;
        public static string VSDPath;
        /// <summary>
        /// Output of GetShape: the image file path for the last shape it found.
        /// </summary>
        public static string ShapeFile;
        public static short ShapeCount;
        public static double PageHeight;
        public static short IterationCount;
        public static int ProjectTime;
        private static int DeviceNumber = default;
        private static double[] SpecialLinkPos = default;
        public static int hndMetaFile = default;
        /// <summary>
        /// Maps a device ID, as a string key, to the Visio shape drawn for it; GroupComponents
        /// reads parent and child shapes from it.
        /// </summary>
        public static Collection DevMap = default;

        public static short alertRsp;
        private static int visHand;
        private static object ret;
        public static bool bSaveNIF;
        public static bool bVisioClosed;
        private static bool HaveCommLink;
        public static bool bCloseAfterFinish;

        public static string gVersion;
        /// <summary>
        /// When true, GetShape first looks for a ready-made EMF in a NIFPictures folder under the
        /// export path.
        /// </summary>
        private static bool bComeFromExport;
        /// <summary>
        /// Set by GetShape to the export NIFPictures folder once that folder is found.
        /// </summary>
        private static string sPicturesFolder;
        private static string[,] aSubDrawingsArray = default;
        /// <summary>
        /// Object-typed counter that Get_Page uses as its loop variable; being static, it keeps its
        /// last value between calls.
        /// </summary>
        private static object i = default;
        /// <summary>
        /// Maps a constraint layer name to its zero-based row position; AnalyzeConstraints fills it
        /// and AssociateShapeToConstraints reads it. Nothing here clears it, so a name keeps the
        /// position from the first page that defined it.
        /// </summary>
        private static Dictionary<string, int> constraintDictionary = new Dictionary<string, int>();

        /// <summary>
        /// Identity conversion, consistent with TwipsPerPixelX being 1.
        /// </summary>
        public static int PixelsToTwipsX(int arg)
        {
            return arg;
        }

        public static int PixelsToTwipsY(int arg)
        {
            return arg;
        }

        private static void PagesReSize()
        {
            short i, j;
            // Walks positions 1 to the number of size entries, so PagsObj must hold at least that
            // many pages; each page is matched to its size entry by name, not by position.
            short loopTo = (short)Information.UBound(aPagesNames, 2);
            for (i = 1; i <= loopTo; i++)
            {
                pagObj = PagsObj[i];
                var pPageName = pagObj.Name;
                j = SearchPageElmIndexByName(ref pPageName);
                if (j > 0)
                {
                    // ResultIU writes in internal units (inches), so the stored widths and heights
                    // are taken as inches.
                    pagObj.PageSheet.get_CellsU("PageWidth").ResultIU = Conversions.ToDouble(aPagesNames[PAGES_WIDTH, j]);
                    pagObj.PageSheet.get_CellsU("PageHeight").ResultIU = Conversions.ToDouble(aPagesNames[PAGES_HEIGHT, j]);
                }
            }
        }

        /// <summary>
        /// Linear, case-sensitive search of the PAGES_NAME row that returns the first matching
        /// column, or 0 when no entry matches; with Main and Rack in columns 1 and 2, Rack gives 2
        /// and rack gives 0.
        /// </summary>
        private static short SearchPageElmIndexByName(ref string pPageName)
        {
            short SearchPageElmIndexByNameRet = default;
            short i;
            short loopTo = (short)Information.UBound(aPagesNames, 2);
            checked
            {
                for (i = 1; i <= loopTo; i++)
                {
                    if (Conversions.ToBoolean(Operators.ConditionalCompareObjectEqual(aPagesNames[PAGES_NAME, i], pPageName, false)))
                    {
                        SearchPageElmIndexByNameRet = i;
                        break;
                    }
                }
                return SearchPageElmIndexByNameRet;
            }
        }

        /// <summary>
        /// Reports whether a field can be read on the current record: any exception from the Fields
        /// lookup or the string conversion counts as absent, and the VB error state is cleared so
        /// callers see no pending Err.
        /// </summary>
        public static bool FieldExist(ref Recordset rsDevices, ref string FieldName)
        {
            bool FieldExistRet = default;
            ProjectData.ClearProjectError();
            try
            {
                object tempval;
                tempval = Conversions.ToString(rsDevices.Fields[FieldName].Value);
                FieldExistRet = true;
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                FieldExistRet = false;
                ProjectData.ClearProjectError();
            }
            return FieldExistRet;
        }

        /// <summary>
        /// Creates one layer on the page for each Constraints row whose Parent ID is the drawing
        /// ID, copying its visible and printable settings, and numbers the rows from 0 in read
        /// order. With rows Power then Data, Power gets 0 and Data gets 1;
        /// AssociateShapeToConstraints later writes these row positions into LayerMember.
        /// </summary>
        private static void AnalyzeConstraints(ref Page pPagObj, short pdrawingid)
        {
            var layerIndex = 0;
            var constraintLayers = NIFDB.OpenRecordset("SELECT * FROM Constraints WHERE [Parent ID]=" + Conversions.ToString(pdrawingid), RecordsetTypeEnum.dbOpenSnapshot, RecordsetOptionEnum.dbReadOnly, Type.Missing);
            var constraintLayer = constraintLayers;
            // setup the layers for the page
            while (!constraintLayer.EOF)
            {
                // The Visible and Printable field texts go straight into FormulaU, so each must be
                // a valid Visio formula such as 0 or 1.
                Layer oVSOLayer;
                // Create the new constraints layer - confirm if exists.
                oVSOLayer = pPagObj.Layers.Add(Conversions.ToString(constraintLayer.Fields["Constraint Name"].Value));
                // Visible
                oVSOLayer[(short)VisCellIndices.visLayerVisible].FormulaU = Conversions.ToString(constraintLayer.Fields["Constraint Visible"].Value);
                // Printable
                oVSOLayer[(short)VisCellIndices.visLayerPrint].FormulaU = Conversions.ToString(constraintLayer.Fields["Constraint Printable"].Value);
                // record an index to the object in a visio drawing page
                if (!constraintDictionary.ContainsKey(oVSOLayer.Name))
                    constraintDictionary.Add(oVSOLayer.Name, layerIndex);
                // The position advances for every row, including a duplicate name that was not
                // added to the dictionary, so later rows keep their read-order positions.
                checked
                {
                    layerIndex += 1;
                    constraintLayer.MoveNext();
                }
            }
            // constraintLayer only aliases the recordset; the original reference is the one closed
            // through mUtils.
            constraintLayer = null;
            mUtils.CloseRecordset(ref constraintLayers);
        }

        /// <summary>
        /// Passes an image file through Visio: the bytes are copied unchanged to a temp file named
        /// image.emf, imported onto the active page, exported as fixed.emf, and the imported shape
        /// is deleted. Returns the fixed.emf path, or null when Import yields nothing. Both temp
        /// names are fixed, so each call overwrites the previous call's files and the caller must
        /// use the result before calling again.
        /// </summary>
        private static string FixImage(ref string imagePath)
        {
            // wmf or emf open correctly in Visio
            // ico or bmp do not
            object imageBits = VImportNIF.My.MyProject.Computer.FileSystem.ReadAllBytes(imagePath);
            var tmpFilenamePath = "" + System.IO.Path.GetTempPath() + "image.emf";
            // write out the raw bytes of the image to a temp file
            object BinaryFileWriter = new System.IO.BinaryWriter(System.IO.File.Open(Conversions.ToString(tmpFilenamePath), System.IO.FileMode.Create));
            // Write and Close are called late-bound on the BinaryWriter; a byte array is written
            // raw, with no length prefix.
            NewLateBinding.LateCall(BinaryFileWriter, null, "Write", new object[] { imageBits }, null, null, new bool[] { true }, true);
            NewLateBinding.LateCall(BinaryFileWriter, null, "Close", new object[] { }, null, null, null, true);

            // now fix up the image by importing it and saving it as a new image
            var hi_yield = appObj.ActivePage;
            // Import is called late-bound on the active page, so a page must be active, and the
            // imported shape sits there until the Delete below.
            var o = NewLateBinding.LateGet(hi_yield, null, "Import", new object[] { tmpFilenamePath }, null, null, new bool[] { true });
            // if we got a blank image Visio will throw an exception on these commands
            if (o is null)
            {
                return null;
            }
            // now export the image as a "fixed" file
            var tmpFilenamePath3 = "" + System.IO.Path.GetTempPath() + "fixed.emf";
            NewLateBinding.LateCall(o, null, "Export", new object[] { tmpFilenamePath3 }, null, null, new bool[] { true }, true);
            // delete the import
            NewLateBinding.LateCall(o, null, "Delete", new object[] { }, null, null, null, true);
            return Conversions.ToString(tmpFilenamePath3);
        }

        /// <summary>
        /// Writes the shape's layer membership from constraint names: each name becomes its
        /// dictionary position, and the entries are joined with semicolons inside quotes. With
        /// Power=0 and Data=1, the names Power, Other, Data give "0;;1", because the separator is
        /// added before an unknown name is skipped. A null array leaves the shape untouched, and an
        /// empty array writes an empty string.
        /// </summary>
        private static void AssociateShapeToConstraints(ref Shape pShape, ref Array pConstraints)
        {
            // associate the shape to a valid constraints, otherwise leave it alone
            if (pConstraints == null)
            {
                return;
            }
            string constraintName, constraintFormula;
            constraintFormula = "\"";
            var firstEntry = true;

            foreach (var constraintName2 in pConstraints)
            {
                constraintName = Conversions.ToString(constraintName2);
                if (!firstEntry)
                {
                    constraintFormula += ";";
                }
                else
                {
                    firstEntry = false;
                }
                if (!string.IsNullOrEmpty(constraintName) & constraintDictionary.ContainsKey(constraintName))
                    constraintFormula += constraintDictionary[constraintName].ToString();
            }

            constraintFormula += "\"";
            // finish up string
            pShape.get_CellsSRC((short)VisSectionIndices.visSectionObject, (short)VisRowIndices.visRowLayerMem, (short)VisCellIndices.visLayerMember).FormulaForceU = constraintFormula;
        }

        /// <summary>
        /// Resolves the page name a device points to. For a sub-drawing, the device name and
        /// drawing ID are first turned into a full path, and that path into its changed or original
        /// page name. For other devices, the name is tried as a full path and, failing that, looked
        /// up in the original-name row of aPagesNewNames to get its changed name. When nothing
        /// matches, the device name itself is returned; an exception returns an empty string.
        /// </summary>
        private static string GetPageNameByType(mUtils.eDeviceTypes pDeviceType, short pdrawingid, string pDeviceName)
        {
            string GetPageNameByTypeRet = default;
            ProjectData.ClearProjectError();
            try
            {
                GetPageNameByTypeRet = "";
                string PageName;
                short WhatToSearchIndex;
                if (pDeviceType == mUtils.eDeviceTypes.DeviceTypeSubDrawing)
                {
                    PageName = GetPageFullPathByName(ref pDeviceName, ref pdrawingid);
                    if (Operators.CompareString(PageName, "", false) != 0)
                        PageName = GetPageNameByFullPath(ref PageName);
                }
                else
                {
                    PageName = GetPageNameByFullPath(ref pDeviceName);
                    if (Operators.CompareString(PageName, "", false) == 0)
                    {
                        // Index 1 selects the PAGE_INX_ORIGINAL_NAME row.
                        WhatToSearchIndex = 1;
                        var GetChangedPageNameByPageNameRet = GetChangedPageNameByPageName(ref pDeviceName, ref pdrawingid, ref WhatToSearchIndex);
                        if (GetChangedPageNameByPageNameRet > 0)
                            PageName = Conversions.ToString(aPagesNewNames[PAGE_INX_CHANGED_NAME, GetChangedPageNameByPageNameRet]);
                    }
                }
                // A device named Rack with no entry in either table comes back as Rack.
                PageName = Conversions.ToString(Interaction.IIf(Operators.CompareString(PageName, "", false) == 0, pDeviceName, PageName));
                GetPageNameByTypeRet = PageName;
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                ProjectData.ClearProjectError();
            }
            return GetPageNameByTypeRet;
        }

        /// <summary>
        /// Groups each parent shape with its child components. pShapesArray is two-dimensional: row
        /// 1 holds the parent Shape, row 2 its device ID and row 3 a Page, with one entry per
        /// column from 1. For each entry, LockGroup and LockSelect are forced to 0, the selection
        /// is reset to that shape, GroupComponents adds its children and the selection is grouped.
        /// Any exception silently skips the remaining entries.
        /// </summary>
        private static void ChasisHandle(ref short pdrawingid, ref object pShapesArray)
        {
            ProjectData.ClearProjectError();
            int i, j;
            Shape pShape;
            Page pParentPageObj;
            try
            {
                VImportNIF.My.MyProject.Forms.fProgBar.lblTaskDesc.Text = "Grouping components shapes of page " + Conversions.ToString(pdrawingid) + " of " + Conversions.ToString(iPagesCount) + ":";
                i = Information.UBound((Array)pShapesArray, 2);
                // With no entries the Maximum would be 0, so 1 is used instead; the loop then runs
                // no times.
                VImportNIF.My.MyProject.Forms.fProgBar.ProgBarShapes.Maximum = Conversions.ToInteger(Interaction.IIf(i == 0, 1, i));
                int loopTo = Information.UBound((Array)pShapesArray, 2);
                checked
                {
                    for (i = 1; i <= loopTo; i++)
                    {
                        VImportNIF.My.MyProject.Forms.fProgBar.ProgBarShapes.Value = i;
                        // DoEvents lets the progress form repaint during the long loop.
                        System.Windows.Forms.Application.DoEvents();
                        pShape = (Shape)NewLateBinding.LateIndexGet(pShapesArray, new object[] { 1, i }, null);
                        j = Conversions.ToInteger(NewLateBinding.LateIndexGet(pShapesArray, new object[] { 2, i }, null));
                        pParentPageObj = (Page)NewLateBinding.LateIndexGet(pShapesArray, new object[] { 3, i }, null);
                        // The locks are cleared only where the cells exist, since a set LockSelect
                        // or LockGroup keeps the shape from being selected or grouped.
                        if (pShape.get_CellExists("LockGroup", mVisConst.visExistsAnywhere) != 0)
                            pShape["LockGroup"].set_ResultForce((short)VisUnitCodes.visNumber, 0d);
                        if (pShape.get_CellExists("LockSelect", mVisConst.visExistsAnywhere) != 0)
                            pShape["LockSelect"].set_ResultForce((short)VisUnitCodes.visNumber, 0d);
                        // Deselecting first keeps the previous group out of this selection; the
                        // order of selecting the parent, adding the children and grouping must
                        // stay as it is.
                        appObj.ActiveWindow.DeselectAll();
                        appObj.ActiveWindow.Select(pShape, (short)VisSelectArgs.visSelect);
                        GroupComponents(ref pdrawingid, ref j);
                        appObj.ActiveWindow.Group();
                        System.Windows.Forms.Application.DoEvents();
                    }
                    appObj.ActiveWindow.DeselectAll();
                }
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                ProjectData.ClearProjectError();
            }
        }

        /// <summary>
        /// Appends one aSubDrawingsArray column for each drawing whose Parent ID is above 0,
        /// storing its name, ID, parent ID and a backslash path built by walking up the parent
        /// chain. For C under B under A, where A has Parent ID 0, the path is A\B\C. The array must
        /// already be allocated, because its upper bound is read to place each new column; an
        /// exception stops the build and keeps the columns added so far.
        /// </summary>
        private static void CreateFullPathDrawingsArray()
        {
            ProjectData.ClearProjectError();
            Recordset rsTMP_Drw = default;
            Recordset rsTMP_ParDrw = default;
            try
            {
                rsTMP_ParDrw = null;
                var fullPath = string.Empty;
                rsTMP_Drw = NIFDB.OpenRecordset("SELECT * FROM Drawings WHERE [Parent ID]>0", RecordsetTypeEnum.dbOpenSnapshot, RecordsetOptionEnum.dbReadOnly, Type.Missing);
                while (!rsTMP_Drw.EOF)
                {
                    rsTMP_ParDrw = NIFDB.OpenRecordset("SELECT * FROM Drawings WHERE [Drawing ID]=" + Conversions.ToString(Operators.ConcatenateObject("", rsTMP_Drw.Fields["Parent ID"].Value)), RecordsetTypeEnum.dbOpenSnapshot, RecordsetOptionEnum.dbReadOnly, Type.Missing);
                    if (!rsTMP_ParDrw.EOF)
                        fullPath = Conversions.ToString(rsTMP_Drw.Fields["Drawing Name"].Value);
                    while (!rsTMP_ParDrw.EOF)
                    {
                        // Each pass prepends the current ancestor's name; the walk ends at a
                        // Parent ID of 0 or less, or at a missing parent row.
                        fullPath = Conversions.ToString(Operators.ConcatenateObject(Operators.ConcatenateObject(rsTMP_ParDrw.Fields["Drawing Name"].Value, @"\"), fullPath));
                        var tempval = rsTMP_ParDrw.Fields["Parent ID"].Value;
                        if (Conversions.ToBoolean(Operators.ConditionalCompareObjectGreater(tempval, 0, false)))
                        {
                            // The ancestor recordset is closed before the next level up is opened.
                            mUtils.CloseRecordset(ref rsTMP_ParDrw);
                            rsTMP_ParDrw = NIFDB.OpenRecordset("SELECT * FROM Drawings WHERE [Drawing ID]=" + Conversions.ToString(Operators.ConcatenateObject("", tempval)), RecordsetTypeEnum.dbOpenSnapshot, RecordsetOptionEnum.dbReadOnly, Type.Missing);
                        }
                        else
                        {
                            break;
                        }
                    }
                    var ParDrwName = checked((short)(Information.UBound(aSubDrawingsArray, 2) + 1));
                    checked
                    {
                        // CopyArray keeps the existing contents while the second dimension grows
                        // by one; the first dimension stays 0 to 5.
                        aSubDrawingsArray = (string[,])Utils.CopyArray(aSubDrawingsArray, new string[5 + 1, ParDrwName + 1]);
                        aSubDrawingsArray[DRW_INX_ORIGINAL_NAME, ParDrwName] = Conversions.ToString(rsTMP_Drw.Fields["Drawing Name"].Value);
                        aSubDrawingsArray[DRW_INX_ORIGINAL_FULL_PATH, ParDrwName] = fullPath;
                        aSubDrawingsArray[DRW_INX_ID, ParDrwName] = Conversions.ToString(rsTMP_Drw.Fields["Drawing ID"].Value);
                        aSubDrawingsArray[DRW_INX_PARENT_ID, ParDrwName] = Conversions.ToString(rsTMP_Drw.Fields["Parent ID"].Value);
                        rsTMP_Drw.MoveNext();
                    }
                }
                mUtils.CloseRecordset(ref rsTMP_Drw);
                mUtils.CloseRecordset(ref rsTMP_ParDrw);
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                mUtils.CloseRecordset(ref rsTMP_Drw);
                mUtils.CloseRecordset(ref rsTMP_ParDrw);
                ProjectData.ClearProjectError();
            }
        }

        /// <summary>
        /// Array.Clone gives a shallow copy: a new array holding the same element references.
        /// </summary>
        public static Array CloneArray(Array arr)
        {
            var tmpArr = (Array)arr.Clone();
            return tmpArr;
        }

        /// <summary>
        /// Builds one text line per sub-drawing column with its ID, parent ID, original and changed
        /// names and full path.
        /// </summary>
        private static void ShowSubDrawingMsg()
        {
            string s = "";
            short i;
            short loopTo = (short)Information.UBound(aSubDrawingsArray, 2);
            checked
            {
                for (i = 1; i <= loopTo; i++)
                    s += "ID:" + aSubDrawingsArray[DRW_INX_ID, i] + " - Parent ID:" + aSubDrawingsArray[DRW_INX_PARENT_ID, i] + " - Original Name:" + aSubDrawingsArray[DRW_INX_ORIGINAL_NAME, i] + " - Changed Name:" + aSubDrawingsArray[DRW_INX_CHANGED_NAME, i] + " - Fullpath:" + aSubDrawingsArray[DRW_INX_ORIGINAL_FULL_PATH, i] + "\r\n";
            }
        }

        /// <summary>
        /// Returns the first column of aPagesNewNames whose row pWhatToSearchIndex equals pPageName
        /// in a case-sensitive compare, or 0 when none matches or the array cannot be read.
        /// </summary>
        private static short GetChangedPageNameByPageName(ref string pPageName, ref short pdrawingid, ref short pWhatToSearchIndex)
        {
            short GetChangedPageNameByPageNameRet = default;
            ProjectData.ClearProjectError();
            try
            {
                GetChangedPageNameByPageNameRet = 0;
                short i;
                short loopTo = (short)Information.UBound(aPagesNewNames, 2);
                checked
                {
                    for (i = 1; i <= loopTo; i++)
                    {
                        if (Conversions.ToBoolean(Operators.ConditionalCompareObjectEqual(aPagesNewNames[pWhatToSearchIndex, i], pPageName, false)))
                        {
                            GetChangedPageNameByPageNameRet = i;
                            break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                ProjectData.ClearProjectError();
            }
            return GetChangedPageNameByPageNameRet;
        }

        /// <summary>
        /// Maps a full path to a page name: the first column with that path returns its changed
        /// name if it is not empty, otherwise its original name; no match returns an empty string.
        /// A null changed name, as CreateFullPathDrawingsArray leaves it, compares equal to "", so
        /// the original name is used.
        /// </summary>
        private static string GetPageNameByFullPath(ref string pFullPath)
        {
            string GetPageNameByFullPathRet = default;
            ProjectData.ClearProjectError();
            try
            {
                GetPageNameByFullPathRet = "";
                short i;
                short loopTo = (short)Information.UBound(aSubDrawingsArray, 2);
                checked
                {
                    for (i = 1; i <= loopTo; i++)
                    {
                        if (Operators.CompareString(aSubDrawingsArray[DRW_INX_ORIGINAL_FULL_PATH, i], pFullPath, false) == 0)
                        {
                            if (Operators.CompareString(aSubDrawingsArray[DRW_INX_CHANGED_NAME, i], "", false) != 0)
                                GetPageNameByFullPathRet = aSubDrawingsArray[DRW_INX_CHANGED_NAME, i];
                            else
                                GetPageNameByFullPathRet = aSubDrawingsArray[DRW_INX_ORIGINAL_NAME, i];
                            break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                ProjectData.ClearProjectError();
            }
            return GetPageNameByFullPathRet;
        }

        /// <summary>
        /// Finds the full path of the sub-drawing with this original name under this parent ID, so
        /// two sub-drawings both named Rack under parents 3 and 7 stay distinct; returns an empty
        /// string when none matches.
        /// </summary>
        private static string GetPageFullPathByName(ref string pPageName, ref short pParentID)
        {
            string GetPageFullPathByNameRet = default;
            ProjectData.ClearProjectError();
            try
            {
                GetPageFullPathByNameRet = "";
                short i;
                short loopTo = (short)Information.UBound(aSubDrawingsArray, 2);
                checked
                {
                    for (i = 1; i <= loopTo; i++)
                    {
                        if ((Operators.CompareString(aSubDrawingsArray[DRW_INX_ORIGINAL_NAME, i], pPageName, false) == 0) & (Conversions.ToDouble(aSubDrawingsArray[DRW_INX_PARENT_ID, i]) == pParentID))
                        {
                            GetPageFullPathByNameRet = aSubDrawingsArray[DRW_INX_ORIGINAL_FULL_PATH, i];
                            break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                ProjectData.ClearProjectError();
            }
            return GetPageFullPathByNameRet;
        }

        /// <summary>
        /// Returns the column holding drawing ID pPageID, or 0 when none does; Val reads only
        /// leading digits, so an ID with no leading digits reads as 0.
        /// </summary>
        private static short GetPageIndexByID(ref short pPageID)
        {
            short GetPageIndexByIDRet = default;
            ProjectData.ClearProjectError();
            try
            {
                GetPageIndexByIDRet = 0;
                short i;
                short loopTo = (short)Information.UBound(aSubDrawingsArray, 2);
                checked
                {
                    for (i = 1; i <= loopTo; i++)
                    {
                        if (Conversion.Val(aSubDrawingsArray[DRW_INX_ID, i]) == pPageID)
                        {
                            GetPageIndexByIDRet = i;
                            break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                ProjectData.ClearProjectError();
            }
            return GetPageIndexByIDRet;
        }

        /// <summary>
        /// Translates a NIF line pattern code to a Visio LinePattern value: codes 2 to 5 map to 23,
        /// 2, 4 and 5, while 0, 1 and any other code give 1, so even a no-line link is drawn solid.
        /// </summary>
        public static int GetLinkPattern(int LinePattern)
        {
            int GetLinkPatternRet = default;
            switch (LinePattern)
            {
                case 0: // No line
                case 1: // Solid line
                    {
                        GetLinkPatternRet = 1;
                        break;
                    }
                case 2: // Dash line
                    {
                        GetLinkPatternRet = 23;
                        break;
                    }
                case 3: // Dash dot line
                    {
                        GetLinkPatternRet = 2;
                        break;
                    }
                case 4: // Long dash line
                    {
                        GetLinkPatternRet = 4;
                        break;
                    }
                case 5: // Short dash line
                    {
                        GetLinkPatternRet = 5;
                        break;
                    }

                default:
                    {
                        GetLinkPatternRet = 1;
                        break;
                    }
            }
            return GetLinkPatternRet; // Make everything else a solid line.
        }

        /// <summary>
        /// Codes 0 to 3 pass through unchanged; any other code becomes 0, no arrow.
        /// </summary>
        public static int GetLinkArrowStyle(int ArrowStyle)
        {
            int GetLinkArrowStyleRet = default;
            switch (ArrowStyle)
            {
                case 0: // No arrow
                    {
                        GetLinkArrowStyleRet = 0;
                        break;
                    }
                case 1: // Arrow
                    {
                        GetLinkArrowStyleRet = 1;
                        break;
                    }
                case 2: // Open arrow
                    {
                        GetLinkArrowStyleRet = 2;
                        break;
                    }
                case 3: // Diamond arrow
                    {
                        GetLinkArrowStyleRet = 3;
                        break;
                    }

                default:
                    {
                        GetLinkArrowStyleRet = 0;
                        break;
                    }
            }
            return GetLinkArrowStyleRet; // Set to no arrow.
        }

        /// <summary>
        /// Multiplies by 0.0393700787, the number of inches in a millimetre, so 25.4 gives 1.0; the
        /// result is returned boxed as a double.
        /// </summary>
        public static object MeasureMilInch(float n)
        {
            object MeasureMilInchRet = default;
            MeasureMilInchRet = n * 0.0393700787d;
            return MeasureMilInchRet;
        }

        public static int GetFont(ref string FontName)
        {
            int GetFontRet = default;
            // This function searches the global font list for a particular
            // font and returns its index, or 0 if not found.
            Fonts fonts;
            short i, Version;
            checked
            {
                // From Visio 11 on, Version is 1: the loop stops one short of Count and a match at
                // position i returns i. Before 11, every font is scanned and a match returns i -
                // 1. A font at position 3 thus gives 3 on newer versions and 2 on older ones.
                if (Conversion.Val(appObj.Version) >= 11d)
                {
                    // Different collections have different object models.
                    // Adjust index accordingly.
                    Version = 1;
                }
                else
                {
                    Version = 0;
                }
                GetFontRet = 0;
                fonts = appObj.ActiveDocument.Fonts; // Get all fonts.
                short loopTo = (short)(fonts.Count - Version);
                for (i = 1; i <= loopTo; i++)
                {
                    // The font name match ignores case.
                    if (Operators.CompareString(Strings.LCase(Strings.Format(fonts[i].Name, "")), Strings.LCase(FontName), false) == 0)
                    {
                        GetFontRet = i + (Version - 1);
                        break;
                    }
                }
                return GetFontRet;
            }
        }

        private static int SearchDeviceInCollection(ref Collection pCollection, ref string pDeviceLibName)
        {
            int SearchDeviceInCollectionRet = default;
            // This function searches for a particular device
            // in the global device list collection and returns its index,
            // or 0 if not found.
            int CollectionCount;
            int j;
            SearchDeviceInCollectionRet = 0;
            CollectionCount = pCollection.Count;
            int loopTo = CollectionCount;
            checked
            {
                for (j = 1; j <= loopTo; j++)
                {
                    // Each item is upper-cased late-bound and compared with the upper-cased name,
                    // so case is ignored; Collection indexes start at 1, which leaves 0 free to
                    // mean not found.
                    if (Conversions.ToBoolean(Operators.ConditionalCompareObjectEqual(NewLateBinding.LateGet(null, typeof(Strings), "UCase", new object[] { pCollection[j] }, null, null, null), Strings.UCase(pDeviceLibName), false)))
                    {
                        SearchDeviceInCollectionRet = j;
                        break;
                    }
                }
                return SearchDeviceInCollectionRet;
            }
        }

        /// <summary>
        /// Makes the image for a shape ID available as a file, stores its path in ShapeFile and
        /// returns whether one was found. With bComeFromExport set, an existing ShapeId.emf in a
        /// NIFPictures folder under the export path is used directly. Otherwise the Shapes
        /// recordset is scanned from its first row, and the matching blob is written by Shape Type
        /// to Temp.wmf, Temp.emf or Temp.jpg under the temp NIFPictures folder. No match returns
        /// false with ShapeFile unchanged; an error is logged and shown, and false is returned.
        /// </summary>
        private static bool GetShape(ref int ShapeId)
        {
            bool GetShapeRet = default;
            ProjectData.ClearProjectError();
            bool bFound = false, bDone = false;
            try
            {
                var sShapePath = System.IO.Path.GetTempPath() + @"\NIFPictures";
                if (Operators.CompareString(Strings.Right(sShapePath, 1), @"\", false) == 0)
                    sShapePath = Strings.Left(sShapePath, checked(Strings.Len(sShapePath) - 1));
                if (bComeFromExport)
                {
                    // search if there are NIFPictures path in the export path
                    var sExportPath = System.IO.Path.GetTempPath();
                    // The path changes only when the upper-cased temp path contains
                    // VIMPORTFROMNIF; otherwise the checks below look at the temp folder itself.
                    sExportPath = Strings.Replace(Strings.UCase(sExportPath), "VIMPORTFROMNIF", "ExportToNIF", 1, -1, CompareMethod.Binary);
                    if (Operators.CompareString(FileSystem.Dir(sExportPath, FileAttribute.Directory), "", false) != 0)
                        if (Operators.CompareString(FileSystem.Dir(sExportPath + @"\NIFPictures", FileAttribute.Directory), "", false) != 0)
                        {
                            sPicturesFolder = sExportPath + "NIFPictures";
                            // For ShapeId 42 this checks NIFPictures\42.emf under the export path.
                            sExportPath += @"\NIFPictures\" + Conversions.ToString(ShapeId) + ".emf";
                            // we found NIFPictures folder
                            // see if our file exist
                            if (Operators.CompareString(FileSystem.Dir(sExportPath, FileAttribute.Normal), "", false) != 0)
                            {
                                ShapeFile = sExportPath;
                                GetShapeRet = true;
                                return GetShapeRet;
                            }
                        }
                }
                byte[] sBlob;
                var shape_recordset = NIFShapes;
                // EOF and BOF are both true only on an empty recordset, where MoveFirst would
                // fail.
                if (!(shape_recordset.EOF & shape_recordset.BOF))
                    shape_recordset.MoveFirst();
                while (!shape_recordset.EOF & !bDone)
                {
                    if (Conversions.ToBoolean(Operators.ConditionalCompareObjectEqual(shape_recordset.Fields["Shape ID"].Value, ShapeId, false)))
                    {
                        bDone = true;
                        ShapeFile = sShapePath + @"\Temp.wmf";
                        // WMF is the default; the emf and jpg types change the extension.
                        if (Conversions.ToBoolean(Operators.ConditionalCompareObjectEqual(shape_recordset.Fields["Shape Type"].Value, "emf", false)))
                            ShapeFile = sShapePath + @"\Temp.emf";
                        if (Conversions.ToBoolean(Operators.ConditionalCompareObjectEqual(shape_recordset.Fields["Shape Type"].Value, "jpg", false)))
                            ShapeFile = sShapePath + @"\Temp.jpg";
                        // retrieve and create the file
                        int offset = 0;
                        var datasize = shape_recordset.Fields["Shape"].FieldSize;
                        sBlob = new byte[checked(10 + datasize + 1)];
                        // The previous temp file is removed so FilePut starts on an empty file;
                        // the temp NIFPictures folder must already exist, or this throws and the
                        // catch reports the error.
                        System.IO.File.Delete(ShapeFile);
                        // File number 1 is fixed, so no other code may hold it open at the same
                        // time; the catch closes it when a step fails.
                        FileSystem.FileOpen(1, ShapeFile, OpenMode.Binary, OpenAccess.Default, OpenShare.Default);
                        // GetChunk reads the whole field from offset 0, replacing the buffer
                        // allocated above.
                        sBlob = (byte[])shape_recordset.Fields["Shape"].GetChunk(offset, datasize);
                        FileSystem.FilePut(1, sBlob, -1L, false, false);
                        FileSystem.FileClose(new int[] { 1 });
                        break;
                    }
                    shape_recordset.MoveNext();
                }
                shape_recordset = null;
                bFound = bDone;
                GetShapeRet = bFound;
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                FileSystem.FileClose(new int[] { 1 });
                object ErrStr = "An error has occurred during conversion." + Environment.NewLine + "Details: " + Information.Err().Description;
                string sModule = "Module1.bas";
                string sProcedure = "GetShape";
                MsgBoxStyle msgStyle = MsgBoxStyle.Critical;
                string sTitle = "Import NIF";
                bool bShowMsg = true;
                short nErrNumber = -1;
                string sPrefix = "Error Description  : ";
                string sLogFile = "Errors.Txt";
                mUtils.ErrorMsgLog(ref ErrStr, ref sModule, ref sProcedure, ref msgStyle, ref sTitle, ref bShowMsg, ref nErrNumber, ref sPrefix, ref sLogFile);
                ProjectData.ClearProjectError();
            }
            return GetShapeRet;
        }

        /// <summary>
        /// Formats a rectangle as a text-only label placed below it. The text width defaults to
        /// twice the shape width, but becomes 0.1 inch per character when that exceeds the span
        /// between x1 and x2: a 30-character label over a 2-inch span gets 3 inches, while over a
        /// 4-inch span it keeps Width*2. The text is 0.2 inch high, centred horizontally at pin Y
        /// -0.18, with 0.12-inch characters, sent to the back and given the Text Only fill and None
        /// line styles.
        /// </summary>
        private static void SetTextRectagle(ref Shape RectObj, ref string label, ref double x1, ref double x2)
        {
            int lenx;
            double Width1;
            // set text height to 0.20 inches
            var Height1 = Conversions.ToString(0.2d);
            // set Rectangle's width to the length of total characters
            RectObj["TxtWidth"].Formula = "Width*2";
            // change width if the text length is greater than the line span
            lenx = checked((short)Strings.Len(label));
            Width1 = lenx * 0.1d;
            if (Width1 > Math.Abs(x2 - x1))
                RectObj.get_CellsU("TxtWidth").ResultIU = Width1;

            // The middle vertical position
            var y = Conversions.ToString(0.5d);
            // The negative scaling
            var negation_scale = Conversions.ToString(-0.18d);
            RectObj.get_CellsU("TxtHeight").ResultIU = Conversions.ToDouble(Height1);
            RectObj.get_CellsU("TxtPinX").Formula = "Width*" + y;
            RectObj.get_CellsU("TxtPinY").ResultIU = Conversions.ToDouble(negation_scale);
            RectObj.get_CellsU("Char.Size").ResultIU = 0.12d;
            RectObj.SendToBack();
            RectObj.FillStyle = "Text Only";
            RectObj.LineStyle = "None";
        }

        /// <summary>
        /// Draws a square from (1,1) to (2,2) on the page and passes it, with the device recordset
        /// and text, to AnalyzeText; it is added to LabelObjMap only if that call succeeds. On
        /// error, the description is logged and shown, with bLabel reused as the show flag.
        /// </summary>
        private static void AddLabel(ref Recordset pRS, ref string pLabelText, ref int pDeviceID, ref Page oPage, double dblAngle = 0.0d)
        {
            ProjectData.ClearProjectError();
            Shape oRectObj;
            bool bLabel;
            try
            {
                oRectObj = oPage.DrawRectangle(1d, 1d, 2d, 2d);
                bLabel = false;
                AnalyzeText(ref oRectObj, ref pDeviceID, ref bLabel, ref pLabelText, ref pRS);
                LabelObjMap.Add(oRectObj);
            }
            catch (Exception exc)
            {
                ProjectData.SetProjectError(exc);
                ErrObject saveErr = Information.Err();
                object Description = saveErr.Description;
                string sModule = "mVImport.bas";
                string sProcedure = "AddLabel";
                MsgBoxStyle msgStyle = MsgBoxStyle.Critical;
                string sTitle = "Import NIF";
                bLabel = true;
                short nErrNumber = -1;
                string sPrefix = "Error Description  : ";
                string sLogFile = "Errors.Txt";
                mUtils.ErrorMsgLog(ref Description, ref sModule, ref sProcedure, ref msgStyle, ref sTitle, ref bLabel, ref nErrNumber, ref sPrefix, ref sLogFile);
                saveErr.Description = Conversions.ToString(Description);
                ProjectData.ClearProjectError();
            }
        }

        /// <summary>
        /// Returns the run of digits at the end of chkStr by scanning backwards to the first
        /// non-digit: Port12 gives 12, ABC gives an empty string, 123 gives 123, and an empty input
        /// gives an empty string because the loop never runs.
        /// </summary>
        public static string getEndNumber(ref string chkStr)
        {
            string getEndNumberRet = default;
            short i;
            byte c;
            checked
            {
                short loopTo = (short)(Strings.Len(chkStr) - 1);
                for (i = 0; i <= loopTo; i++)
                {
                    c = (byte)Strings.Asc(Strings.Mid(chkStr, Strings.Len(chkStr) - i, 1));
                    if (c < 48 || c > 57)
                    {
                        getEndNumberRet = Strings.Right(chkStr, i);
                        return getEndNumberRet;
                    }
                }
                getEndNumberRet = chkStr;
                return getEndNumberRet;
            }
        }

        /// <summary>
        /// Turns a Windows colour value laid out as 0x00BBGGRR into a Visio RGB formula. For 255
        /// the hex is 0000FF, so blue 0, green 0, red 255, giving RGB(255,0,0) with the locale's
        /// separator. Only the low 24 bits count, because Right keeps six hex digits and shorter
        /// values are zero-padded.
        /// </summary>
        private static string GetPaletteColor(int RGBColor, int pReturnedRed = 0, int pReturnedGreen = 0, int pReturnedBlue = 0)
        {
            string GetPaletteColorRet = default;
            byte r, g, b;
            string ColorTMP;
            checked
            {
                ColorTMP = Strings.Right(Conversion.Hex(RGBColor), 6);
                ColorTMP = new string('0', 6 - Strings.Len(ColorTMP)) + ColorTMP;
                b = (byte)Math.Round(Conversion.Val("&H" + Strings.Left(ColorTMP, 2)));
                g = (byte)Math.Round(Conversion.Val("&H" + Strings.Mid(ColorTMP, 3, 2)));
                r = (byte)Math.Round(Conversion.Val("&H" + Strings.Right(ColorTMP, 2)));
                pReturnedRed = r;
                pReturnedGreen = g;
                pReturnedBlue = b;
                var lpLCData = Strings.Space(1);
                // The user locale's list separator, read into a one-character buffer, goes between
                // the three arguments.
                mUtils.GetLocaleInfo(mUtils.GetUserDefaultLCID(), mUtils.LOCALE_SLIST, ref lpLCData, 1);
                GetPaletteColorRet = "RGB(" + Conversions.ToString(r) + lpLCData + Conversions.ToString(g) + lpLCData + Conversions.ToString(b) + ")";
                return GetPaletteColorRet;
            }
        }

        // Quick and dirty way to group shapes

        private static string GroupComponents(ref short pdrawingid, ref int pDeviceID)
        {
            // Adds the shapes of a device's child components to the current selection without
            // clearing it, so ChasisHandle's Group that follows takes in the parent and all its
            // children. Children are Devices rows on the same drawing whose Device Parent ID is
            // this device and whose own ID differs, which keeps a self-parented row from being
            // added again. A child ID with no DevMap entry makes the lookup throw, and the catch
            // ends the scan with the children selected so far.
            string GroupComponentsRet = default;
            ProjectData.ClearProjectError();
            Shape pChildShp, pParentShape = default;
            Recordset rsTMP_ChParShp;
            string sQueryChParShp;
            try
            {
                sQueryChParShp = "SELECT [Device ID], [Device Parent ID] FROM Devices WHERE ([Parent ID] = " + Conversions.ToString((int)pdrawingid) + " AND [Device Parent ID]=" + Conversions.ToString(pDeviceID) + " AND [Device Parent ID]<>[Device ID])";
                rsTMP_ChParShp = NIFDB.OpenRecordset(sQueryChParShp, RecordsetTypeEnum.dbOpenSnapshot, RecordsetOptionEnum.dbReadOnly, Type.Missing);
                pParentShape = (Shape)DevMap[Conversions.ToString(pDeviceID)];
                if (!rsTMP_ChParShp.EOF)
                {
                    // MoveLast then MoveFirst fully populates the snapshot before the scan; both
                    // are skipped on an empty set, where MoveLast would fail.
                    rsTMP_ChParShp.MoveLast(0);
                    rsTMP_ChParShp.MoveFirst();
                }
                while (!rsTMP_ChParShp.EOF)
                {
                    pChildShp = (Shape)DevMap[Conversions.ToString(rsTMP_ChParShp.Fields["Device ID"].Value)];
                    appObj.ActiveWindow.Select(pChildShp, (short)VisSelectArgs.visSelect);
                    rsTMP_ChParShp.MoveNext();
                }
                mUtils.CloseRecordset(ref rsTMP_ChParShp);
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                ProjectData.ClearProjectError();
            }
            return GroupComponentsRet;
        }

        public static Page Get_Page()
        {
            Page PageObj;
            string Name1;

            // This function adds a new page, renaming an existing page that already holds the default name.
            Name1 = "Page-" + Conversions.ToString(checked(PagsObj.Count + 1));
            var loopTo = PagsObj.Count;
            checked
            {
                for (i = 1; Conversions.ToBoolean(Operators.ConditionalCompareObjectLessEqual(i, loopTo, false)); i = Operators.AddObject(i, 1))
                {
                    // The page could have a duplicate name, so if we use the
                    // SheetLink to locate appropriate page, we could have a problem
                    // with duplicate names in VISIO.
                    if (Conversions.ToBoolean(Operators.ConditionalCompareObjectEqual(PagsObj[i].Name, Name1, false)))
                    {
                        Name1 += "~" + Conversions.ToString(i);
                        // Name and NameU are both set so the local and universal names match.
                        PagsObj[i].Name = Name1;
                        PagsObj[i].NameU = Name1;
                        break;
                    }
                }

                return PagsObj.Add();
            }
        }



        /// <summary>
        /// Counts the running processes that share this process's name; the list includes the
        /// current process, so an upper bound above 0 means at least two such processes are
        /// running.
        /// </summary>
        public static bool PrevInstance()
        {
            bool PrevInstanceRet = default;
            if (checked(Information.UBound(System.Diagnostics.Process.GetProcessesByName(System.Diagnostics.Process.GetCurrentProcess().ProcessName), 1) > 0))
            {
                PrevInstanceRet = true;
                return PrevInstanceRet;
            }
            else
            {
                PrevInstanceRet = false;
            }
            return PrevInstanceRet;
        }

        private static string ExtractDelimiter(string SourceString, ref string TargetString)
        {
            // Returns the text after the last "-" in SourceString, and writes the prefix up to and
            // including that "-" into TargetString. With "AB-CD-EF" the loop ends with current_pos
            // at 6, so TargetString becomes "AB-CD-" and the result is the Len - 6 = 2 rightmost
            // characters, "EF". With no "-" at all, current_pos stays 0, TargetString is left as
            // it was and the whole string is returned.
            string ExtractDelimiterRet = default;
            short current_pos = 0, delimeter_pos;
            checked
            {
                // The loop starts at the first "-", then keeps moving current_pos to each later
                // "-" until InStr returns 0.
                for (delimeter_pos = (short)Strings.InStr(1, SourceString, "-", CompareMethod.Text); delimeter_pos != 0; delimeter_pos = (short)Strings.InStr(current_pos + 1, SourceString, "-", CompareMethod.Text))
                    current_pos = delimeter_pos;
                if (current_pos != 0)
                    TargetString = Strings.Left(SourceString, current_pos);
                ExtractDelimiterRet = Strings.Right(SourceString, Strings.Len(SourceString) - current_pos);
                return ExtractDelimiterRet;
            }
        }

        /// <summary>
        /// Returns the name of the first StenObj master whose prompt matches DevName ignoring case,
        /// or an empty string when none does; StenObj must be set first.
        /// </summary>
        private static string GetMasterNameByPromt(string DevName)
        {
            // -- Returns master name by master prompt
            string GetMasterNameByPromtRet = default;
            // -- variables
            short i;
            // -- function
            GetMasterNameByPromtRet = string.Empty;
            checked
            {
                var loopTo = StenObj.Masters.Count;
                for (i = 1; i <= loopTo; i++)
                {
                    if (Operators.CompareString(Strings.UCase(StenObj.Masters[i].Prompt), Strings.UCase(DevName), false) == 0)
                    {
                        GetMasterNameByPromtRet = StenObj.Masters[i].Name;
                        break;
                    }
                }
                return GetMasterNameByPromtRet;
            }
        }
    }
}
