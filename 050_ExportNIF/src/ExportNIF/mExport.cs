/*
 * Exports a network drawing project into a new DAO database file. CreateNIFDatabase creates the
 * tables and opens recordsets held in static fields, which the writers below need.
 * ListDrawingShapes handles one drawing at a time: it writes the drawing's layer constraints, then
 * for the background and foreground layers flattens shape trees with UngroupShape before passing
 * each shape on. The writers for pictures, devices, groups, labels and links share static ID
 * counters and the current Layer, so their call order decides the numbering. Links find their end
 * devices through the DevMap collection, and CorrelateDrawingPositions copies shortcut geometry
 * onto child-drawing rows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.VisualBasic.CompilerServices;
using Microsoft.VisualBasic;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using Microsoft.Office.Interop.Access.Dao;
using ImportNIF;

namespace ExportNIF
{
	[Microsoft.VisualBasic.CompilerServices.StandardModule]
	static partial class mExport
	{
		public static NXDBIntfLib.NDatabase DB;
		public static NXDBIntfLib.NProject Proj;
		/// <summary>
		/// Receives the progress-bar calls and log messages from ListDrawingShapes, AnalyzeLinks,
		/// UngroupShape and ProcessChildrenForLinks. Those methods call it without a null check, so
		/// it must be set before they run.
		/// </summary>
		public static NeteditLib.NGUI oGui;
		/// <summary>
		/// Source of the user's selected devices in selection mode and of the active project in
		/// OpenFirstDrawing.
		/// </summary>
		public static NeteditLib.NApplication oApplication;
		public static object oVisio = null;
		static NXDBIntfLib.NDrawing Drw;
		static NXDBIntfLib.NShape shp;
		static NXDBIntfLib.NLink Link;
		static NXDBIntfLib.NDevice Dev;
		static NXDBIntfLib.NObject Obj;
		static NXDBIntfLib.NCollection oDraws;
		static NXDBIntfLib.NTextShape TextShape;

		/// <summary>
		/// Export scope choices numbered 1 to 4; scopeRange holds the chosen one.
		/// </summary>
		public enum ScopeOptions
		{
			PROJECT = 1,
			CURRENT_DRAWING = 2,
			MULTI_DRAWINGS = 3,
			USER_SELECTIONS = 4
		}
		static ScopeOptions scopeRange;
        static List<string> drawingsList;

        static string[,] LinkList = new string[1001,3];
		public static int NumberOfDrawings;
		static int DrawingNumber;
		static int currentDrwID;
		/// <summary>
		/// Last picture ID handed out by AddShape. In folder mode it also names each temporary
		/// picture file.
		/// </summary>
		static int ShapeCount;
		static int DeviceCount;
		static int LinkCount;
		//Link IDs
		static object nLinkNum;
		//Device Index
		static short nDeviceNum;
		/// <summary>
		/// Current layer index set by the loop in ListDrawingShapes: 0 for the background pass, 1
		/// for the foreground pass. SaveShapeRecord and MakeGroupRecord copy it into every Devices
		/// row they write, so it must hold the right value before either is called.
		/// </summary>
		static int Layer;

		//Record IDs
		static  int DrwID;
		/// <summary>
		/// Running record IDs. MakeGroupRecord advances DvID after writing its row, but
		/// SaveShapeRecord writes DvID without advancing it. AnalyzeLinks pre-increments LnkID, and
		/// ListDrawingShapes advances ConstraintID after each constraint row.
		/// </summary>
		static int DvID;
		static int DrID;
		static int LnkID;
		static int ConstraintID;

		/// <summary>
		/// Target file for CreateNIFDatabase.
		/// </summary>
		public static string NIFPath;
		public static string ELTERIXPath;
		public static string ProjName;
		/// <summary>
		/// When true, AddShape reads each exported picture into the Shapes table and deletes the
		/// file. When false, pictures stay as numbered files in the NIFPictures temp folder.
		/// </summary>
		public static bool bSaveNIF;
		public static bool BoolAbort;
		static object TB;
		public static string msg;
		static object MSObj;
		static string str1;
		static string Str2;
		static int ProgRange;
		public static short errNum;
		//Export process hash
		public static float[] ProcessFactor = new float[3];
        static short iteration;
		//Define Data access Objects DAO
		static Microsoft.Office.Interop.Access.Dao.Database NIFDB;
		static Microsoft.Office.Interop.Access.Dao.Recordset NIFDevices;
		static Microsoft.Office.Interop.Access.Dao.Recordset NIFLinks;
		static Microsoft.Office.Interop.Access.Dao.Recordset NIFDrawings;
		static Microsoft.Office.Interop.Access.Dao.Recordset NIFAttributes;
		static Microsoft.Office.Interop.Access.Dao.Recordset NIFShapes;
		static Microsoft.Office.Interop.Access.Dao.Recordset NIFLinkPositions;
		static Microsoft.Office.Interop.Access.Dao.Recordset NIFConstraints;
		public static short ProcessAllAttribute;
		//Collections of shapes per drawing
		static Microsoft.VisualBasic.Collection[] CollecDrwArrayFront = new Microsoft.VisualBasic.Collection[1001];
		static Microsoft.VisualBasic.Collection[] CollecDrwArrayBack = new Microsoft.VisualBasic.Collection[1001];
		public static object EstimatedProcessCount = null;
		//Hash of devices
		static Microsoft.VisualBasic.Collection DevMap;
		//Drawings Number to Export in Multi Drawings Export
		public static short DrawingsCount;
		//Temp variables
		static short i;
		static short j;
		//Collection of components
		static Microsoft.VisualBasic.Collection ComponentShapes;
		static bool errorOccurred;
		//Names of shape
		static object[,] ShapesNames;
		/// <summary>
		/// Row numbers for ShapesNames. AddShape writes the same values, 1 and 2, as literals.
		/// </summary>
		const short SHP_NAMES_NAME_INDEX = 1;
		const short SHP_NAMES_ID_INDEX = 2;
		public const string TITLE_DESC = "Export to Visio® file";
		/// <summary>
		/// Written into the Globals table by CreateNIFDatabase, so it must be set before that call.
		/// </summary>
		public static string gVersion;
		static short iPagesCount;

		public static short intDrawingNum;
		/// <summary>
		/// Switches drawing sizes in SaveDrawingProps to the drawing's own scale. In AnalyzeLinks
		/// it makes links be written without endpoints.
		/// </summary>
		public static bool bIsAutoCad;
		/// <summary>
		/// Makes ListDrawingShapes skip the background pass and analyze the host's selected devices
		/// instead of the foreground layer. m_UseFiltering, just below, makes it skip shapes that
		/// are not visible.
		/// </summary>
		public static bool bIsSelection;
		//Use Visibilty and Printability Filter
		public static bool m_UseFiltering;
		//Include Sub-Drawings
		public static bool m_IncludeSub;
		public static bool UsePlaneTextInLabels;

		/// <summary>
		/// Starts a new late-bound instance of the COM server registered under this ProgID.
		/// Interaction.CreateObject throws if the class is not registered, and the exception
		/// reaches the caller.
		/// </summary>
		public static object CreateAcadApplicationObject()
		{
			object acadApp = null;

			acadApp = Interaction.CreateObject("AutoCAD.Application", "");

			return acadApp;
		}

		/// <summary>
		/// Attaches to an instance of the same ProgID that is already running instead of starting
		/// one. With a null path, Interaction.GetObject throws when no instance is running.
		/// </summary>
		public static object GetAcadApplicationObject()
		{
			object acadApp = null;

			acadApp = Interaction.GetObject(null, "AutoCAD.Application");

			return acadApp;
		}

		/// <summary>
		/// GetProcessesByName includes the current process, so the array's upper bound is 0 when
		/// this is the only one. An upper bound of 1 or more, meaning two or more processes share
		/// this executable's name, returns true.
		/// </summary>
		public static bool PrevInstance()
		{
			if (Information.UBound(System.Diagnostics.Process.GetProcessesByName(System.Diagnostics.Process.GetCurrentProcess().ProcessName), 1) > 0) {
				return true;
			} else {
				return false;
			}

		}


		/// <summary>
		/// Reads the arguments as name/value pairs: for the arguments "-out result.nif" and argName
		/// "-out" it returns "result.nif". Matching is exact, case included. An absent name gives
		/// an empty string. A name given as the last argument makes ElementAt throw
		/// ArgumentOutOfRangeException.
		/// </summary>
		private static string GetCommandArgsValue(string argName)
		{
			if (ExportNIF.My.MyProject.Application.CommandLineArgs.Contains(argName)) {
				return (ExportNIF.My.MyProject.Application.CommandLineArgs.ElementAt(ExportNIF.My.MyProject.Application.CommandLineArgs.IndexOf(argName) + 1));
			} else {
				return string.Empty;
			}

		}


		//Save drawings properties
		private static void SaveDrawingProps(ref NXDBIntfLib.NDrawing pDrawing, ref Microsoft.Office.Interop.Access.Dao.Recordset pRS, int pParentID)
		{
			// Appends one Drawings row through the passed recordset. The row's ID comes from the
			// static DrID, so the caller must set DrID first. pParentID links the row to its
			// parent drawing; CorrelateDrawingPositions only revisits rows whose Parent ID is
			// above 0.
			Microsoft.Office.Interop.Access.Dao.Recordset RecSetTemp = pRS;
			RecSetTemp.AddNew();
			RecSetTemp.Fields["Drawing ID"].Value = DrID;
			RecSetTemp.Fields["Drawing Name"].Value = pDrawing.FullName;
			RecSetTemp.Fields["Parent ID"].Value = pParentID;
			if (bIsAutoCad) {
				// AutoCAD output divides the page size by the drawing's own scale. Other output
				// divides by 10, so a page width of 2970 becomes 297.
				RecSetTemp.Fields["Drawing Size X"].Value = (pDrawing.PageSize.cx / pDrawing.DrawingScale);
				RecSetTemp.Fields["Drawing Size Y"].Value = (pDrawing.PageSize.cy / pDrawing.DrawingScale);
			} else {
				RecSetTemp.Fields["Drawing Size X"].Value = pDrawing.PageSize.cx / 10.0;
				RecSetTemp.Fields["Drawing Size Y"].Value = pDrawing.PageSize.cy / 10.0;
			}
			// Shape size and position start at 0. CorrelateDrawingPositions later overwrites them
			// from the matching drawing-shortcut device when one exists.
			RecSetTemp.Fields["Shape Size X"].Value = 0;
			RecSetTemp.Fields["Shape Size Y"].Value = 0;
			RecSetTemp.Fields["Shape Position X"].Value = 0;
			RecSetTemp.Fields["Shape Position Y"].Value = 0;
			// DAO matches field names without regard to case, so "uid" here reaches the "UID"
			// column created in CreateNIFDatabase, as "shape ID" elsewhere reaches "Shape ID".
			RecSetTemp.Fields["uid"].Value = pDrawing.UniqueID;
			// The scale is taken from pDrawing.
			RecSetTemp.Fields["Drawing_Scale"].Value = pDrawing.DrawingScale;
			// Update(1, false) commits the pending AddNew as a regular update without forcing it.
			RecSetTemp.Update(1, false);
			RecSetTemp = null;
		}

		//Find component shapes recursively
		private static void ListDrawingShapes(ref NXDBIntfLib.NDrawing CurDrw, int DrwID)
		{
			// bBundle and bPreConf start false and are passed by ref to every AnalyzeShape call in
			// this drawing. A value set for one shape is therefore seen by the shapes analyzed
			// after it. Each layer's flattened collection is stored at index DrwID for later
			// passes.
			bool bBundle = false;
			bool bPreConf = false;
			try {

                NXDBIntfLib.NCollection shps;
                Microsoft.VisualBasic.Collection pBackCollection;
                Microsoft.VisualBasic.Collection pFrontCollection;
                Microsoft.VisualBasic.Collection Collecs;
                int nCounter;
                int nTotal;
                int nPercent;

                pFrontCollection = null;
				pBackCollection = null;
				// iPagesCount counts the drawings that pass through this method; intDrawingNum is
				// reset for each one.
				intDrawingNum = 0;
				iPagesCount = (short)(iPagesCount + 1);
				// The host progress range covers the shapes of both layers, even in selection mode
				// where the background pass is skipped. StepProgressBar is called once per
				// analyzed shape.
				ProgRange = CurDrw.Shapes[NXDBIntfLib.layerType.FOREGROUND_LAYER].Count;
				ProgRange += CurDrw.Shapes[NXDBIntfLib.layerType.BACKGROUND_LAYER].Count;
                
                // Start the progress bar.
                oGui.StartProgressBar();
                oGui.SetProgressRange(1, ProgRange, 1);
                
                oGui.PrintProgressMessage("Analyzing shapes in drawing: " + CurDrw.Name);
				//---------
				NXDBIntfLib.NCollection constraints;
				// Every layer constraint becomes a Constraints row whose Parent ID is this
				// drawing's ID. The shared ConstraintID counter is advanced after each row.
				constraints = CurDrw.GetConstraints(NXDBIntfLib.constraintType.CONSTRAINTTYPE_LAYER);
				foreach (NXDBIntfLib.NConstraint constraintItem in constraints) {
					NXDBIntfLib.NConstraint nConstraint = constraintItem;
					AnalyzeConstraint(ref nConstraint,ref ConstraintID,ref DrwID);
					// Each constraint's COM object is released right after it is written so
					// references do not pile up across drawings (a host without COM gives plain objects).
					if (Marshal.IsComObject(nConstraint))
						Marshal.ReleaseComObject(nConstraint);
					nConstraint = null;
					ConstraintID++;
				}
				if (constraints != null) {
					if (Marshal.IsComObject(constraints))
						Marshal.ReleaseComObject(constraints);
					// After the collection wrapper is released, pending finalizers run and a
					// collection is forced to free COM wrappers before shape processing starts.
					GC.WaitForPendingFinalizers();
					GC.Collect();
					constraints = null;
				}
				//---------
				//Do for each layer {back, front} In order to have the shapes in the same order when reading the nif file.
				for (Layer = 0; Layer <= 1; Layer++) {
					//If the user chose only to export selection parts
					if (bIsSelection) {
						//Only export matters for the front layer
						if (Layer == 0) {
							continue;
						}
						// In selection mode the host's selected devices replace the layer's
						// shapes, so only the Layer 1 pass runs and the back collection stays
						// null.
						shps = oApplication.GetSelectedDevices();
					} else {
						shps = CurDrw.Shapes[(NXDBIntfLib.layerType)Layer];
					}
					nTotal = shps.Count;
					// Collecs ends up as this layer's own collection: pBackCollection for Layer 0,
					// pFrontCollection for Layer 1. Those two are what get stored per drawing
					// after the loop.
					Collecs = new Microsoft.VisualBasic.Collection();
					if (Layer == 0) {
						pBackCollection = new Microsoft.VisualBasic.Collection();
						Collecs = pBackCollection;
					} else {
						pFrontCollection = new Microsoft.VisualBasic.Collection();
						Collecs = pFrontCollection;
					}
					// Initialize the ComponentShapes Collection
					ComponentShapes = new Microsoft.VisualBasic.Collection();
					// The form's bar shows a percentage from 0 to 100 and is reset for each pass.
					// DoEvents lets the form repaint while the COM calls run on the UI thread.
					ExportNIF.My.MyProject.Forms.fProgBar.Show();
					ExportNIF.My.MyProject.Forms.fProgBar.ProgBarDevices.Maximum = 100;
					ExportNIF.My.MyProject.Forms.fProgBar.ProgBarDevices.Value = 0;
					Application.DoEvents();
					nCounter = 0;
					foreach (NXDBIntfLib.NShape shpLoop in shps) {
						NXDBIntfLib.NShape shpItem = shpLoop;
						nCounter++;
						// Uses Math.Round's default round-half-to-even rule: shape 3 of 8 gives
						// 37.5, shown as 38, and shape 1 of 8 gives 12.5, shown as 12. nTotal is
						// at least 1 whenever the loop body runs.
						nPercent = (int)Math.Round((double)nCounter / (double)nTotal * 100.0);
						ExportNIF.My.MyProject.Forms.fProgBar.txtDevicesPercent.Text = Conversions.ToString(nPercent) + "%";
						ExportNIF.My.MyProject.Forms.fProgBar.ProgBarDevices.Value = nPercent;
						Application.DoEvents();
						bool insideCloset = false;
						// Each top-level shape starts outside any device, so insideCloset is
						// false. UngroupShape appends the shape and its relevant descendants to
						// Collecs, parents before children.
						UngroupShape(ref shpItem, ref Collecs, ref insideCloset);
					}

                    nCounter = 0;
                    // The second pass walks the flattened collection. Its count can exceed the
                    // top-level count because nested shapes are included.
                    nTotal = Collecs.Count;
                    ExportNIF.My.MyProject.Forms.fProgBar.ProgBarDevices.Maximum = 100;
                    ExportNIF.My.MyProject.Forms.fProgBar.ProgBarDevices.Value = 0;
                    ExportNIF.My.MyProject.Forms.fProgBar.txtDevicesPercent.Text = "0%";

                    foreach (NXDBIntfLib.NShape shpLoop in Collecs) {
						NXDBIntfLib.NShape shpItem = shpLoop;
						nCounter++;
						if (shpItem != null) {
							nPercent = (int)Math.Round((double)nCounter / (double)nTotal * 100.0);
							ExportNIF.My.MyProject.Forms.fProgBar.txtDevicesPercent.Text = Conversions.ToString(nPercent) + "%";
							ExportNIF.My.MyProject.Forms.fProgBar.ProgBarDevices.Value = nPercent;
							//Skip hidden shapes when filtering is used
							if (~shpItem.Visible != 0 && m_UseFiltering) {
								continue;
							}
							short nParentID = 0;
							// AnalyzeShape receives parent ID 0 for every collected shape, nested
							// ones included. The drawing ID and the shared bundle flags go in by
							// ref.
							AnalyzeShape(ref shpItem, ref DrwID, ref nParentID, ref bBundle, ref bPreConf);

							oGui.StepProgressBar();
						}
                    }
				}
				// DrwID must lie between 0 and 1000 to fit the 1001-slot arrays. A larger ID
				// throws here and ends in the catch below.
				CollecDrwArrayFront[DrwID] = pFrontCollection;
				CollecDrwArrayBack[DrwID] = pBackCollection;
				pFrontCollection = null;
				pBackCollection = null;
                // End the progress bar.
                oGui.EndProgressBar();
                return;
			} catch (Exception excep) {
				// The failure is logged through mUtils.ErrorMsgLog under this procedure's name,
				// and the method returns without rethrowing.
				ProjectData.SetProjectError(excep);
                Microsoft.VisualBasic.ErrObject errLocal = Information.Err();
				object oErrDesc = errLocal.Description;
				string strFile = "mExport.bas";
				string strProc = "ListDrawingShapes";
				MsgBoxStyle msgStyle = MsgBoxStyle.Critical;
				string strTitle = "Converting to NIF File";
				bool bLog = true;
				short nLine = -1;
				string strPrefix = "Error Description  : ";
				string strLogFile = "Errors.Txt";
				mUtils.ErrorMsgLog(ref oErrDesc, ref strFile, ref strProc, ref msgStyle, ref strTitle, ref bLog, ref nLine, ref strPrefix, ref strLogFile);

                errLocal.Description = Conversions.ToString(oErrDesc);
				ProjectData.ClearProjectError();
			}

		}

		//Check if the shape is a bundle 
		public static bool IsBundle(ref NXDBIntfLib.NDevice ShapeItem)
		{
			// Only devices whose PlatformType reads as 3 are asked for IsBundle, and a nonzero
			// value means bundle. Any other platform type gives false, as does the -1 that
			// GetPlatformType returns on error or an exception from IsBundle itself.
			bool funcIsBundle = false;
			try {
				if (GetPlatformType(ref ShapeItem) == 3) {
					funcIsBundle = ShapeItem.IsBundle != 0;
				} else {
					funcIsBundle = false;
				}

			} catch (Exception excep) {
				funcIsBundle = false;
			}
			return funcIsBundle;
		}

		public static bool IsPreConfig(ref NXDBIntfLib.NDevice ShapeItem)
		{
			// Uses the same gate as IsBundle. For platform type 3 the definition at indexer 1 is
			// read, and a nonzero IsPreConfig means pre-configured. A null definition, another
			// platform or an exception gives false.
			bool funcIsPreConfig = false;
			try {
				if (GetPlatformType(ref ShapeItem) == 3) {
					if (ShapeItem.DeviceDefinition[1] != null) {
						funcIsPreConfig = ShapeItem.DeviceDefinition[1].IsPreConfig != 0;
					}
				} else {
					funcIsPreConfig = false;
				}

			} catch (Exception excep) {
				funcIsPreConfig = false;
			}
			return funcIsPreConfig;
		}



		//People shapes contain platformtype=3 (Netmap treats them as 3D devices though they are 2D)
		//If we check the platformtype on a network shape it will raise an error
		//
		private static short GetPlatformType(ref NXDBIntfLib.NDevice Device)
		{
			// The checked cast throws OverflowException for values outside the short range. That
			// and any COM error from PlatformType both return -1, which IsBundle and IsPreConfig
			// treat as not 3.
			try {
				return checked((short)Device.PlatformType);
			} catch (Exception excep) {
				return -1;
			}

		}





		/// <summary>
		/// Appends one Devices row at the current DvID and Layer; this method does not advance
		/// DvID. Non-link types take size, position and angle from pShape. The link type stores
		/// LinkCount in Link ID and leaves the geometry columns empty. Any exception is caught and
		/// ignored.
		/// </summary>
		private static void SaveShapeRecord(int pParentID, ref mUtils.eDeviceTypes pDeviceType, ref NXDBIntfLib.NShape pShape, ref string pLibName, ref string pDeviceName, int pPictureShapeID, [Optional, DefaultParameterValue(true)] ref bool pUseCenter, [Optional, DefaultParameterValue(false)] ref bool pChasisContainer, [Optional, DefaultParameterValue(0d)] ref double LinkedDrawingID)
		{
			try {
				double width;
				double height;
                NXDBIntfLib.NPoint NsPos;
                
                Microsoft.Office.Interop.Access.Dao.Recordset Recds = NIFDevices;
				Recds.AddNew();
				Recds.Fields["Device ID"].Value = DvID;
				// Names are cut to 255 characters, the size of the Device Name column. The library
				// name is written as given into its 100-character column.
				if (Operators.CompareString(pDeviceName, "", false) != 0) {
					Recds.Fields["Device Name"].Value = Strings.Left(pDeviceName, 255);
				}
				Recds.Fields["Parent ID"].Value = pParentID;
				if (Operators.CompareString(pLibName, "", false) != 0) {
					Recds.Fields["Library Device Name"].Value = pLibName;
				}
				Recds.Fields["Device Type"].Value = pDeviceType;
				// A picture ID of 0, which is AddShape's result on failure, leaves shape ID empty.
				if (pPictureShapeID > 0) {
					Recds.Fields["shape ID"].Value = pPictureShapeID;
				}
				Recds.Fields["Layer"].Value = Layer;
				if (pDeviceType != mUtils.eDeviceTypes.DeviceTypeLink) {
                    //Shape Compensate Left, Top
                    double SCL, SCT;
					{
						// Example: left 10, top 20, right 50, bottom 80 gives width 40 and height
						// 60. Math.Abs keeps them positive whichever edge is larger. Without
						// pUseCenter the position is (10 + 20, 20 + 30) = (30, 50).
						NXDBIntfLib.NRect var__ = pShape.Rect;
						SCT = var__.top;
						SCL = var__.left;
						width = Math.Abs(SCL - var__.right);
						height = Math.Abs(var__.bottom - SCT);
					}
					Recds.Fields["Shape Size X"].Value = width;
					Recds.Fields["Shape Size Y"].Value = height;
					if (pUseCenter) {
						NsPos = pShape.Center;
						Recds.Fields["Shape Position X"].Value = NsPos.x;
						Recds.Fields["Shape Position Y"].Value = NsPos.y;
					} else {
						Recds.Fields["Shape Position X"].Value = (SCL + width / 2.0);
						Recds.Fields["Shape Position Y"].Value = (SCT + height / 2.0);
					}
					Recds.Fields["Angle"].Value = pShape.Angle[NXDBIntfLib.rotationUnits.DEGREES];
				} else {
					// Link rows carry the static LinkCount, not LnkID.
					Recds.Fields["Link ID"].Value = LinkCount;
                }
				if (pDeviceType == mUtils.eDeviceTypes.DeviceTypeDrwShortcut | pDeviceType == mUtils.eDeviceTypes.DeviceTypeSubDrawing) {
					Recds.Fields["LinkedDrawingUID"].Value = LinkedDrawingID;
				}
				// pShape is tested for null only here. A null shape therefore works only for the
				// link type, whose branch does not touch pShape before this point.
				if ((pShape != null)) {
                    if (!string.IsNullOrEmpty(pShape.Constraints))
                        Recds.Fields["Constraints"].Value = pShape.Constraints;
                }
				Recds.Update(1, false);
				Recds = null;
			} catch (Exception excep) {
			}

		}

		//Get the description of a view mode
		private static string GetViewModeDesc(ref object pViewMode)
		{
			// Maps a view-mode number to its name using VB object comparison, so any numeric type
			// holding 0 to 4 matches: 2 gives "Schematic". Any other number yields an empty
			// string.
			string strGetViewModeDesc = null;
			try {
				string strDesc = string.Empty;
				 strGetViewModeDesc = "";
				if (Operators.ConditionalCompareObjectEqual(pViewMode, 0, false)) {
                    strDesc = "Front";
				} else if (Operators.ConditionalCompareObjectEqual(pViewMode, 1, false)) {
                    strDesc = "Rear";
				} else if (Operators.ConditionalCompareObjectEqual(pViewMode, 2, false)) {
                    strDesc = "Schematic";
				} else if (Operators.ConditionalCompareObjectEqual(pViewMode, 3, false)) {
                    strDesc = "Custom 1";
				} else if (Operators.ConditionalCompareObjectEqual(pViewMode, 4, false)) {
                    strDesc = "Custom 2";
				}
                strGetViewModeDesc = strDesc;

			} catch (Exception excep) {
			}
			return strGetViewModeDesc;

		}

		/// <summary>
		/// Returns the Shapes ID of the picture for pShape, exporting a new picture only when
		/// needed. A repeated cached name reuses the first ID. Jpg exports, exports with children,
		/// unnamed shapes and names not seen before get the next ShapeCount. Returns 0 if anything
		/// throws.
		/// </summary>
		private static int AddShape(ref NXDBIntfLib.NShape pShape, ref string pShapeName, [Optional, DefaultParameterValue("emf")] ref string extantion, [Optional, DefaultParameterValue(false)] ref bool pWithChilds)
		{
			int psId = 0;
			try {
			    string fileName;
				string pictDirPath;
				string ShapeName = "";
				// An explicit name wins. Otherwise the name of the object's front-view picture is
				// used. A shape whose NObject is null, for which TypeName gives "Nothing", keeps
				// an empty name.
				if (Operators.CompareString(pShapeName, "", false) != 0) {
                    ShapeName = pShapeName;
				} else {
					if ((!string.Equals(Information.TypeName(pShape.NObject), "Nothing", System.StringComparison.Ordinal))) {
                        if (pShape.NObject.Picture[NXDBIntfLib.viewID.FRONT_VIEW_ID] != null) {
                            ShapeName = pShape.NObject.Picture[NXDBIntfLib.viewID.FRONT_VIEW_ID].Name;
						}
					}
				}

                string strExtension = extantion;
                if (!(bSaveNIF)) {
					// Create the pictures folder if it does not exist
					if (Operators.CompareString(FileSystem.Dir(System.IO.Path.GetTempPath() + "\\NIFPictures", FileAttribute.Directory), "", false) == 0) {
                        FileSystem.MkDir(System.IO.Path.GetTempPath() + "\\NIFPictures");
					}
					//This is the temp file where the shape pictures will be copies - the exact file name is set when the picture is copied
					fileName = System.IO.Path.GetTempPath() + "\\NIFPictures\\";
				} else {
					// In database mode every picture passes through the single file temp.<ext> in
					// the temp folder, after its trailing separator is stripped and one added
					// back. The file is read and deleted before the next export reuses the name.
					pictDirPath = System.IO.Path.GetTempPath();
					if (Operators.CompareString(Strings.Right(pictDirPath, 1), "\\", false) == 0) {
						pictDirPath = Strings.Left(pictDirPath, Strings.Len(pictDirPath) - 1);
					}

					fileName = pictDirPath + "\\temp." + strExtension;
				}

				Microsoft.Office.Interop.Access.Dao.Recordset RecSetTemp = NIFShapes;
                int shapeId = 0;
				// Sub-Drawing and Drawing Shortcut names are never looked up, so they get a new
				// picture each time. The lookup scans columns 1 to UBound of ShapesNames,
				// comparing the names in row 1 and taking the ID from row 2. ShapesNames must
				// already be allocated; otherwise UBound throws and 0 is returned.
				if (Operators.CompareString(ShapeName, "", false) != 0 & Operators.CompareString(ShapeName, "Sub-Drawing", false) != 0 & Operators.CompareString(ShapeName, "Drawing Shortcut", false) != 0) {
                    int tempForEndVar = Information.UBound(ShapesNames, 2);
					for (int index = 1; index <= tempForEndVar; index++) {
						if (Operators.ConditionalCompareObjectEqual(ShapeName, ShapesNames[1, index], false)) {
							// The picture already exists, need not to be saved in the NIF file
                            shapeId = Conversions.ToInteger(ShapesNames[2, index]);
							break;
						}
					}
				}
				// A new ID is issued when the format is jpg, children are included, no cached
				// entry matched (shapeId still 0) or the name is empty. Example: with ShapeCount
				// at 7 the new picture gets ID 8.
				if (Operators.CompareString(extantion, "jpg", false) == 0 | pWithChilds | shapeId == 0 | Operators.CompareString(ShapeName, "", false) == 0) {
					ShapeCount = ShapeCount + 1;
                    shapeId = ShapeCount;

					//The Jpg type is not stored in the Array of shapes because one device may have many Jpg files

					if (!bSaveNIF) {
						fileName = fileName + Conversions.ToString(ShapeCount) + "." + strExtension;
					}

					if (Operators.CompareString(extantion, "jpg", false) == 0 | pWithChilds) {
						pShape.Export(fileName, (NXDBIntfLib.shapeFilter)(-1));
					} else {
						pShape.Export(fileName, (NXDBIntfLib.shapeFilter)(pWithChilds ? -1 : 0));
					}

					if ((bSaveNIF)) {
                        byte[] mBuffer;
						int mFileLen;

						mFileLen = (int)(FileSystem.FileLen(fileName));
						// The buffer is the file's length, so one FileGet reads the whole picture
						// (a longer one reads past the end). Each chunk read is appended to the
						// same Shape field of the new record.
						mBuffer = new byte[mFileLen];

						//Write the picture to the database
						RecSetTemp.AddNew();
						// File number 1 is used, so no other file may be open under that number
						// while this runs.
						FileSystem.FileOpen(1, fileName, OpenMode.Binary, OpenAccess.Default, OpenShare.Default, -1);
						while (!FileSystem.EOF(1)) {
							Array aBuffer = mBuffer;
							FileSystem.FileGet(1, ref aBuffer, -1, false, false);
							mBuffer = (byte[])aBuffer;
							RecSetTemp.Fields["Shape"].AppendChunk(mBuffer);
						}
						FileSystem.FileClose(new int[]{1});

						if (Operators.CompareString(FileSystem.Dir(fileName, FileAttribute.Normal), "", false) != 0) {
							FileSystem.Kill(fileName);
						}

						// shape ID and Shape Type, which is the extension held in a 4-character
						// column, are set after the binary data. Update then commits the row.
						RecSetTemp.Fields["shape ID"].Value = shapeId;
						RecSetTemp.Fields["Shape Type"].Value = strExtension;
						RecSetTemp.Update(1, false);

					}


					// Only named, non-jpg, childless pictures are cached. Example: if
					// UBound(ShapesNames, 2) is 3, MaxIndex is 4 and the cells are copied into a
					// new [3, 5] array. The name and ID then go into column 4.
					if (Operators.CompareString(extantion, "jpg", false) != 0 & !pWithChilds & Operators.CompareString(ShapeName, "", false) != 0) {
						int MaxIndex = Information.UBound(ShapesNames, 2) + 1;
						ShapesNames = (object[,])Utils.CopyArray(ShapesNames, new object[3, MaxIndex + 1]);
						ShapesNames[1, MaxIndex] = ShapeName;
						ShapesNames[2, MaxIndex] = ShapeCount;
					}

				}

				RecSetTemp = null;
				psId = shapeId;
			} catch (Exception excep) {
			}
			return psId;

		}

		/// <summary>
		/// Writes one Links row and its ordered Link Positions rows for a path shape. Outside
		/// AutoCAD mode a row is written only when both ends are connected. Each end's device
		/// number is looked up in DevMap and is 0 when the end has no object or its ID is not
		/// mapped. In AutoCAD mode the path is written without endpoints, pattern or arrow style.
		/// Returns null; errors are reported to the host and logged.
		/// </summary>
		private static object AnalyzeLinks(ref NXDBIntfLib.NPathShape pShape)
		{
			object functionReturnValue = null;
			short DefaultValue;
			try {
				functionReturnValue = null;
				NXDBIntfLib.NShape Nshape1 = pShape.Connect1;
				NXDBIntfLib.NShape ShapeTwo = pShape.Connect2;

				object oDevice;
				object oDestDevice;
				string keyString;
				int DeviceNum1;
				int DeviceNum2;
				float TxtX1;
				float TxtY1;
				float TxtX2;
				float TxtY2;
				int PointIndex;

                // The & operators evaluate all three tests. A path missing either connection in
                // normal mode writes nothing and does not use up a link ID.
                if ((Nshape1 != null) & (ShapeTwo != null) & !bIsAutoCad) {
					LnkID++; //Increment link ids
					oDevice = Nshape1.NObject;
					oDestDevice = ShapeTwo.NObject;
					DeviceNum1 = 0;
					DeviceNum2 = 0;
					TxtX1 = Nshape1.Center.x;
					TxtY1 = Nshape1.Center.y;
					TxtX2 = ShapeTwo.Center.x;
					TxtY2 = ShapeTwo.Center.y;
					if (oDevice != null) {
						// UniqueID is read by late binding because the end object is held as
						// object. Its string form is the DevMap key.
						keyString = Conversions.ToString(NewLateBinding.LateGet(oDevice, null, "UniqueID", new object[0], null, null, null));
						if (DevMap.Contains(keyString)) {
							DeviceNum1 = Conversions.ToInteger(DevMap[keyString]);
						} else {
							DeviceNum1 = 0;
						}
					}
					if (oDestDevice != null) {
						keyString = Conversions.ToString(NewLateBinding.LateGet(oDestDevice, null, "UniqueID", new object[0], null, null, null));
						if (DevMap.Contains(keyString)) {
							DeviceNum2 = Conversions.ToInteger(DevMap[keyString]);
						} else {
							DeviceNum2 = 0;
						}
					}

					Microsoft.Office.Interop.Access.Dao.Recordset RecSetLinks = NIFLinks;
					RecSetLinks.AddNew();
					RecSetLinks.Fields["Link ID"].Value = LnkID;
					// DefaultValue is reset before each getter because it is passed by ref. Each
					// getter falls back to it when the host property throws: 0 for color,
					// thickness, pattern and arrow style, and 4 for style.
					DefaultValue = 0;
					RecSetLinks.Fields["Link Color"].Value = GetLinkColor(ref pShape, ref DefaultValue);
					DefaultValue = 0;
					RecSetLinks.Fields["Link Thickness"].Value = GetLinkThickness(ref pShape, ref DefaultValue);
					DefaultValue = 4;
					RecSetLinks.Fields["Link Style"].Value = GetLinkStyle(ref pShape, ref DefaultValue);
					DefaultValue = 0;
					RecSetLinks.Fields["Link_Pattern"].Value = GetLinkPattern(ref pShape, ref DefaultValue);
					DefaultValue = 0;
					RecSetLinks.Fields["Link_Arrow_Style"].Value = GetLinkArrowStyle(ref pShape, ref DefaultValue);
					RecSetLinks.Fields["Device1"].Value = DeviceNum1;
					RecSetLinks.Fields["Device2"].Value = DeviceNum2;
					RecSetLinks.Update(1, false);
					RecSetLinks = null;

					System.Windows.Forms.Application.DoEvents();

					// for saving the points of the link in the right order by ID
					PointIndex = 1;
					// Points are numbered 1, 2, 3 and so on in the order the host's Points
					// collection yields them, each row tagged with the link's ID. Sorting on Point
					// Number rebuilds the path.
					foreach (NXDBIntfLib.NPoint pointTmp in pShape.Points) {
						Microsoft.Office.Interop.Access.Dao.Recordset RecSetPoints = NIFLinkPositions;
						RecSetPoints.AddNew();
						RecSetPoints.Fields["Link ID"].Value = LnkID;
						RecSetPoints.Fields["Point Number"].Value = PointIndex;
						RecSetPoints.Fields["PosX"].Value = pointTmp.x;
						RecSetPoints.Fields["PosY"].Value = pointTmp.y;
						RecSetPoints.Update(1, false);
						PointIndex = PointIndex + 1;
						RecSetPoints = null;
					}
				} else if (bIsAutoCad) {
					LnkID++; //Increment link ids
					Microsoft.Office.Interop.Access.Dao.Recordset RecSetLinks = NIFLinks;
					RecSetLinks.AddNew();
					RecSetLinks.Fields["Link ID"].Value = LnkID;
					DefaultValue = 0;
					RecSetLinks.Fields["Link Color"].Value = GetLinkColor(ref pShape, ref DefaultValue);
					DefaultValue = 0;
					RecSetLinks.Fields["Link Thickness"].Value = GetLinkThickness(ref pShape, ref DefaultValue);
					DefaultValue = 4;
					RecSetLinks.Fields["Link Style"].Value = GetLinkStyle(ref pShape, ref DefaultValue);
					RecSetLinks.Update(1, false);
					RecSetLinks = null;

					PointIndex = 1;
					foreach (NXDBIntfLib.NPoint pointTmp in pShape.Points) {
						Microsoft.Office.Interop.Access.Dao.Recordset RecSetPoints = NIFLinkPositions;
						RecSetPoints.AddNew();
						RecSetPoints.Fields["Link ID"].Value = LnkID;
						RecSetPoints.Fields["Point Number"].Value = PointIndex;
						RecSetPoints.Fields["PosX"].Value = pointTmp.x;
						RecSetPoints.Fields["PosY"].Value = pointTmp.y;
						RecSetPoints.Update(1, false);
						PointIndex = PointIndex + 1;
						RecSetPoints = null;
					}
				}
			} catch (Exception excep) {
				ProjectData.SetProjectError(excep);
                oGui.PrintMessage("Error - fail to export link.", 0);
				Microsoft.VisualBasic.ErrObject errLocal = Information.Err();
				object oErrDesc = errLocal.Description;
				string strFile = "mExport.bas";
				string strProc = "AnalyzeLinks";
				MsgBoxStyle msgStyle = MsgBoxStyle.Critical;
				string strTitle = TITLE_DESC;
				bool bLog = true;
				DefaultValue = -1;
				string strPrefix = "Error Description  : ";
				string strLogFile = "Errors.Txt";
				mUtils.ErrorMsgLog(ref oErrDesc, ref strFile, ref strProc, ref msgStyle, ref strTitle, ref bLog, ref DefaultValue, ref strPrefix, ref strLogFile);
				errLocal.Description = Conversions.ToString(oErrDesc);
				ProjectData.ClearProjectError();
			}
			return functionReturnValue;

		}

		/// <summary>
		/// Returns the path's Color, or DefaultValue when reading it throws. mUtils.gSilent is
		/// saved, set to true for the ErrorMsgLog call and then restored, so the caller's setting
		/// survives. The log names the procedure GetLinkProperty.
		/// </summary>
		public static object GetLinkColor(ref NXDBIntfLib.NPathShape pShape, ref short DefaultValue)
		{
			object funcGetLinkColor = null;
			try {
				funcGetLinkColor = pShape.Color;

			} catch (Exception excep) {
				ProjectData.SetProjectError(excep);
				funcGetLinkColor = DefaultValue;
				bool bSilent = mUtils.gSilent;
				mUtils.gSilent = true;
				Microsoft.VisualBasic.ErrObject errLocal = Information.Err();
				object oErrDesc = errLocal.Description;
				string strFile = "mExport.bas";
				string strProc = "GetLinkProperty";
				MsgBoxStyle msgStyle = MsgBoxStyle.Critical;
				string strTitle = TITLE_DESC;
				bool bLog = true;
				short nLine = -1;
				string strPrefix = "Error Description  : ";
				string strLogFile = "Errors.Txt";
				mUtils.ErrorMsgLog(ref oErrDesc, ref strFile, ref strProc, ref msgStyle, ref strTitle, ref bLog, ref nLine, ref strPrefix, ref strLogFile);
				errLocal.Description = Conversions.ToString(oErrDesc);
				mUtils.gSilent = bSilent;
				ProjectData.ClearProjectError();
			}
			return funcGetLinkColor;
		}

		/// <summary>
		/// Follows the same pattern as GetLinkColor for Thickness: the host value, or DefaultValue
		/// after a logged failure.
		/// </summary>
		public static object GetLinkThickness(ref NXDBIntfLib.NPathShape pShape, ref short DefaultValue)
		{
			object funcGetLinkThickness = null;
			try {
				funcGetLinkThickness = pShape.Thickness;

			} catch (Exception excep) {
				ProjectData.SetProjectError(excep);
				funcGetLinkThickness = DefaultValue;
				bool bSilent = mUtils.gSilent;
				mUtils.gSilent = true;
				Microsoft.VisualBasic.ErrObject errLocal = Information.Err();
				object oErrDesc = errLocal.Description;
				string strFile = "mExport.bas";
				string strProc = "GetLinkProperty";
				MsgBoxStyle msgStyle = MsgBoxStyle.Critical;
				string strTitle = TITLE_DESC;
				bool bLog = true;
				short nLine = -1;
				string strPrefix = "Error Description  : ";
				string strLogFile = "Errors.Txt";
				mUtils.ErrorMsgLog(ref oErrDesc, ref strFile, ref strProc, ref msgStyle, ref strTitle, ref bLog, ref nLine, ref strPrefix, ref strLogFile);
				errLocal.Description = Conversions.ToString(oErrDesc);
				mUtils.gSilent = bSilent;
				ProjectData.ClearProjectError();
			}
			return funcGetLinkThickness;
		}

		public static object GetLinkPattern(ref NXDBIntfLib.NPathShape pShape, ref short DefaultValue)
		{
			
			object functionReturnValue = null;
			MSXML2.DOMDocument60 oXMLDoc = new MSXML2.DOMDocument60();
			try {
				oXMLDoc.loadXML(pShape.XML);

				MSXML2.IXMLDOMAttribute oAttribute = (MSXML2.IXMLDOMAttribute)oXMLDoc.selectSingleNode("*/line").attributes.getNamedItem("linePattern");

				if (oAttribute != null) {
					object Value = oAttribute.nodeValue;
					if (Operators.ConditionalCompareObjectEqual(Value, "PS_SOLID", false))
						functionReturnValue = 1;
					else if (Operators.ConditionalCompareObjectEqual(Value, "PS_DOT", false))
						functionReturnValue = 2;
					else if (Operators.ConditionalCompareObjectEqual(Value, "PS_DASH", false))
						functionReturnValue = 3;
					else if (Operators.ConditionalCompareObjectEqual(Value, "PS_DASHDOT", false))
						functionReturnValue = 4;
					else if (Operators.ConditionalCompareObjectEqual(Value, "PS_DASHDOTDOT", false))
						functionReturnValue = 5;
					else
						functionReturnValue = DefaultValue;
				} else {
					functionReturnValue = DefaultValue;
				}
                oXMLDoc = null;
			} catch (Exception excep) {
				ProjectData.SetProjectError(excep);
                functionReturnValue = DefaultValue;
				bool bSilent = mUtils.gSilent;
				mUtils.gSilent = true;
				Microsoft.VisualBasic.ErrObject errLocal = Information.Err();
				object oErrDesc = errLocal.Description;
				string strFile = "mExport.bas";
				string strProc = "GetLinkProperty";
				MsgBoxStyle msgStyle = MsgBoxStyle.Critical;
				string strTitle = TITLE_DESC;
				bool bLog = true;
				short nLine = -1;
				string strPrefix = "Error Description  : ";
				string strLogFile = "Errors.Txt";
				mUtils.ErrorMsgLog(ref oErrDesc, ref strFile, ref strProc, ref msgStyle, ref strTitle, ref bLog, ref nLine, ref strPrefix, ref strLogFile);
				errLocal.Description = Conversions.ToString(oErrDesc);
				mUtils.gSilent = bSilent;
				ProjectData.ClearProjectError();
			}
			return functionReturnValue;
        }

		public static object GetLinkArrowStyle(ref NXDBIntfLib.NPathShape pShape, ref short DefaultValue)
		{
			object functionReturnValue = null;

			MSXML2.DOMDocument60 oXMLDoc = new MSXML2.DOMDocument60();
			try {
				oXMLDoc.loadXML(pShape.XML);

				object oAttribute = oXMLDoc.selectSingleNode("*/line").attributes.getNamedItem("arrowStyle");

				if (oAttribute != null) {
					object Value = NewLateBinding.LateGet(oAttribute, null, "nodeValue", new object[0], null, null, null);
					if (Operators.ConditionalCompareObjectEqual(Value, "LEFT_ARROW", false))
						functionReturnValue = 1;
					else if (Operators.ConditionalCompareObjectEqual(Value, "RIGHT_ARROW", false))
						functionReturnValue = 2;
					else if (Operators.ConditionalCompareObjectEqual(Value, "BOTH_ARROW", false))
						functionReturnValue = 3;
					else
						functionReturnValue = DefaultValue;
				} else {
					functionReturnValue = DefaultValue;
				}
                oXMLDoc = null;
			} catch (Exception excep) {
				ProjectData.SetProjectError(excep);
                functionReturnValue = DefaultValue;
				bool bSilent = mUtils.gSilent;
				mUtils.gSilent = true;
				Microsoft.VisualBasic.ErrObject errLocal = Information.Err();
				object oErrDesc = errLocal.Description;
				string strFile = "mExport.bas";
				string strProc = "GetLinkProperty";
				MsgBoxStyle msgStyle = MsgBoxStyle.Critical;
				string strTitle = TITLE_DESC;
				bool bLog = true;
				short nLine = -1;
				string strPrefix = "Error Description  : ";
				string strLogFile = "Errors.Txt";
				mUtils.ErrorMsgLog(ref oErrDesc, ref strFile, ref strProc, ref msgStyle, ref strTitle, ref bLog, ref nLine, ref strPrefix, ref strLogFile);
				errLocal.Description = Conversions.ToString(oErrDesc);
				mUtils.gSilent = bSilent;
				ProjectData.ClearProjectError();
			}
			return functionReturnValue;
        }

		/// <summary>
		/// Style getter with the same fallback and logging as GetLinkColor. AnalyzeLinks passes 4
		/// as its default.
		/// </summary>
		public static object GetLinkStyle(ref NXDBIntfLib.NPathShape pShape, ref short DefaultValue)
		{
			object funcGetLinkStyle = null;
			try {
				funcGetLinkStyle = pShape.Style;

			} catch (Exception excep) {
				ProjectData.SetProjectError(excep);
				funcGetLinkStyle = DefaultValue;
				bool bSilent = mUtils.gSilent;
				mUtils.gSilent = true;
				Microsoft.VisualBasic.ErrObject errLocal = Information.Err();
				object oErrDesc = errLocal.Description;
				string strFile = "mExport.bas";
				string strProc = "GetLinkProperty";
				MsgBoxStyle msgStyle = MsgBoxStyle.Critical;
				string strTitle = TITLE_DESC;
				bool bLog = true;
				short nLine = -1;
				string strPrefix = "Error Description  : ";
				string strLogFile = "Errors.Txt";
				mUtils.ErrorMsgLog(ref oErrDesc, ref strFile, ref strProc, ref msgStyle, ref strTitle, ref bLog, ref nLine, ref strPrefix, ref strLogFile);
				errLocal.Description = Conversions.ToString(oErrDesc);
				mUtils.gSilent = bSilent;
				ProjectData.ClearProjectError();
			}
			return funcGetLinkStyle;
		}

		/// <summary>
		/// Reads Color, Thickness or Style by name, matched case-sensitively. Any other name
		/// returns 0 rather than DefaultValue, which is used only when the host property throws.
		/// </summary>
		public static object GetLinkProperty(ref NXDBIntfLib.NPathShape pShape, ref string PropertyName, ref short DefaultValue)
		{
			object funcGetLinkProperty = null;
			try {
				switch (PropertyName) {
					case "Color":
						funcGetLinkProperty = pShape.Color;
						break;
					case "Thickness":
						funcGetLinkProperty = pShape.Thickness;
						break;
					case "Style":
						funcGetLinkProperty = pShape.Style;
						break;
					default:
						funcGetLinkProperty = 0;
						break;
				}

			} catch (Exception excep) {
				ProjectData.SetProjectError(excep);
				funcGetLinkProperty = DefaultValue;
				bool bSilent = mUtils.gSilent;
				mUtils.gSilent = true;
				Microsoft.VisualBasic.ErrObject errLocal = Information.Err();
				object oErrDesc = errLocal.Description;
				string strFile = "mExport.bas";
				string strProc = "GetLinkProperty";
				MsgBoxStyle msgStyle = MsgBoxStyle.Critical;
				string strTitle = TITLE_DESC;
				bool bLog = true;
				short nLine = -1;
				string strPrefix = "Error Description  : ";
				string strLogFile = "Errors.Txt";
				mUtils.ErrorMsgLog(ref oErrDesc, ref strFile, ref strProc, ref msgStyle, ref strTitle, ref bLog, ref nLine, ref strPrefix, ref strLogFile);
				errLocal.Description = Conversions.ToString(oErrDesc);
				mUtils.gSilent = bSilent;
				ProjectData.ClearProjectError();
			}
			return funcGetLinkProperty;

		}

		/// <summary>
		/// Removing the spaces and the "#" characters from a string
		/// </summary>
		/// <param name="ST"></param>
		/// <returns></returns>
		/// <remarks></remarks>
		public static object ClearSpaces(ref string ST)
		{
			object functionReturnValue = null;

			System.Windows.Forms.Application.DoEvents();

			if ((Information.IsDBNull(ST))) {
				return functionReturnValue;
			}

			// Each character is kept unless it is a space or '#': "Rack #12 A" becomes "Rack12A".
			// A null string has length 0, so the result is an empty string.
			int IteratorsCounter = 0;
			string STReturn = "";
			int IteratorsLength = Strings.Len(ST);
			for (IteratorsCounter = 1; IteratorsCounter <= IteratorsLength; IteratorsCounter++) {
				if ((!string.Equals(Strings.Mid(ST, IteratorsCounter, 1), " ", System.StringComparison.OrdinalIgnoreCase) & !string.Equals(Strings.Mid(ST, IteratorsCounter, 1), "#", System.StringComparison.OrdinalIgnoreCase))) {
					STReturn = STReturn + Strings.Mid(ST, IteratorsCounter, 1);
				}
			}
			functionReturnValue = STReturn;
			return functionReturnValue;

		}


		/// <summary>
		/// Process links between devices that connects from different pages
		/// </summary>
		/// <param name="ParentId"></param>
		/// <remarks></remarks>
		public static void ProcessChildrenForLinks(ref NXDBIntfLib.NDrawing drwParent, int ParentId)
		{
			// Walks the child drawings depth-first, enumerating drwParent[0] as the drawing's
			// children. currentDrwID is a shared counter advanced before each drawing, so
			// numbering is pre-order. Example: starting at 1 with children A and B, where A has
			// child A1, the IDs are A = 2, A1 = 3 and B = 4.
			try {
                
                foreach (NXDBIntfLib.NDrawing drwItem in drwParent[0])
                {
					NXDBIntfLib.NDrawing NDraw = drwItem;
					currentDrwID = currentDrwID + 1;
					oGui.PrintMessage(DateAndTime.TimeString + " - Processing links in Drawing..." + NDraw.Name, 0);
					ExportNIF.My.MyProject.Forms.fProgBar.txtDevicesCounter.Text = Conversions.ToString(currentDrwID);
					Application.DoEvents();
					ListDrawingShapesForLinks(ref NDraw, ref currentDrwID);
					ProcessChildrenForLinks(ref NDraw, currentDrwID);
				}

			} catch (Exception excep) {
				// Each recursion level has its own catch. A failure ends only the remaining
				// siblings at that level, and the caller's loop goes on with its next drawing.
				ProjectData.SetProjectError(excep);
                Microsoft.VisualBasic.ErrObject errLocal = Information.Err();
				object oErrDesc = errLocal.Description;
				string strFile = "mExport.bas";
				string strProc = "ProcessChildrenForLinks";
				MsgBoxStyle msgStyle = MsgBoxStyle.Critical;
				string strTitle = TITLE_DESC;
				bool bLog = true;
				short nLine = -1;
				string strPrefix = "Error Description  : ";
				string strLogFile = "Errors.Txt";
				mUtils.ErrorMsgLog(ref oErrDesc, ref strFile, ref strProc, ref msgStyle, ref strTitle, ref bLog, ref nLine, ref strPrefix, ref strLogFile);
				errLocal.Description = Conversions.ToString(oErrDesc);
				ProjectData.ClearProjectError();
			}

		}

		/// <summary>
		/// Creates the file with locale 0x0409 and code page 1252 in the dbVersion120 format, adds
		/// the tables, opens the shared recordsets and writes one Globals row. Returns true only
		/// when every step succeeds. On failure it logs the DAO error text and number and returns
		/// false. Progress markers are logged before and after creation and at numbered steps, so
		/// the log shows how far it got.
		/// </summary>
		public static bool CreateNIFDatabase()
		{
            bool functionReturnValue = false;
            Microsoft.Office.Interop.Access.Dao.TableDef tdfNew;
            Microsoft.Office.Interop.Access.Dao.Recordset rsGlobals;
            object argtempVariant;
            string strFile, strProc, strTitle, strPrefix, strLogFile;
            MsgBoxStyle msgStyle;
            bool bLog;
            short nLine;

            try
            {
                functionReturnValue = false;

                argtempVariant = "Before Create NIFDB";
                strFile = "mExport.bas"; strProc = "CreateNIFDatabase"; msgStyle = MsgBoxStyle.Critical; strTitle = TITLE_DESC;
                bLog = true; nLine = -1; strPrefix = "Error Description  : "; strLogFile = "Errors.Txt";
                mUtils.ErrorMsgLog(ref argtempVariant, ref strFile, ref strProc, ref msgStyle, ref strTitle, ref bLog, ref nLine, ref strPrefix, ref strLogFile);
                // CreateDatabase fails if a file already exists at NIFPath, which ends in the
                // catch and a false result.
                NIFDB = UpgradeSupport.DAODBEngine_definst.CreateDatabase(NIFPath, ";LANGID=0x0409;CP=1252;COUNTRY=0", DatabaseTypeEnum.dbVersion120);

                // Create the Devices table
                argtempVariant = "After Create NIFDB";
                strFile = "mExport.bas"; strProc = "CreateNIFDatabase"; msgStyle = MsgBoxStyle.Critical; strTitle = TITLE_DESC;
                bLog = true; nLine = -1; strPrefix = "Error Description  : "; strLogFile = "Errors.Txt";
                mUtils.ErrorMsgLog(ref argtempVariant, ref strFile, ref strProc, ref msgStyle, ref strTitle, ref bLog, ref nLine, ref strPrefix, ref strLogFile);
                tdfNew = NIFDB.CreateTableDef("Devices");

                argtempVariant = "3";
                strFile = "mExport.bas"; strProc = "CreateNIFDatabase"; msgStyle = MsgBoxStyle.Critical; strTitle = TITLE_DESC;
                bLog = true; nLine = -1; strPrefix = "Error Description  : "; strLogFile = "Errors.Txt";
                mUtils.ErrorMsgLog(ref argtempVariant, ref strFile, ref strProc, ref msgStyle, ref strTitle, ref bLog, ref nLine, ref strPrefix, ref strLogFile);
                // These are the columns SaveShapeRecord, MakeGroupRecord and AnalyzeShapeLabels
                // fill. Device Name holds 255 characters and Constraints 150.
                tdfNew.Fields.Append(tdfNew.CreateField("Device ID", DataTypeEnum.dbLong, 4));
                tdfNew.Fields.Append(tdfNew.CreateField("Parent ID", DataTypeEnum.dbLong, 4));
                tdfNew.Fields.Append(tdfNew.CreateField("Device Name", DataTypeEnum.dbText, 255));
                tdfNew.Fields.Append(tdfNew.CreateField("Library Device Name", DataTypeEnum.dbText, 100));
                tdfNew.Fields.Append(tdfNew.CreateField("Device Type", DataTypeEnum.dbLong, 4));
                tdfNew.Fields.Append(tdfNew.CreateField("Link ID", DataTypeEnum.dbLong, 4));
                tdfNew.Fields.Append(tdfNew.CreateField("Shape ID", DataTypeEnum.dbLong, 4));
                tdfNew.Fields.Append(tdfNew.CreateField("Shape Size X", DataTypeEnum.dbSingle, 4));
                tdfNew.Fields.Append(tdfNew.CreateField("Shape Size Y", DataTypeEnum.dbSingle, 4));
                tdfNew.Fields.Append(tdfNew.CreateField("Shape Position X", DataTypeEnum.dbSingle, 4));
                tdfNew.Fields.Append(tdfNew.CreateField("Shape Position Y", DataTypeEnum.dbSingle, 4));
                tdfNew.Fields.Append(tdfNew.CreateField("Layer", DataTypeEnum.dbLong, 4));
                tdfNew.Fields.Append(tdfNew.CreateField("LinkedDrawingUID", DataTypeEnum.dbDouble, 4));
                tdfNew.Fields.Append(tdfNew.CreateField("Angle", DataTypeEnum.dbDouble, 4));
                tdfNew.Fields.Append(tdfNew.CreateField("Constraints", DataTypeEnum.dbText, 150));
                       
                argtempVariant = "4";
                strFile = "mExport.bas"; strProc = "CreateNIFDatabase"; msgStyle = MsgBoxStyle.Critical; strTitle = TITLE_DESC;
                bLog = true; nLine = -1; strPrefix = "Error Description  : "; strLogFile = "Errors.Txt";
                mUtils.ErrorMsgLog(ref argtempVariant, ref strFile, ref strProc, ref msgStyle, ref strTitle, ref bLog, ref nLine, ref strPrefix, ref strLogFile);
                NIFDB.TableDefs.Append(tdfNew);

                // Create the Library Devices Table
                tdfNew = NIFDB.CreateTableDef("Library Devices");
                tdfNew.Fields.Append(tdfNew.CreateField("Library Device Name", DataTypeEnum.dbText, 50));
                tdfNew.Fields.Append(tdfNew.CreateField("Second Option", DataTypeEnum.dbText, 50));
                tdfNew.Fields.Append(tdfNew.CreateField("Third Option", DataTypeEnum.dbText, 50));
                tdfNew.Fields.Append(tdfNew.CreateField("Foreign Name", DataTypeEnum.dbText, 50));
                tdfNew.Fields.Append(tdfNew.CreateField("Shape ID", DataTypeEnum.dbLong, 4));
                NIFDB.TableDefs.Append(tdfNew);

                // Create the Shapes Table
                tdfNew = NIFDB.CreateTableDef("Shapes");
                // Holds the picture bytes that AddShape appends in chunks, keyed by Shape ID, with
                // the file extension in Shape Type.
                tdfNew.Fields.Append(tdfNew.CreateField("Shape ID", DataTypeEnum.dbLong, 4));
                tdfNew.Fields.Append(tdfNew.CreateField("Shape", DataTypeEnum.dbLongBinary));
                tdfNew.Fields.Append(tdfNew.CreateField("Shape Type", DataTypeEnum.dbText, 4));
                NIFDB.TableDefs.Append(tdfNew);

                // Create the Drawings Table
                tdfNew = NIFDB.CreateTableDef("Drawings");
                // Rows come from SaveDrawingProps. The shape size and position columns are filled
                // later by CorrelateDrawingPositions.
                tdfNew.Fields.Append(tdfNew.CreateField("Drawing ID", DataTypeEnum.dbLong, 4));
                tdfNew.Fields.Append(tdfNew.CreateField("Drawing Name", DataTypeEnum.dbText, 100));
                tdfNew.Fields.Append(tdfNew.CreateField("Parent ID", DataTypeEnum.dbLong, 4));
                tdfNew.Fields.Append(tdfNew.CreateField("UID", DataTypeEnum.dbDouble));
                tdfNew.Fields.Append(tdfNew.CreateField("Drawing Size X", DataTypeEnum.dbSingle, 4));
                tdfNew.Fields.Append(tdfNew.CreateField("Drawing Size Y", DataTypeEnum.dbSingle, 4));
                tdfNew.Fields.Append(tdfNew.CreateField("Shape ID", DataTypeEnum.dbLong, 4));
                tdfNew.Fields.Append(tdfNew.CreateField("Shape Size X", DataTypeEnum.dbSingle, 4));
                tdfNew.Fields.Append(tdfNew.CreateField("Shape Size Y", DataTypeEnum.dbSingle, 4));
                tdfNew.Fields.Append(tdfNew.CreateField("Shape Position X", DataTypeEnum.dbSingle, 4));
                tdfNew.Fields.Append(tdfNew.CreateField("Shape Position Y", DataTypeEnum.dbSingle, 4));
                tdfNew.Fields.Append(tdfNew.CreateField("Drawing_Scale", DataTypeEnum.dbDouble));
                NIFDB.TableDefs.Append(tdfNew);

                // Create the Constraints Table
                tdfNew = NIFDB.CreateTableDef("Constraints");
                tdfNew.Fields.Append(tdfNew.CreateField("Constraint ID", DataTypeEnum.dbLong, 4));
                tdfNew.Fields.Append(tdfNew.CreateField("Constraint Name", DataTypeEnum.dbText, 100));
                tdfNew.Fields.Append(tdfNew.CreateField("Parent ID", DataTypeEnum.dbLong, 4));
                tdfNew.Fields.Append(tdfNew.CreateField("Constraint Shapes Count", DataTypeEnum.dbLong));
                tdfNew.Fields.Append(tdfNew.CreateField("Constraint Visible", DataTypeEnum.dbBoolean));
                tdfNew.Fields.Append(tdfNew.CreateField("Constraint Printable", DataTypeEnum.dbBoolean));
                tdfNew.Fields.Append(tdfNew.CreateField("Constraint Active", DataTypeEnum.dbBoolean));
                NIFDB.TableDefs.Append(tdfNew);

                // Create the Links Table
                tdfNew = NIFDB.CreateTableDef("Links");
                // Device1 and Device2 hold DevMap device numbers, 0 when unresolved. The columns
                // from Link Color to Link_Arrow_Style receive the results of the getters in
                // AnalyzeLinks.
                tdfNew.Fields.Append(tdfNew.CreateField("Link ID", DataTypeEnum.dbLong, 4));
                tdfNew.Fields.Append(tdfNew.CreateField("Device1", DataTypeEnum.dbLong, 4));
                tdfNew.Fields.Append(tdfNew.CreateField("Device2", DataTypeEnum.dbLong, 4));
                tdfNew.Fields.Append(tdfNew.CreateField("Protocol", DataTypeEnum.dbText, 50));
                tdfNew.Fields.Append(tdfNew.CreateField("Port1", DataTypeEnum.dbLong, 4));
                tdfNew.Fields.Append(tdfNew.CreateField("Port2", DataTypeEnum.dbLong, 4));
                tdfNew.Fields.Append(tdfNew.CreateField("Protocol Subtype1", DataTypeEnum.dbText, 50));
                tdfNew.Fields.Append(tdfNew.CreateField("Protocol Subtype2", DataTypeEnum.dbText, 50));

                // Link Properties
                tdfNew.Fields.Append(tdfNew.CreateField("Link Color", DataTypeEnum.dbLong, 4));
                tdfNew.Fields.Append(tdfNew.CreateField("Link Thickness", DataTypeEnum.dbLong, 4));
                tdfNew.Fields.Append(tdfNew.CreateField("Link Style", DataTypeEnum.dbLong, 4));
                tdfNew.Fields.Append(tdfNew.CreateField("Link_Pattern", DataTypeEnum.dbLong, 4));
                tdfNew.Fields.Append(tdfNew.CreateField("Link_Arrow_Style", DataTypeEnum.dbLong, 4));

                NIFDB.TableDefs.Append(tdfNew);

                // Create the Link Positions Table
                tdfNew = NIFDB.CreateTableDef("Link Positions");
                // Holds one row per path point, ordered by Point Number within a Link ID.
                tdfNew.Fields.Append(tdfNew.CreateField("Link ID", DataTypeEnum.dbLong, 4));
                tdfNew.Fields.Append(tdfNew.CreateField("Point Number", DataTypeEnum.dbLong, 4));
                tdfNew.Fields.Append(tdfNew.CreateField("PosX", DataTypeEnum.dbSingle, 4));
                tdfNew.Fields.Append(tdfNew.CreateField("PosY", DataTypeEnum.dbSingle, 4));
                NIFDB.TableDefs.Append(tdfNew);

                // Create the Instances Table
                tdfNew = NIFDB.CreateTableDef("Function Instances");
                tdfNew.Fields.Append(tdfNew.CreateField("Device ID", DataTypeEnum.dbLong, 4));
                tdfNew.Fields.Append(tdfNew.CreateField("Function Instance Name", DataTypeEnum.dbText, 50));
                tdfNew.Fields.Append(tdfNew.CreateField("Function", DataTypeEnum.dbText, 50));
                tdfNew.Fields.Append(tdfNew.CreateField("Protocol", DataTypeEnum.dbText, 50));
                tdfNew.Fields.Append(tdfNew.CreateField("Max Ports", DataTypeEnum.dbLong, 4));
                NIFDB.TableDefs.Append(tdfNew);

                // Create the Attributes Table
                tdfNew = NIFDB.CreateTableDef("Attributes");
                tdfNew.Fields.Append(tdfNew.CreateField("Device ID", DataTypeEnum.dbLong, 4));
                tdfNew.Fields.Append(tdfNew.CreateField("Attribute Name", DataTypeEnum.dbText, 50));
                tdfNew.Fields.Append(tdfNew.CreateField("Attribute Type", DataTypeEnum.dbText, 50));
                tdfNew.Fields.Append(tdfNew.CreateField("Attribute Value", DataTypeEnum.dbMemo));
                NIFDB.TableDefs.Append(tdfNew);

                // Create the Globals Table
                tdfNew = NIFDB.CreateTableDef("Globals");
                tdfNew.Fields.Append(tdfNew.CreateField("Version", DataTypeEnum.dbText, 30));
                tdfNew.Fields.Append(tdfNew.CreateField("Creator", DataTypeEnum.dbText, 30));
                NIFDB.TableDefs.Append(tdfNew);

                // Devices and Attributes are append-only dynasets: they accept AddNew but do not
                // return existing rows. CorrelateDrawingPositions therefore opens its own query to
                // read devices back.
                NIFDevices = NIFDB.OpenRecordset("Devices", RecordsetTypeEnum.dbOpenDynaset, RecordsetOptionEnum.dbAppendOnly);
                NIFLinks = NIFDB.OpenRecordset("Links", RecordsetTypeEnum.dbOpenDynaset);
                NIFDrawings = NIFDB.OpenRecordset("Drawings", RecordsetTypeEnum.dbOpenDynaset);
                NIFConstraints = NIFDB.OpenRecordset("Constraints", RecordsetTypeEnum.dbOpenDynaset);
                NIFAttributes = NIFDB.OpenRecordset("Attributes", RecordsetTypeEnum.dbOpenDynaset, RecordsetOptionEnum.dbAppendOnly);
                NIFShapes = NIFDB.OpenRecordset("Shapes");
                NIFLinkPositions = NIFDB.OpenRecordset("Link Positions", RecordsetTypeEnum.dbOpenDynaset);
                rsGlobals = NIFDB.OpenRecordset("Globals", RecordsetTypeEnum.dbOpenDynaset);

                // Globals gets a single row with gVersion and a fixed creator string, and its
                // recordset is closed right away.
                rsGlobals.AddNew();
                rsGlobals.Fields["Version"].Value = gVersion;
                rsGlobals.Fields["Creator"].Value = "SOLBETIA";
                rsGlobals.Update(1, false);

                mUtils.CloseRecordset(ref rsGlobals);

                argtempVariant = "5";
                strFile = "mExport.bas"; strProc = "CreateNIFDatabase"; msgStyle = MsgBoxStyle.Critical; strTitle = TITLE_DESC;
                bLog = true; nLine = -1; strPrefix = "Error Description  : "; strLogFile = "Errors.Txt";
                mUtils.ErrorMsgLog(ref argtempVariant, ref strFile, ref strProc, ref msgStyle, ref strTitle, ref bLog, ref nLine, ref strPrefix, ref strLogFile);
                functionReturnValue = true;

            }
            catch (Exception excep)
            {
                ProjectData.SetProjectError(excep);
                argtempVariant = "Could not create NIF database.\r\n" + Information.Err().Description + Conversions.ToString(Information.Err().Number);
                strFile = "mExport.bas"; strProc = "CreateNIFDatabase"; msgStyle = MsgBoxStyle.Critical; strTitle = TITLE_DESC;
                bLog = true; nLine = -1; strPrefix = "Error Description  : "; strLogFile = "Errors.Txt";
                mUtils.ErrorMsgLog(ref argtempVariant, ref strFile, ref strProc, ref msgStyle, ref strTitle, ref bLog, ref nLine, ref strPrefix, ref strLogFile);
                ProjectData.ClearProjectError();
            }
            return functionReturnValue;
        }

        /// <summary>
        /// Keeps a positive value and turns anything else into 1, using VB's true = -1. For s &gt;
        /// 0 the factors are -1 and 0, giving (-s)(-1) - 0 = s. For s &lt;= 0 the result is 0 -
        /// (-1) = 1. So 5 gives 5, 0 gives 1 and -3 gives 1.
        /// </summary>
        private static object CheckPBValue(ref int s)
        {
            return ((0 - s) * (short)((s > 0) ? -1 : 0) - (short)((s <= 0) ? -1 : 0));
        }
		/// <summary>
		/// For each Drawings row with Parent ID above 0, looks for a drawing-shortcut device under
		/// the same parent whose Device Name equals the drawing's name. That device's size and
		/// position are copied onto the drawing row. Rows without a match keep the zeros written by
		/// SaveDrawingProps. An exception ends the pass and only closes the query recordset.
		/// </summary>
		private static void CorrelateDrawingPositions()
		{
			Microsoft.Office.Interop.Access.Dao.Recordset RSDevices = null;

			try {

				RSDevices = null;

				Microsoft.Office.Interop.Access.Dao.Recordset RSDrawings = NIFDrawings;

				// EOF and BOF are both true only for an empty recordset. In that case MoveFirst is
				// skipped and the loop does not run.
				if (!((RSDrawings.EOF) & (RSDrawings.BOF))) {
					RSDrawings.MoveFirst();
				}
				for (; ! (RSDrawings.EOF); RSDrawings.MoveNext()) {

                    if (Operators.ConditionalCompareObjectGreater(RSDrawings.Fields["Parent ID"].Value, 0, false)) {
						//Searching device ID
						string drawingName = Strings.Format(RSDrawings.Fields["Drawing Name"].Value, "").Replace("\"", "\"\"");
						RSDevices = NIFDB.OpenRecordset("SELECT * FROM Devices WHERE (((Devices.[Parent ID])=" + Conversions.ToString(RSDrawings.Fields["Parent ID"].Value) + ") AND ((Devices.[Device Name])=\"" + drawingName + "\") AND ((Devices.[Device Type])=" + ((int)mUtils.eDeviceTypes.DeviceTypeDrwShortcut).ToString() + "));");
						// A DAO RecordCount above 0 means at least one match, and only the first
						// match is used.
						if (RSDevices.RecordCount > 0) {
							RSDevices.MoveFirst();
							RSDrawings.Edit();
							RSDrawings.Fields["Shape Size X"].Value = RSDevices.Fields["Shape Size X"].Value;
							RSDrawings.Fields["Shape Size Y"].Value = RSDevices.Fields["Shape Size Y"].Value;
							RSDrawings.Fields["Shape Position X"].Value = RSDevices.Fields["Shape Position X"].Value;
							RSDrawings.Fields["Shape Position Y"].Value = RSDevices.Fields["Shape Position Y"].Value;
							RSDrawings.Update(1, false);
						}

						// Each query recordset is closed before the next drawing row is examined.
						mUtils.CloseRecordset(ref RSDevices);

					}

				}

				RSDrawings = null;

				mUtils.CloseRecordset(ref RSDevices);

			} catch (Exception excep) {
				mUtils.CloseRecordset(ref RSDevices);

			}

		}

		/// <summary>
		/// Writes a group-type Devices row for NshpShape at the current DvID and Layer, using the
		/// rectangle's size and the host's center point. DvID is advanced before the row is
		/// committed. Returns null. With no catch here, a failure reaches the caller.
		/// </summary>
		private static object MakeGroupRecord(ref NXDBIntfLib.NShape NshpShape, ref short ParentId)
		{
			object functionReturnValue = null;
			Microsoft.Office.Interop.Access.Dao.Recordset CurrentShape = NIFDevices;

			CurrentShape.AddNew();
			CurrentShape.Fields["Device ID"].Value = DvID;
			CurrentShape.Fields["Parent ID"].Value = ParentId;
			CurrentShape.Fields["Device Type"].Value = mUtils.eDeviceTypes.DeviceTypeGroup;
			CurrentShape.Fields["Shape Size X"].Value = Math.Abs(NshpShape.Rect.left - NshpShape.Rect.right);
			CurrentShape.Fields["Shape Size Y"].Value = Math.Abs(NshpShape.Rect.bottom - NshpShape.Rect.top);
			CurrentShape.Fields["Shape Position X"].Value = NshpShape.Center.x;
			CurrentShape.Fields["Shape Position Y"].Value = NshpShape.Center.y;
			CurrentShape.Fields["Layer"].Value = Layer;
			DvID = DvID + 1;
			CurrentShape.Update(1, false);
			CurrentShape = null;
			return functionReturnValue;
		}
		//Find Shape Components
        private static void UngroupShape2(ref NXDBIntfLib.NShape pShape, ref Microsoft.VisualBasic.Collection pShapesCollection, ref bool insideCloset)
		{
			// For a shape with children, each composite child is expanded through UngroupShape.
			// Every child that is not text and has an NObject is added; TypeName gives "Nothing"
			// for a null object. A childless shape is added under the same test.
			if ((((NXDBIntfLib.IShape)pShape)[NXDBIntfLib.shapeFilter.ALL_SHAPES].Count > 0)) {
				foreach (NXDBIntfLib.NShape shpItem in ((NXDBIntfLib.IShape)pShape)[NXDBIntfLib.shapeFilter.ALL_SHAPES]) {
					NXDBIntfLib.NShape shp1 = shpItem;
					if (shp1.IsComposite != 0) {
						bool bInsideCloset = false;
						UngroupShape(ref shp1, ref pShapesCollection, ref bInsideCloset);
					}
					//Ignore Text within a device. Text is processed later and written in a [device name] record
                    if ((!(shp1 is NXDBIntfLib.NTextShape) & !string.Equals(Information.TypeName(shp1.NObject), "Nothing", System.StringComparison.Ordinal))) {
                        pShapesCollection.Add(shp1);
					}
				}
			} else {
                //Ignore Text within a device
                if ((!(pShape is NXDBIntfLib.NTextShape) & !string.Equals(Information.TypeName(pShape.NObject), "Nothing", System.StringComparison.Ordinal))) {
                    pShapesCollection.Add(pShape);
				}
			}

		}
		//Collect the device shapes inside a shape recursively
		private static void UngroupShape(ref NXDBIntfLib.NShape pShape, ref Microsoft.VisualBasic.Collection pShapesCollection, ref bool insideCloset)
		{
			// Appends pShape and its relevant descendants in pre-order. A shape with an NObject is
			// always added and marks everything below it as inside a device. A non-composite shape
			// without one is added unless it is text inside a device. Composite shapes recurse
			// into all children; other shapes recurse only into children that are neither text nor
			// path and have an NObject.
			try {
				// The flag is copied into a local and the by-ref parameter is never written.
				// Setting it therefore affects only this shape's descendants, not its siblings or
				// the caller.
				bool bInsideCloset = insideCloset;

				if ((pShape != null)) {
					NXDBIntfLib.NCollection shps = ((NXDBIntfLib.IShape)pShape)[NXDBIntfLib.shapeFilter.ALL_SHAPES];
                    
					// Example: a device holding a text label and a port device adds the device,
					// skips the label because it lies inside a device, and adds the port when the
					// child scan reaches it.
					if ((pShape.NObject != null)) {
                        pShapesCollection.Add(pShape);
                        bInsideCloset = true;
					} else if ((pShape.IsComposite == 0)) {
						if (!((bInsideCloset & (pShape is NXDBIntfLib.NTextShape)))) {
                            pShapesCollection.Add(pShape);
						}
					}

					if ((pShape.IsComposite != 0)) {
                        foreach (NXDBIntfLib.NShape shpItem in shps)
                        {
							NXDBIntfLib.NShape shpChild = shpItem;
							UngroupShape(ref shpChild, ref pShapesCollection, ref bInsideCloset);
						}
					} else {
						foreach (NXDBIntfLib.NShape shpItem in shps)
                        {
							NXDBIntfLib.NShape shpChild = shpItem;
							//look for shapes inside the group
							if ((!(shpChild is NXDBIntfLib.NTextShape) & !(shpChild is NXDBIntfLib.NPathShape) & !string.Equals(Information.TypeName(shpChild.NObject), "Nothing", System.StringComparison.Ordinal))) {
								UngroupShape(ref shpChild, ref pShapesCollection, ref bInsideCloset);
							}
						}
					}
				}

				return;
			} catch (Exception excep) {
				// The error is printed to the host log and stops the remaining children at this
				// level. The caller's loop continues.
				ProjectData.SetProjectError(excep);
				oGui.PrintMessage("Error Ungroup_Sahpe:  " + Information.Err().Description, 0);
				ProjectData.ClearProjectError();
			}

		}

		//Check if the shape has an internal components
		private static bool HaveComponents(ref NXDBIntfLib.NShape nShp)
		{

			// Returns true as soon as one regular-shape child is not a text shape. No children,
			// only text children or an exception give false.
			bool functionReturnValue = false;
			try {
				var shapesCol = ((NXDBIntfLib.IShape)nShp)[NXDBIntfLib.shapeFilter.REGULAR_SHAPES];
                
				functionReturnValue = false;
				if (shapesCol.Count == 0) 
                    return functionReturnValue;
				
				foreach (NXDBIntfLib.NShape shp in shapesCol)
                {
					System.Windows.Forms.Application.DoEvents();
					if (!(shp is NXDBIntfLib.NTextShape)) {
						functionReturnValue = true;
						return functionReturnValue;
					}
				}

			} catch (Exception excep) {
			}

			return functionReturnValue;
		}

		//Handling Text in Shapes => Analyzing shapes for Labels ("Texts")
		private static Microsoft.VisualBasic.Collection AnalyzeShapeLabels(ref NXDBIntfLib.NShape Nshape, ref int pDeviceID, ref int ParentId)
		{
			// Writes label rows for text found in Nshape's children and advances pDeviceID, passed
			// by ref, for each label row. Under a link shape, each direct text child gets a Label
			// row with the link's geometry before AnalyzeText; otherwise direct text children go
			// straight to AnalyzeText with no row or ID step. Text one level down in non-path
			// children gets a row, style from GetLabelFill and an AnalyzeText call. Exceptions are
			// swallowed, and null is returned.
			object oObject = null;
			Microsoft.VisualBasic.Collection oCollectionReturn = null;
			try {

                NXDBIntfLib.NCollection NshpColl;
				NXDBIntfLib.NShape NshpTemp;
				NXDBIntfLib.NTextShape TextShape;

				string Fillcolor = string.Empty;
				string FillType = string.Empty;
				string FillShadowColor = string.Empty;
				string LinePattern = string.Empty;
				string LineWeight = string.Empty;
				string LineColor = string.Empty;
				string LabelDescription;
				
				// oObject stays null unless NObject is an NLink. Conversions.ToBoolean turns null
				// into false, so non-link shapes take the AnalyzeText-only branch.
				if ((Nshape.NObject != null)) {
					if ((Nshape.NObject is NXDBIntfLib.NLink)) {
						 oObject = true;
					}
				}
                
				NshpColl = ((NXDBIntfLib.IShape)Nshape)[NXDBIntfLib.shapeFilter.ALL_SHAPES];

				if ((NshpColl == null) || (NshpColl.Count == 0)) {
                    return oCollectionReturn;
				}
				
				foreach (NXDBIntfLib.NShape shpItem in NshpColl)
                {
					NshpTemp = shpItem;
					if ((NshpTemp is NXDBIntfLib.NTextShape)) {
						bool bLabel = true;
						string strText1 = "", strText2 = "", strText3 = "", strText4 = "", strText5 = "", strText6 = "";
						if (Conversions.ToBoolean(oObject)) {
							// The shape is a link: the shape itself is the label
							NIFDevices.AddNew();
							NIFDevices.Fields["Device ID"].Value = pDeviceID;
							NIFDevices.Fields["Parent ID"].Value = ParentId;
							NIFDevices.Fields["Device Type"].Value = mUtils.eDeviceTypes.DeviceTypeLabel;
							NIFDevices.Fields["Shape Size X"].Value = Math.Abs(Nshape.Rect.left - Nshape.Rect.right);
							NIFDevices.Fields["Shape Size Y"].Value = Math.Abs(Nshape.Rect.bottom - Nshape.Rect.top);
							NIFDevices.Fields["Shape Position X"].Value = Nshape.Center.x;
							NIFDevices.Fields["Shape Position Y"].Value = Nshape.Center.y;
                            if (!string.IsNullOrEmpty(Nshape.Constraints))
                                NIFDevices.Fields["Constraints"].Value = Nshape.Constraints;
                            NIFDevices.Update(1, false);
							AnalyzeText(ref NshpTemp, ref pDeviceID, ref bLabel, ref strText1, ref strText2, ref strText3, ref strText4, ref strText5, ref strText6);
							pDeviceID++;
						} else {
							AnalyzeText(ref NshpTemp, ref pDeviceID, ref bLabel, ref strText1, ref strText2, ref strText3, ref strText4, ref strText5, ref strText6);
						}
					} else if ((!(NshpTemp is NXDBIntfLib.NPathShape))) {
						if (((NXDBIntfLib.IShape)NshpTemp)[NXDBIntfLib.shapeFilter.TEXT_SHAPES] != null) {
							foreach (NXDBIntfLib.NTextShape textItem in ((NXDBIntfLib.IShape)NshpTemp)[NXDBIntfLib.shapeFilter.TEXT_SHAPES])
                            {
								TextShape = textItem;
								NIFDevices.AddNew();
								NIFDevices.Fields["Device ID"].Value = pDeviceID;
								NIFDevices.Fields["Parent ID"].Value = ParentId;
								NIFDevices.Fields["Device Type"].Value = mUtils.eDeviceTypes.DeviceTypeLabel;
								// The label row uses the outer Nshape's rectangle and center, not
								// the text shape's own.
								NIFDevices.Fields["Shape Size X"].Value = Math.Abs(Nshape.Rect.left - Nshape.Rect.right);
								NIFDevices.Fields["Shape Size Y"].Value = Math.Abs(Nshape.Rect.bottom - Nshape.Rect.top);
								NIFDevices.Fields["Shape Position X"].Value = Nshape.Center.x;
								NIFDevices.Fields["Shape Position Y"].Value = Nshape.Center.y;
                                if (!string.IsNullOrEmpty(Nshape.Constraints))
                                    NIFDevices.Fields["Constraints"].Value = Nshape.Constraints;
                                NIFDevices.Update(1, false);
								// Style comes from the XML of the child that holds the text. The
								// trimmed fill color and the other style strings go to AnalyzeText
								// in place of the empty strings used for plain labels.
								LabelDescription = NshpTemp.XML;
                                GetLabelFill(ref LabelDescription, ref Fillcolor, ref FillShadowColor, ref FillType, ref LinePattern, ref LineWeight, ref LineColor);
                                // The text shape is cast to NShape for the by-ref parameter and
                                // cast back afterward, so a shape that AnalyzeText assigns is
                                // kept.
                                NXDBIntfLib.NShape tempForCastVar = (NXDBIntfLib.NShape)(object)TextShape;
								bool bLabel = true;
								string strTrimmedFill = Strings.Trim(Fillcolor);

								AnalyzeText(ref tempForCastVar, ref pDeviceID, ref bLabel, ref strTrimmedFill, ref FillShadowColor, ref FillType, ref LinePattern, ref LineWeight, ref LineColor);
								TextShape = (NXDBIntfLib.NTextShape)(object)tempForCastVar;
								pDeviceID++;
							}
						}
					}
				}
			} catch (Exception excep) {
			}
			return oCollectionReturn;

		}

		//Get fill attributes
		private static void GetLabelFill(ref string XML, ref string strFillColor, ref string strFillShadowColor, ref string strFillType, ref string strLinePattern, ref string strLineWeight, ref string strFillLineColor)
		{
			MSXML2.DOMDocument60 XMLDOC = new MSXML2.DOMDocument60();
			MSXML2.IXMLDOMAttribute ItemTmp;
			try {
				XMLDOC.loadXML(XML);
				MSXML2.IXMLDOMNode nodeFill = XMLDOC.selectSingleNode("*/fill");
				ItemTmp = (MSXML2.IXMLDOMAttribute)nodeFill.attributes.getNamedItem("fillType");
				if (ItemTmp != null)
					strFillType = Conversions.ToString(ItemTmp.nodeValue);
				ItemTmp = (MSXML2.IXMLDOMAttribute)nodeFill.attributes.getNamedItem("solidColor");
				if (ItemTmp != null)
					strFillColor = Conversions.ToString(ItemTmp.nodeValue);
				ItemTmp = (MSXML2.IXMLDOMAttribute)nodeFill.attributes.getNamedItem("shadow");
				if (ItemTmp != null)
					strFillShadowColor = Conversions.ToString(ItemTmp.nodeValue);

				MSXML2.IXMLDOMNode nodeLine = XMLDOC.selectSingleNode("*/line");
				if (nodeLine != null) {
					ItemTmp = (MSXML2.IXMLDOMAttribute)nodeLine.attributes.getNamedItem("linePattern");
					if (ItemTmp != null)
						strLinePattern = Conversions.ToString(ItemTmp.nodeValue);
					ItemTmp = (MSXML2.IXMLDOMAttribute)nodeLine.attributes.getNamedItem("lineWeight");
					if (ItemTmp != null)
						strLineWeight = Conversions.ToString(ItemTmp.nodeValue);
					ItemTmp = (MSXML2.IXMLDOMAttribute)nodeLine.attributes.getNamedItem("color");
					if (ItemTmp != null)
						strFillLineColor = Conversions.ToString(ItemTmp.nodeValue);
				}
                XMLDOC = null;
			} catch (Exception excep) {

			}

		}

		/// <summary>
		/// Appends one Constraints row with the given ID and parent drawing ID. Neither by-ref
		/// argument is changed here, so the caller advances the ID. Visible, Printable and Active
		/// go into Boolean columns.
		/// </summary>
		private static void AnalyzeConstraint(ref NXDBIntfLib.NConstraint constraint, ref int pConstraintID, ref int ParentId)
		{

			NIFConstraints.AddNew();
			NIFConstraints.Fields["Constraint ID"].Value = pConstraintID;
			NIFConstraints.Fields["Constraint Name"].Value = constraint.Name;
			NIFConstraints.Fields["Parent ID"].Value = ParentId;
			NIFConstraints.Fields["Constraint Shapes Count"].Value = constraint.ShapesCount;
			NIFConstraints.Fields["Constraint Visible"].Value = constraint.Visible;
			NIFConstraints.Fields["Constraint Printable"].Value = constraint.Printable;
			NIFConstraints.Fields["Constraint Active"].Value = constraint.Active;
			NIFConstraints.Update(1, false);

		}

		//Remove "#" from the device name;
		private static string RemoveDeviceNameNumber(ref string deviceName)
		{
			// Cuts the name before its first '#' when that '#' is not the first character:
			// "Router#3" becomes "Router", while "#3" and names without '#' come back unchanged.
			// InStr is 1-based, so Left takes position minus 1 characters.
			string functionReturnValue = null;
			string name = deviceName;
			if (Strings.InStr(1, deviceName, "#", CompareMethod.Binary) > 1) {
				name = Strings.Left(deviceName, Strings.InStr(1, deviceName, "#", CompareMethod.Binary) - 1);
			}

			functionReturnValue = name;

			return functionReturnValue;
		}







		/// <summary>
		/// Opens the drawing that the active project's first drawings collection returns for index
		/// 0. Nothing happens when there is no active project or no drawing comes back.
		/// </summary>
		private static void OpenFirstDrawing()
		{
			NXDBIntfLib.NProject activeProject = oApplication.ActiveProject;
			if ((activeProject != null)) {
				NXDBIntfLib.NCollection drwColl = activeProject[0];
				NXDBIntfLib.NDrawing firstDrw = null;
				object tempRefParam = 0;
				firstDrw = (NXDBIntfLib.NDrawing)drwColl.Item(ref tempRefParam);
				if ((firstDrw != null)) {
					firstDrw.Open();
				}
			}

		}







		/// <summary>
		/// Makes two lookups: the blade's unique ID gives a system name in ComponentShapes, and
		/// that name gives the device number in DevMap. VB Collection keys match without regard to
		/// case. A missing key in either collection throws, and 0 is returned.
		/// </summary>
		private static int SearchBladeParent(ref string pBladeUniqueID)
		{
			int functionReturnValue = 0;
			try {
				functionReturnValue = 0;
				string BladeSystemName = Conversions.ToString(ComponentShapes[pBladeUniqueID]);
				functionReturnValue = Conversions.ToInteger(DevMap[BladeSystemName]);

			} catch (Exception excep) {
			}

			return functionReturnValue;
		}

		/// <summary>
		/// Decides from the device's two hidden flags. For bundles and pre-configured devices the
		/// result is true when flag 0 is set or flag 1 is clear. With COM values -1 and 0, flag 0 =
		/// 0 with flag 1 = -1 gives 0 | 0 = 0, so false, and every other pair gives true. For other
		/// devices only flag 1 counts: 0 gives ~0 = -1, which is true, and -1 gives 0, which is
		/// false.
		/// </summary>
		public static bool GetAutoAddedComponent(ref NXDBIntfLib.NDevice NshpDevice, ref bool bBundle, ref bool bPreConf)
		{
			bool funcGetHiddenObjectDefinition = false;
			//by default - get the shape component
			{
				if ((bBundle) | (bPreConf)) {
					//The mechanism which hides Auto generated components in 3.2x + patch files is not working well
					//Modules or Linecards which were previously not used and which are unequipped
					//are still equipped and visible (version 3.2x + patch)
                    if (((NshpDevice.GetHiddenFlag(0) | ~NshpDevice.GetHiddenFlag(1)) != 0)) {
                        funcGetHiddenObjectDefinition = true;//Hidden Object Definition should be viewed
					} else {
						funcGetHiddenObjectDefinition = false;
					}
				} else {
					//reverse the flags because we need the inverse state affected by HydeObj [ this method is over turned in the doc ]
					if ((~NshpDevice.GetHiddenFlag(1)) != 0) {
                        funcGetHiddenObjectDefinition = true;
					} else {
						funcGetHiddenObjectDefinition = false;
					}
				}
			}

			return funcGetHiddenObjectDefinition;
		}
	}
}
