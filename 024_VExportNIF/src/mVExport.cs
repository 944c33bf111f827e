/*
 * Exports a Visio document into a newly created DAO database: pages become Drawings rows, masters
 * become Devices rows with their images in Shapes, connectors become Links rows with their points
 * in Link Positions, and text becomes rows in Attributes. Everything is held in static fields.
 * CreateNIFDatabase opens the recordsets that the writers use. GetDrawSize sets PageWidth,
 * PageHeight and PageScale, which every coordinate conversion reads. aShapesCollection and
 * aLinksCollection must be filled before ProcessLinks resolves connector ends. Lengths are read in
 * inches, converted to millimetres, multiplied by PageScale, and Y is measured from the top as
 * PageHeight minus the value. Long loops update the fProgBar form and call DoEvents so it
 * repaints.
 */
using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using Microsoft.Office.Interop.Visio;
using Microsoft.Office.Interop.Access.Dao;
using Document = Microsoft.Office.Interop.Visio.Document;
using Documents = Microsoft.Office.Interop.Visio.Documents;
using Path = System.IO.Path;
using Process = System.Diagnostics.Process;
using ImportNIF;

namespace VExportNIF
{
	internal static partial class mVExport
	{
		/// <summary>
		/// Visio application instance; used for ConvertResult unit conversion in GetShapeParam, for
		/// the ActiveWindow in SonShapeLocation and for AlertResponse in RemoveDevices.
		/// </summary>
		public static Application appVisio;
		/// <summary>
		/// Document whose Colors palette turns colour indices into palette entries for link and
		/// text colours.
		/// </summary>
		public static Document VisioDoc;
		public static Document visStencil;
		private static EventList VEventList;
		private static Documents VisioDocuments;
		private static string VisioDocName;
		private static Pages VisioPages;
		private static Page visioBackPage;
		/// <summary>
		/// Current page; GetPageName and GetStencilName read its name, and ExportBackPages points
		/// it at each background page before measuring and iterating it.
		/// </summary>
		private static Page VisioPage;
		private static Shapes VShapes;
		private static Masters VMasters;
		private static Shape vshape;
		private static Selection VisSelection;
		public static Window VWindow;
		private static Window VWindow2;
		private static Connect VLinks;
		private static Selection vselect;
		/// <summary>
		/// Visio version number; CheckIfBackOf compares it with 5, GetShapeParam compares it with 5
		/// and 11 to choose bounding-box flags and whether to mirror text alignment.
		/// </summary>
		private static double Version;
		public static Master vMaster;
		//******************************
		//Page Props
		public static double PageWidth;
		/// <summary>
		/// Page height in millimetres, already multiplied by PageScale in GetDrawSize; every
		/// exported Y is PageHeight minus the converted value, so Y grows downward from the top
		/// edge.
		/// </summary>
		public static double PageHeight;
		/// <summary>
		/// Ratio of the PageScale cell to the DrawingScale cell, set by GetDrawSize; the values 0
		/// and 1 are treated as no scaling in GetDrawSize and GetShapeParam.
		/// </summary>
		public static double PageScale;
		public static double DrwScale;
		public static double ShapeScale;
		//Page Sise in Inches
		public static double PageWidthInches;
		//******************************
		//Text Props
		public static int txtColor;
		/// <summary>
		/// Filled by ProcessText, which passes this field by reference to GetShapeParam as the
		/// measured height, and then written out as the label height attribute.
		/// </summary>
		public static double TxtHeight;
		public static string txtFont;
		/// <summary>
		/// txtItalic, txtBold and txtUnderline are reset and then set from the character style bits
		/// by ProcessTextFormat, and read back by ProcessText for the current shape.
		/// </summary>
		public static bool txtItalic;
		public static bool txtBold;
		public static bool txtUnderline;
		//******************************
		public static object TB;
		//*************************************
		public static int intShape;
		/// <summary>
		/// Database created and reopened by CreateNIFDatabase; the recordsets below are opened on
		/// it there and must exist before any writer runs.
		/// </summary>
		private static Database NIFDB;
		private static Recordset NIFDevices;
		private static Recordset NIFLibDevices;
		private static Recordset NIFLinks;
		private static Recordset NIFDrawings;
		public static Recordset NIFAttributes;
		private static Recordset NIFShapes;
		private static Recordset NIFLinkPositions;
		/// <summary>
		/// With one twip per pixel, PixelsToTwipsX and PixelsToTwipsY return their argument
		/// unchanged.
		/// </summary>
		public const int TwipsPerPixelX = 1;
		public const int TwipsPerPixelY = 1;
		//*************************************
		//Poly Link COnversion
		//*************************************
		private static short[] arrOfIndex;
		private static double[] arrOfX;
		private static double[] arrOfY;
		private static double[] arrOfA;
		private static double[] arrOfB;
		private static double[] arrOfC;
		private static double[] arrOfD;
		private static double[] arrOfE;
		private static double[] arrOfRowTypes;
		/// <summary>
		/// Reset to 0 at the start of SmartShape.
		/// </summary>
		private static short numOfPoints;
		/// <summary>
		/// Shared loop counter used by IterateMasters, CheckDuplShapes and the poly-point loop of
		/// ProcessLinks; one of these running inside another's loop would change the outer loop's
		/// position.
		/// </summary>
		private static int i;
		//*************************************
		public static short NumberOfDrawings;
		public static short alertRsp;
		public static string NIFPath;
		//NIF full path
		public static string ProjName;
		//Selected vsd file
		public static string AppPath;
		//Visio App full path
		public static string DBPath;
		//Temp db full path
		public static int ShapeCount;
		public static int ShapeNumber;
		public static int j;
		public static int shpCount;
		/// <summary>
		/// One-based list of drawing IDs; ProcessLinks uses ParentID[1] to find the Devices row of
		/// an unconnected link, and ExportBackPages rebuilds it for each background page.
		/// </summary>
		public static int[] ParentID;
		/// <summary>
		/// Two-row table filled by SetBackArrays: row 1 holds the index of a page that uses a
		/// background and row 2 the index of that background page; columns run from 1 to
		/// iFrontPageCount.
		/// </summary>
		private static int[,] aPagesHaveBackground;
		/// <summary>
		/// PARENT_PAGE_INDEX and BACK_PAGE_INDEX equal the row numbers 1 and 2 that SetBackArrays
		/// and ExportBackPages use in aPagesHaveBackground.
		/// </summary>
		private const short PARENT_PAGE_INDEX = 1;
		private const short BACK_PAGE_INDEX = 2;
		/// <summary>
		/// One-based page indices of the background pages that SetBackArrays found in use, from 1
		/// to iBackPageCount.
		/// </summary>
		public static int[] aBackPagesIDs;
		/// <summary>
		/// Drawing ID for each page, indexed by page index; ExportBackPages reads it to build
		/// ParentID, so it must be filled before that call.
		/// </summary>
		public static int[] drawingsIDarr;
		public static int iBackPageCount;
		public static int iFrontPageCount;
		//Shape Number
		public static int SymbolNumber;
		//*********************************
		public static string ErrorMsg;
		//Set if we encountered in a problem...
		public static short errNum;
		private static bool bVisioNotWorking;
		public static short units;
		private static int visHand;
		private static object ret;
		public static string libName;
		public static bool bSaveNIF;
		private static bool bCloseDocAfterFinish;
		private static string comLine;
		private static Shape[] aDeletedSons;
		/// <summary>
		/// Column i holds a shape in row 1 and its exported device ID in row 2; column 0 is not
		/// used, so UBound of dimension 2 is the entry count. GetShapeIDByName and GetShapeByID
		/// search it linearly.
		/// </summary>
		private static object[,] aShapesCollection;
		/// <summary>
		/// Same layout for connectors: row 1 is the link shape and row 2 its link ID; ProcessLinks
		/// walks columns 1 to UBound.
		/// </summary>
		private static object[,] aLinksCollection;
		//Counter for Links
		private static int iLinkCounter;
		/// <summary>
		/// When set, GetMasterShape keeps one image file per shape ID in the temp folder and writes
		/// nothing to the Shapes table.
		/// </summary>
		public static bool bComeFromImport;
		public static string gVersion;
		//Indication if this file should be saved as .stn instead of the vsd file;
		public static bool ExportStencil;
		private const short THIKNESS_RELATIVE = 38;
		private const double LIMIT_THIKNESS = 2.8;
		public const double PI = 3.1415926535898d;
		private static Shape[] ConShape = new Shape[3];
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
		/// <summary>
		/// Adds one Devices row per master with Device ID and shape ID both equal to the next
		/// intShape value, the given Parent ID and zeroed size, position, layer and angle.
		/// GetMasterShape then stores the master's image under that same ID, which links the Shapes
		/// row to the Devices row. The row is committed with Update before the image export, so the
		/// device row remains even if the export fails.
		/// </summary>
		private static void IterateMasters(ref Masters Masters, ref double ParentID)
		{
			int mastersCount = Masters.Count;
			My.MyProject.Forms.fProgBar.ProgBarShapes.Minimum = 0;
			My.MyProject.Forms.fProgBar.ProgBarShapes.Maximum = mastersCount;
			My.MyProject.Forms.fProgBar.ProgBarShapes.Value = 0;
			Recordset nifMasters = NIFDevices;
			int loopTo = Masters.Count;
			// Masters is a one-based COM collection; this loop uses the shared field i as its
			// counter.
			for (i = 1; i <= loopTo; i++)
			{
				intShape = intShape + 1;
				My.MyProject.Forms.fProgBar.ProgBarShapes.Value = My.MyProject.Forms.fProgBar.ProgBarShapes.Value + 1;
				My.MyProject.Forms.fProgBar.txtStatusDesc.Text = "Processing master " + Conversions.ToString(i) + " out of " + Conversions.ToString(mastersCount);
				System.Windows.Forms.Application.DoEvents();
				nifMasters.AddNew();
				nifMasters.Fields["Device ID"].Value = intShape;
				nifMasters.Fields["Parent ID"].Value = ParentID;
				Field nifField = nifMasters.Fields["Device Name"];
				{ string masterName = Masters[i].Name; nifField.Value = FormatMasterName(ref masterName); }
				nifMasters.Fields["shape ID"].Value = intShape;
				nifMasters.Fields["Device Type"].Value = mUtils.eDeviceTypes.DeviceTypeMaster;
				nifMasters.Fields["Shape Size X"].Value = 0;
				nifMasters.Fields["Shape Size Y"].Value = 0;
				nifMasters.Fields["Shape Position X"].Value = 0;
				nifMasters.Fields["Shape Position Y"].Value = 0;
				nifMasters.Fields["Layer"].Value = 0;
				nifMasters.Fields["angle"].Value = 0;
				nifMasters.Update();
				Master master = Masters[i];
				GetMasterShape(ref master, ref intShape);
			}
			nifMasters = null;
		}
		/// <summary>
		/// Removes every ':' and '/' with a binary (case-sensitive) replace, for example
		/// "Router:A/1" becomes "RouterA1"; if the replace throws, the name comes back unchanged.
		/// </summary>
		private static string FormatMasterName(ref string MasterName)
		{
			string result;
			try
			{
				string strRet = Strings.Replace(MasterName, ":", "", 1, -1, Constants.vbBinaryCompare);
				strRet = Strings.Replace(strRet, "/", "", 1, -1, Constants.vbBinaryCompare);
				result = strRet;
				return result;
			}
			catch (Exception ex)
			{
				result = MasterName;
			}
			return result;
		}
		/// <summary>
		/// Returns true as soon as one check finds that the shape must be kept as its own
		/// appearance: changed from its master, no size, outline only, rotated, or differing from
		/// the earlier device with the same library name in angle or in one of six fill and shadow
		/// cells. Returns false when no Devices record has that library name, when that record's
		/// shape is not in aShapesCollection, or when every compared cell matches.
		/// </summary>
		private static object CheckDuplShapes(ref Shape pShape, ref Recordset pDevicesRS, ref string pLibName)
		{
			string strFilter;
			Shape RefShape;
			string[] strFormulaArr = new string[7];
			//Work only on Shape from master
			if (MdlNewCode.IsChangedFromMaster(ref pShape))
			{
				return true;
			}
			// The box includes upright text and the full extents, so a shape whose geometry is
			// empty but which holds text still gets a size.
			short iCellsFlags = (short)(VisBoundingBoxArgs.visBBoxUprightText | VisBoundingBoxArgs.visBBoxExtents);
			double dblLeft;
			double dblBottom;
			double dblRight;
			double dblTop;
			pShape.BoundingBox(iCellsFlags, out dblLeft, out dblBottom, out dblRight, out dblTop);
			double dblHeight;
			double dblWidth = (dblRight - dblLeft);
			dblHeight = (dblTop - dblBottom);
			//Ignore all text and one dimensional shapes
			if (dblHeight <= 0.0001d | dblWidth <= 0.0001d)
			{
				return true;
			}
			// A shape whose first geometry has its line shown (NoLine is 0) but its fill hidden
			// (NoFill non-zero) is returned as distinct.
			if ((pShape.get_CellExists("Geometry1.NoLine", 0) != 0) && (pShape.Cells["Geometry1.NoLine"].ResultIU == 0d))
			{
				if ((pShape.get_CellExists("Geometry1.NoFill", 0) != 0) && (!(pShape.Cells["Geometry1.NoFill"].ResultIU == 0d)))
				{
					return true;
				}
			}
			// The angle is formatted to three decimals in degrees before the test, so an angle
			// that formats to zero, such as 0.0004 degrees, counts as unrotated.
			if (!(Conversions.ToDouble(Strings.Format(pShape.Cells["Angle"][(short)VisUnitCodes.visDegrees], "###.000")) == 0d))
			{
				return true;
			}
			//Find for Duplicate shape
			strFilter = "[Library Device Name]='" + Strings.Replace(pLibName, "'", "''") + "'";
			// FindFirst needs a dynaset, which is how CreateNIFDatabase opens Devices; NoMatch
			// tells whether a record was found.
			pDevicesRS.FindFirst(strFilter);
			if (!pDevicesRS.NoMatch)
			{
				// The matching record's Device ID is mapped back to a live Visio shape through
				// aShapesCollection.
				RefShape = GetShapeByID(Conversions.ToInteger(pDevicesRS.Fields["Device ID"].Value));
				if (Operators.CompareString(Versioned.TypeName(RefShape), "Nothing", false) == 0)
				{
					return false;
				}
				// CellExists gives -1 or 0, so the bitwise And is non-zero only when both shapes
				// have an Angle cell.
				if ((RefShape.get_CellExists("Angle", 0) & pShape.get_CellExists("Angle", 0)) != 0)
				{
					if (Operators.CompareString(Strings.Format(RefShape.Cells["Angle"][(short)VisUnitCodes.visDegrees], "###.000"), Strings.Format(pShape.Cells["Angle"][(short)VisUnitCodes.visDegrees], "###.000"), false) != 0)
					{
						return true;
					}
				}
				// Index 0 of the array is left empty so the loop can run from 1 to UBound,
				// comparing six cells.
				strFormulaArr[1] = "FillBkgnd";
				strFormulaArr[2] = "FillForegnd";
				strFormulaArr[3] = "ShdwForedng";
				strFormulaArr[4] = "ShdwBkgnd";
				strFormulaArr[5] = "FillPattern";
				strFormulaArr[6] = "ShdwPattern";
				int loopTo = Information.UBound(strFormulaArr, 1);
				for (i = 1; i <= loopTo; i++)
				{
					if ((pShape.get_CellExists(strFormulaArr[i], 0) & RefShape.get_CellExists(strFormulaArr[i], 0)) != 0)
					{
						if (!(pShape.Cells[strFormulaArr[i]].ResultIU == RefShape.Cells[strFormulaArr[i]].ResultIU))
						{
							return true;
						}
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Classifies a shape as a link when it is not pure text, has a first geometry section, and
		/// its first two connections both lead to shapes with a master. Any other case yields 0,
		/// including the exception raised when a second connection is absent, which is swallowed by
		/// the catch.
		/// </summary>
		private static mUtils.eDeviceTypes ShapeIsLink(ref Shape pLinkShape)
		{
			mUtils.eDeviceTypes result = default;
			try
			{
				result = 0;
				if (isPureText(ref pLinkShape))
				{
					result = 0;
					return result;
				}
				//Check whether the shape has much of endpoint geometries
				if (~pLinkShape.get_CellExists("Geometry1.X1", 0) != 0)
				{
					return result;
				}
				short i = 1;
				do
				{
					Shape pShape = pLinkShape.Connects[i].ToSheet;
					//The shape connected at this end has no master, so this is not a link
					if (Operators.CompareString(Versioned.TypeName(pShape.Master), "Nothing", false) == 0)
					{
						return result;
					}
					i = unchecked((short)(i + 1));
				} while (i <= 2);
				result = mUtils.eDeviceTypes.DeviceTypeLink;
			}
			catch (Exception ex)
			{
			}
			return result;
		}

		/// <summary>
		/// For each collected link, resolves the device IDs at both ends. If either end is
		/// unresolved, the link's Devices row is retyped as a line. Otherwise its points go to Link
		/// Positions and one Links row gets the two device IDs, style, colour and thickness.
		/// Failures inside one link are swallowed and the loop goes on. Returns false when there
		/// are no links or an error occurs outside the loop, and true when the loop finishes.
		/// </summary>
		private static bool ProcessLinks()
		{
			bool bProcessLinks = default;
			short PointCount = default;
			bool bFlipGeomety = default;
			int linkID = default;
			double xPoint = default, yPoint = default;
			try
			{
				short iLinkDevice1;
				Shape LinkDevice1;
				short iLinkDevice2;
				Shape LinkDevice2;
				Shape pLinkShape = null;
				bProcessLinks = false;
				mUtils.eLinksTypes MyLinkType;
				string pString;
				string[] UgalArr;
				// Column 0 of aLinksCollection is not used, so UBound of dimension 2 equals the
				// number of links.
				short iLinksCount = checked((short)Information.UBound(aLinksCollection, 2));
				if (iLinksCount == 0)
				{
					return bProcessLinks;
				}
				VExportNIF.My.MyProject.Forms.fProgBar.ProgBarShapes.Minimum = 0;
				VExportNIF.My.MyProject.Forms.fProgBar.ProgBarShapes.Maximum = iLinksCount;
				VExportNIF.My.MyProject.Forms.fProgBar.ProgBarShapes.Value = 0;
				System.Windows.Forms.Application.DoEvents();
				// Default separator used only if the locale lookup below is not reached; poly
				// links replace it with the user's list separator.
				string sep = Strings.Space(1);
				int loopTo = iLinksCount;
				// The local j shadows the static field j of the same name.
				for (int j = 1; j <= loopTo; j++)
				{
					My.MyProject.Forms.fProgBar.ProgBarShapes.Value = My.MyProject.Forms.fProgBar.ProgBarShapes.Value + 1;
					My.MyProject.Forms.fProgBar.txtStatusDesc.Text = "Processing Links " + Conversions.ToString(j) + " out of " + Conversions.ToString((int)iLinksCount) + " links";
					System.Windows.Forms.Application.DoEvents();
					try
					{
						pLinkShape = (Shape)aLinksCollection[1, j];
						linkID = Conversions.ToInteger(aLinksCollection[2, j]);
						short XIndex = pLinkShape.Cells["Geometry1.X1"].Section;
						PointCount = pLinkShape.get_RowCount(XIndex);
						MyLinkType = GetLinkType(ref pLinkShape);
					}
					catch (Exception ex)
					{
						MyLinkType = mUtils.eLinksTypes.LinksTypeNotSupport;
					}
					// If the try above failed, pLinkShape keeps the previous link (or null). Any
					// exception here skips only this link.
					try
					{
					// Accessing Connects[2] on a shape with fewer connections throws, and the
					// catch below skips that link without writing any row.
					LinkDevice1 = pLinkShape.Connects[1].ToSheet;
					LinkDevice2 = pLinkShape.Connects[2].ToSheet;
					// Device IDs come from aShapesCollection; 0 means the connected shape was not
					// exported or could not be matched.
					iLinkDevice1 = (short)GetShapeIDByName(ref LinkDevice1);
					iLinkDevice2 = (short)GetShapeIDByName(ref LinkDevice2);
					//A link that is not connected on both ends is exported as a line
					if (iLinkDevice1 == 0 | iLinkDevice2 == 0 | Operators.CompareString(Versioned.TypeName(LinkDevice1), "Nothing", false) == 0 | Operators.CompareString(Versioned.TypeName(LinkDevice2), "Nothing", false) == 0)
					{
						// Looks up the link's own Devices row by the first parent drawing and its
						// link ID; if no row matches, nothing is changed.
						Recordset RS = NIFDB.OpenRecordset("SELECT * FROM [Devices] WHERE [Parent ID]=" + Conversions.ToString(ParentID[1]) + " And [Link ID]=" + Conversions.ToString(linkID), RecordsetTypeEnum.dbOpenDynaset, Missing.Value, Missing.Value);
						if (!RS.EOF)
						{
							RS.Edit();
							RS.Fields["Device Type"].Value = mUtils.eDeviceTypes.DeviceTypeLine;
							RS.Update();
						}
					}
					else
					{
						//Initialize flip values for poly lines
						short iFlipYY = 1;
						short iFlipXX = 1;
						// May rewrite both flip factors and PointCount by reference; the factors
						// multiply the vertex offsets in the row-by-row branch below.
						MdlNewCode.CheckFlipAxisForLinks(ref pLinkShape, ref iFlipYY, ref iFlipXX, ref PointCount);
						//******************
						Recordset NIFLnkPositions = NIFLinkPositions;
						// Each link-type comparison is turned into -1 or 0 so the bitwise And is
						// non-zero only when Geometry1.X1 exists and the type is none of curve,
						// sine, lighting or bridge. Those four types, and shapes without that
						// cell, get only their begin and end points in the else branch.
						if ((pLinkShape.get_CellExists("Geometry1.X1", 0) & (short)-((MyLinkType != mUtils.eLinksTypes.LinksTypeCurve) ? 1 : 0) & (short)-((MyLinkType != mUtils.eLinksTypes.LinksTypeSine) ? 1 : 0) & (short)-((MyLinkType != mUtils.eLinksTypes.LinksTypeLighting) ? 1 : 0) & (short)-((MyLinkType != mUtils.eLinksTypes.LinksTypeBridge) ? 1 : 0)) != 0)
						{
							// Point 1 is always the begin point, taken from BeginX and BeginY.
							NIFLnkPositions.AddNew();
							NIFLnkPositions.Fields["Link ID"].Value = linkID;
							NIFLnkPositions.Fields["Point Number"].Value = 1;
							Cell cell1 = pLinkShape.Cells["BeginX"];
							double argresult2 = cell1.ResultIU;
							// Example with PageScale 1 and PageHeight 279.4 mm: BeginX 2 in gives
							// 50.8 mm and BeginY 1 in gives 25.4 mm, stored as PosY 279.4 - 25.4 =
							// 254.
							double BeginPosX = MeasureInchMil(ref argresult2);
							cell1.ResultIU = argresult2;
							NIFLnkPositions.Fields["PosX"].Value = BeginPosX * PageScale;
							Cell cell3 = pLinkShape.Cells["BeginY"];
							double argresult3 = cell3.ResultIU;
							double BeginPosY = MeasureInchMil(ref argresult3);
							cell3.ResultIU = argresult3;
							NIFLnkPositions.Fields["PosY"].Value = PageHeight - BeginPosY * PageScale;
							NIFLnkPositions.Update();
							// Local coordinates of the first vertex in inches; the row-by-row
							// branch subtracts them so each vertex is placed relative to the begin
							// point.
							double BeginX = pLinkShape.Cells["Geometry1.X1"][(short)VisUnitCodes.visInches];
							double BeginY = pLinkShape.Cells["Geometry1.Y1"][(short)VisUnitCodes.visInches];
							// Poly links take their vertex list from GetPolyPointsString; every
							// other type reads Geometry1 rows directly in the else branch.
							if (MyLinkType == mUtils.eLinksTypes.LinksTypePolyFormula | MyLinkType == mUtils.eLinksTypes.LinksTypePolyLineTo)
							{
								//User's list separator
								mUtils.GetLocaleInfo(mUtils.GetUserDefaultLCID(), 12, ref sep, 1);
								pString = GetPolyPointsString(ref pLinkShape, ref sep, ref MyLinkType, ref PointCount);
								// The string is split with the same separator it was joined with,
								// giving X and Y values alternately.
								UgalArr = Strings.Split(pString, sep);
								double BeginLnkHeight, BeginLnkWidth;
								double CurvX, CurvY;
								MdlNewCode.Point MyPoint = default(MdlNewCode.Point);
								// Width and height scale the fractional values that a poly-formula
								// link stores.
								BeginLnkHeight = pLinkShape.Cells["Height"][(short)VisUnitCodes.visInches];
								BeginLnkWidth = pLinkShape.Cells["Width"][(short)VisUnitCodes.visInches];
								// Vertex numbering starts at 2 because the begin point was stored
								// as point 1.
								short n = 2;
								Cell BeginYY = pLinkShape.Cells["Geometry1.Y1"];
								double argresult = BeginYY.ResultIU;
								cell1 = pLinkShape.Cells["BeginX"];
								argresult2 = cell1.ResultIU;
								cell3 = pLinkShape.Cells["BeginY"];
								argresult3 = cell3.ResultIU;
								Cell AngleCell = pLinkShape.Cells["Angle"];
								object VisIndex = (short)VisUnitCodes.visRadians;
								double argValue = AngleCell[VisIndex];
								// Finds the base point that the rotated vertex offsets are added
								// to, from the first vertex's Y, the begin point and the angle in
								// radians; see CalcCoreAxisPosition.
								CalcCoreAxisPosition(ref argresult, ref argresult2, ref argresult3, ref argValue, ref xPoint, ref yPoint);
								AngleCell[VisIndex] = argValue;
								cell3.ResultIU = argresult3;
								cell1.ResultIU = argresult2;
								BeginYY.ResultIU = argresult;
								int LBVar = Information.LBound(UgalArr);
								int UBVar = Information.UBound(UgalArr);
								// Walks the values in X,Y pairs; an odd count makes i + 1 run past
								// the end, and the exception skips the rest of this link.
								for (i = LBVar; i <= UBVar; i += 2)
								{
									// Poly line-to values are already in inches; poly-formula
									// values are fractions of the shape size, so 0.5 with a width
									// of 2 in becomes 1 in.
									if (MyLinkType != mUtils.eLinksTypes.LinksTypePolyFormula)
									{
										MyPoint.X = Conversions.ToDouble(UgalArr[i]);
										MyPoint.Y = Conversions.ToDouble(UgalArr[i + 1]);
									}
									else
									{
										MyPoint.X = Conversions.ToDouble(UgalArr[i]) * BeginLnkWidth;
										MyPoint.Y = Conversions.ToDouble(UgalArr[i + 1]) * BeginLnkHeight;
									}
									//First add the point then rotate it
									AngleCell = pLinkShape.Cells["Angle"];
									argValue = AngleCell[VisIndex];
									// Rotates the offset by the shape's angle before it is moved
									// to the base point.
									MdlNewCode.GetRotationPoints(ref argValue, ref MyPoint);
									AngleCell[VisIndex] = argValue;
									CurvX = MyPoint.X + xPoint;
									CurvY = MyPoint.Y + yPoint;
									NIFLnkPositions.AddNew();
									NIFLnkPositions.Fields["Link ID"].Value = linkID;
									NIFLnkPositions.Fields["Point Number"].Value = n;
									NIFLnkPositions.Fields["PosX"].Value = MeasureInchMil(ref CurvX) * PageScale;
									NIFLnkPositions.Fields["PosY"].Value = PageHeight - MeasureInchMil(ref CurvY) * PageScale;
									NIFLnkPositions.Update();
									n = (short)(n + 1);
								}
								//Adding end point
								NIFLnkPositions.AddNew();
								NIFLnkPositions.Fields["Link ID"].Value = linkID;
								NIFLnkPositions.Fields["Point Number"].Value = n;
								Cell cell0 = pLinkShape.Cells["EndX"];
								argresult2 = cell0.ResultIU;
								double EndPosX = MeasureInchMil(ref argresult2);
								cell0.ResultIU = argresult2;
								NIFLnkPositions.Fields["PosX"].Value = EndPosX * PageScale;
								Cell cell2 = pLinkShape.Cells["EndY"];
								argresult3 = cell2.ResultIU;
								double EndPOsY = MeasureInchMil(ref argresult3);
								cell2.ResultIU = argresult3;
								NIFLnkPositions.Fields["PosY"].Value = PageHeight - EndPOsY * PageScale;
								NIFLnkPositions.Update();
							}
							//starting number is two because the first point is already written as number 1
							else
							{
								// Writes Geometry1 rows 2 to PointCount - 1 as point numbers 2 to
								// PointCount - 1; with PointCount 5 that is X2..X4 as points 2..4.
								short loopTo1 = (short)(PointCount - 2);
								for (short iSection = 1; iSection <= loopTo1; iSection = unchecked((short)(iSection + 1)))
								{
									NIFLnkPositions.AddNew();
									NIFLnkPositions.Fields["Link ID"].Value = linkID;
									NIFLnkPositions.Fields["Point Number"].Value = iSection + 1;
									// Page X equals BeginX plus the flipped vertex X minus the
									// first vertex X; for BeginX 1, X2 3, X1 0 and flip 1 that is
									// 4 in, stored as 101.6 mm times PageScale.
									double argPos = pLinkShape.Cells["BeginX"].ResultIU + iFlipXX * pLinkShape.Cells["Geometry1.X" + Conversions.ToString(iSection + 1)].ResultIU - BeginX;
									NIFLnkPositions.Fields["PosX"].Value = MeasureInchMil(ref argPos) * PageScale;
									// Same for Y, using BeginY, the first vertex Y and the
									// vertical flip factor.
									argPos = (pLinkShape.Cells["BeginY"].ResultIU - BeginY + iFlipYY * pLinkShape.Cells["Geometry1.Y" + Conversions.ToString(iSection + 1)].ResultIU);
									NIFLnkPositions.Fields["PosY"].Value = PageHeight - MeasureInchMil(ref argPos) * PageScale;
									NIFLnkPositions.Update();
									// For orthogonal poly links the flag is overwritten on each
									// row, so only the last vertex's signs decide the direction
									// used after the loop.
									if (MyLinkType == mUtils.eLinksTypes.LinksTypePolyHorToVer | MyLinkType == mUtils.eLinksTypes.LinksTypePolyVerToHor)
									{
										if (pLinkShape.Cells["Geometry1.X" + Conversions.ToString(iSection + 1)].ResultIU < 0d | pLinkShape.Cells["Geometry1.Y" + Conversions.ToString(iSection + 1)].ResultIU < 0d)
										{
											bFlipGeomety = false;
										}
										else
										{
											bFlipGeomety = true;
										}
									}
								}
							}
						}
						else
						{
							// Curve, sine, lighting and bridge links, and shapes without a first
							// geometry row, are reduced to two points numbered 1 and 2.
							NIFLnkPositions.AddNew();
							NIFLnkPositions.Fields["Link ID"].Value = linkID;
							NIFLnkPositions.Fields["Point Number"].Value = 1;
							// As in the branches above, these two points are converted to
							// millimetres and Y is measured from the top.
							double argEndPos = pLinkShape.Cells["BeginX"].ResultIU;
							NIFLnkPositions.Fields["PosX"].Value = MeasureInchMil(ref argEndPos) * PageScale;
							argEndPos = pLinkShape.Cells["BeginY"].ResultIU;
							NIFLnkPositions.Fields["PosY"].Value = PageHeight - MeasureInchMil(ref argEndPos) * PageScale;
							NIFLnkPositions.Update();
							NIFLnkPositions.AddNew();
							NIFLnkPositions.Fields["Link ID"].Value = linkID;
							NIFLnkPositions.Fields["Point Number"].Value = 2;
							argEndPos = pLinkShape.Cells["EndX"].ResultIU;
							NIFLnkPositions.Fields["PosX"].Value = MeasureInchMil(ref argEndPos) * PageScale;
							argEndPos = pLinkShape.Cells["EndY"].ResultIU;
							NIFLnkPositions.Fields["PosY"].Value = PageHeight - MeasureInchMil(ref argEndPos) * PageScale;
							NIFLnkPositions.Update();
						}
						NIFLnkPositions = null;
						//After all points are written, a poly line may need to be converted.
						//The check is for poly straight V2H or poly straight H2V.
						//It is done after all points are written because the flip values are needed.
						if (MyLinkType == mUtils.eLinksTypes.LinksTypePolyHorToVer | MyLinkType == mUtils.eLinksTypes.LinksTypePolyVerToHor)
						{
							// A last vertex with no negative coordinate gives
							// vertical-to-horizontal; a negative X or Y gives
							// horizontal-to-vertical.
							MyLinkType = (mUtils.eLinksTypes)Conversions.ToInteger(Interaction.IIf(bFlipGeomety, mUtils.eLinksTypes.LinksTypePolyVerToHor, mUtils.eLinksTypes.LinksTypePolyHorToVer));
						}
						// ****
						Recordset NIFLnks = NIFLinks;
						NIFLnks.AddNew();
						NIFLnks.Fields["Link ID"].Value = linkID;
						NIFLnks.Fields["Device1"].Value = iLinkDevice1;
						NIFLnks.Fields["Device2"].Value = iLinkDevice2;
						NIFLnks.Fields["Link Style"].Value = MyLinkType;
						//link Colors
						if (MyLinkType == mUtils.eLinksTypes.LinksTypeLighting)
						{
							if (pLinkShape.get_CellExists("FillForegnd", 0) != 0)
							{
								NIFLnks.Fields["Link Color"].Value = VisioDoc.Colors[(int)Math.Round(pLinkShape.Cells["FillForegnd"].ResultIU)].PaletteEntry;
							}
						}
						else if (pLinkShape.get_CellExists("LineColor", 0) != 0)
						{
							NIFLnks.Fields["Link Color"].Value = VisioDoc.Colors[(int)Math.Round(pLinkShape.Cells["LineColor"].ResultIU)].PaletteEntry;
						}
						//Link thickness
						if (pLinkShape.get_CellExists("LineWeight", 0) != 0)
						{
							NIFLnks.Fields["Link Thickness"].Value = MdlNewCode.GetLineWeight(ref pLinkShape);
						}
						NIFLnks.Update();
						NIFLnks = null;
					}
					}
					catch (Exception ex)
					{
					}
				}
				// Reached even when single links failed, because each link's errors are swallowed
				// inside the loop.
				bProcessLinks = true;
			}
			catch (Exception ex)
			{
			}
			return bProcessLinks;
		}
		/// <summary>
		/// Builds the separated vertex list for a poly link. For line-to links it joins the X and Y
		/// of rows 2 to iSectionRows - 2, each followed by the delimiter, and drops the last
		/// character, which relies on a one-character delimiter. GetLinkType returns line-to only
		/// when there are more than three rows, so at least one pair is appended. For formula links
		/// it reads the A2 formula, keeps characters 15 to the next-to-last and removes spaces:
		/// "POLYLINE(0, 0, 0.5,1, 1,1)" becomes "0.5,1,1,1".
		/// </summary>
		public static string GetPolyPointsString(ref Shape LinkObject, ref string strDelimiter, ref mUtils.eLinksTypes LinkType, ref short iSectionRows)
		{
			string returnVal = "";
			if (LinkType == mUtils.eLinksTypes.LinksTypePolyLineTo)
			{
				short i;
				short loopTo = (short)(iSectionRows - 3);
				for (i = 1; i <= loopTo; i = unchecked((short)(i + 1)))
				{
					returnVal += Conversions.ToString(LinkObject.Cells["Geometry1.X" + Conversions.ToString(i + 1)].ResultIU) + strDelimiter;
					returnVal += Conversions.ToString(LinkObject.Cells["Geometry1.Y" + Conversions.ToString(i + 1)].ResultIU) + strDelimiter;
				}
				returnVal = Strings.Left(returnVal, Strings.Len(returnVal) - 1);
			}
			else
			{
				returnVal = LinkObject.Cells["Geometry1.A2"].Formula;
				returnVal = Strings.Mid(returnVal, 15, Strings.Len(returnVal) - 15);
				returnVal = Strings.Replace(returnVal, " ", "", 1, -1, Constants.vbBinaryCompare);
			}
			return returnVal;
		}
		/// <summary>
		/// Multiplies by 180/pi, so pi/2 gives 90.
		/// </summary>
		public static double RadianToDegrees(ref double dblAngel)
		{
			return dblAngel * 57.29577951308238d;
		}
		/// <summary>
		/// Offsets a point by InternalHeight along the rotated axis. The sine and cosine use the
		/// absolute angle, and the quadrant of the angle in degrees picks the signs. A negative
		/// angle is moved into 0 to 360, so -30 degrees becomes 330. Example: height 1 at 30
		/// degrees gives an X offset of 0.5 and a Y offset of 0.866, so xaxis = xPos - 0.5 and
		/// yaxis = yPos + 0.866. An angle of exactly 0 uses the last branch, giving yPos -
		/// InternalHeight. Angles above 360 degrees match no branch and leave xaxis and yaxis
		/// unchanged.
		/// </summary>
		public static void CalcCoreAxisPosition(ref double InternalHeight, ref double xPos, ref double yPos, ref double TransAngle, ref double xaxis, ref double yaxis)
		{
			double vrot = InternalHeight * Math.Sin(Math.Abs(TransAngle));
			double vcos = InternalHeight * Math.Cos(Math.Abs(TransAngle));
			double Angle;
			if (TransAngle < 0d)
			{
				Angle = RadianToDegrees(ref TransAngle) + 360d;
			}
			else
			{
				Angle = RadianToDegrees(ref TransAngle);
			}
			if (Angle > 0d & Angle <= 90d)
			{
				xaxis = xPos - vrot;
				yaxis = yPos + vcos;
			}
			else if (Angle > 90d & Angle <= 180d)
			{
				xaxis = xPos + vrot;
				yaxis = yPos + vcos;
			}
			else if (Angle > 180d & Angle <= 270d)
			{
				xaxis = xPos - vrot;
				yaxis = yPos + vcos;
			}
			else if (Angle > 270d & Angle <= 360d | Angle == 0d)
			{
				xaxis = xPos - vrot;
				yaxis = yPos - vcos;
			}
		}
		/// <summary>
		/// Decides a link's export style by ordered tests, and the first match wins: jumper master,
		/// multi-line cells or master name, two unsupported masters, curve control prompts,
		/// comm-link and curve master names, a master-less shape with more than three rows, an A2
		/// cell, three rows, and finally the glue type. Anything unmatched stays not supported. An
		/// exception returns the enum's default value.
		/// </summary>
		private static mUtils.eLinksTypes GetLinkType(ref Shape pLinkShape)
		{
			mUtils.eLinksTypes result = default;
			try
			{
				mUtils.eLinksTypes linkType;
				//It has Start And End points
				short XIndex = pLinkShape.Cells["Geometry1.X1"].Section;
				short PointCount = pLinkShape.get_RowCount(XIndex);
				linkType = mUtils.eLinksTypes.LinksTypeNotSupport;
				// With no master, the null name compares equal to an empty string, so the test
				// fails instead of throwing.
				if (Operators.CompareString(Strings.UCase(pLinkShape.Master?.Name), "JUMPER", false) == 0)
				{
					result = mUtils.eLinksTypes.LinksTypeBridge;
					return result;
				}
				//MultiLine in NIF.
				if ((pLinkShape.get_CellExists("Geometry3.X1", 0) | pLinkShape.get_CellExists("Scratch.X1", 0) | (short)-((Operators.CompareString(Strings.UCase(pLinkShape.Master?.Name), "ONE TO MANY", false) == 0) ? 1 : 0)) != 0)
				{
					result = mUtils.eLinksTypes.LinksTypeMultiLine;
					return result;
				}
				if (Operators.CompareString(pLinkShape.Master?.Name, "Side - top/bottom", false) == 0 |
					Operators.CompareString(pLinkShape.Master?.Name, "Top/bottom - side", false) == 0)
				{
					result = mUtils.eLinksTypes.LinksTypeNotSupport;
					return result;
				}
				//Curve if the prompt is a curve prompt and B2 geometry is not 0, if B2 geometry is 0 this is a straight link
				if (pLinkShape.get_CellExists("Controls.Prompt", 0) != 0)
				{
					// The prompt is matched upper-cased; if it matches but Geometry1.B2 is
					// missing, the later tests decide.
					if (Operators.CompareString(Strings.UCase(pLinkShape.Cells["Controls.Prompt"].get_ResultStr(0)), "CURVE POSITION", false) == 0 |
						Operators.CompareString(Strings.UCase(pLinkShape.Cells["Controls.Prompt"].get_ResultStr(0)), "ADJUST CURVE", false) == 0)
					{
						if (pLinkShape.get_CellExists("Geometry1.B2", 0) != 0)
						{
							if (!(pLinkShape.Cells["Geometry1.B2"].ResultIU == 0d))
							{
								result = mUtils.eLinksTypes.LinksTypeCurve;
								return result;
							}
							else
							{
								result = mUtils.eLinksTypes.LinksTypeStraight;
								return result;
							}
						}
					}
					else if (Operators.CompareString(Strings.UCase(pLinkShape.Cells["Controls.Prompt"].get_ResultStr(0)), "MODIFY CURVATURE", false) == 0)
					{
						result = mUtils.eLinksTypes.LinksTypeCurve;
						return result;
					}
				}
				// Substring test on the upper-cased master name, so a master named "Comm-link 2"
				// matches.
				if (Operators.CompareString(Versioned.TypeName(pLinkShape.Master), "Nothing", false) != 0)
					if (Strings.InStr(1, Strings.UCase(pLinkShape.Master.Name), "COMM-LINK", Constants.vbBinaryCompare) != 0)
					{
						result = mUtils.eLinksTypes.LinksTypeLighting;
						return result;
					}
				if (Operators.CompareString(Versioned.TypeName(pLinkShape.Master), "Nothing", false) != 0)
					if (Strings.InStr(Strings.UCase(pLinkShape.Master.Name), "CURVE", Constants.vbBinaryCompare) != 0)
					{
						result = mUtils.eLinksTypes.LinksTypeCurve;
						return result;
					}
				// Poly line To Links
				if (PointCount > 3 & pLinkShape.Master == null)
				{
					result = mUtils.eLinksTypes.LinksTypePolyLineTo;
					return result;
				}
				// Poly Formula Links
				if (pLinkShape.get_CellExists("Geometry1.A2", 0) != 0)
				{
					result = mUtils.eLinksTypes.LinksTypePolyFormula;
					return result;
				}
				//check if the line is a straight or a curved link
				if (PointCount == 3)
				{
					if ((pLinkShape.get_CellExists("Geometry1.A2", 0) & pLinkShape.get_CellExists("Geometry1.B2", 0) & pLinkShape.get_CellExists("Geometry1.C2", 0) & pLinkShape.get_CellExists("Geometry1.D2", 0)) != 0)
					{
						//All geomtries exist
						if (!(pLinkShape.Cells["Geometry1.A2"].ResultIU == 0d) | !(pLinkShape.Cells["Geometry1.B2"].ResultIU == 0d) | !(pLinkShape.Cells["Geometry1.C2"].ResultIU == 0d) | !(pLinkShape.Cells["Geometry1.D2"].ResultIU == 0d))
						{
							linkType = mUtils.eLinksTypes.LinksTypeCurve;
							if (Strings.InStr(Strings.UCase(pLinkShape.Name), "LINE CONNECTOR", Constants.vbBinaryCompare) > 0 & pLinkShape.Cells["Geometry1.B2"].ResultIU == 0d)
							{
								linkType = mUtils.eLinksTypes.LinksTypeStraight;
							}
						}
						else
						{
							linkType = mUtils.eLinksTypes.LinksTypeStraight;
						}
					}
					else
					{
						linkType = mUtils.eLinksTypes.LinksTypeStraight;
					}
				}
				//get the glue type (to which direction at the shape's wings the link heads)
				else if (pLinkShape.get_CellExists("GlueType", 0) != 0)
				{
					//direction vertical to vertical
					if (Strings.InStr(pLinkShape.Name, "Dynamic connector", Constants.vbBinaryCompare) > 0)
						linkType = mUtils.eLinksTypes.LinksTypePolyVerToVer;
					else if (pLinkShape.Cells["GlueType"].ResultIU == 2d)
					{
						//direction horizontal to horizontal
						if (PointCount == 4)
						{
							linkType = mUtils.eLinksTypes.LinksTypePolyHorToVer;
						}
						else
						{
							linkType = mUtils.eLinksTypes.LinksTypePolyHorToHor;
						}
					}
					else if (pLinkShape.Cells["GlueType"].ResultIU == 3d & PointCount > 3)
					{
						if (pLinkShape.get_CellExists("Controls.Prompt", 0) != 0)
						{
							if (Operators.CompareString(pLinkShape.Cells["Controls.Prompt"].Formula, "\"Modify Curvature\"", false) == 0)
								linkType = mUtils.eLinksTypes.LinksTypeSine;
							else
								linkType = mUtils.eLinksTypes.LinksTypeStraight;
						}
						else
							linkType = mUtils.eLinksTypes.LinksTypeStraight;
					}
					else if (pLinkShape.Cells["GlueType"].ResultIU == 0d & PointCount > 3)
					{
						linkType = mUtils.eLinksTypes.LinksTypeStraight;
					}
				}
				result = linkType;
			}
			catch (Exception ex4)
			{
			}
			return result;
		}
		/// <summary>
		/// Returns the device ID of the first aShapesCollection entry whose NameID equals the
		/// shape's, or whose name equals the name of the shape's containing shape, so a shape
		/// inside an exported group resolves to the group's ID. Returns 0 when nothing matches or
		/// when any access throws; ProcessLinks reads 0 as an unconnected end.
		/// </summary>
		private static int GetShapeIDByName(ref Shape pShape)
		{
			int result = default;
			try
			{
				result = 0;
				int i;
				//shape of the parent shape
				Shape pShpInContainer;
				int loopTo = Information.UBound(aShapesCollection, 2);
				for (i = 1; i <= loopTo; i++)
				{
					pShpInContainer = (Shape)aShapesCollection[1, i];
					//check whether the shape is the same or is in the container
					if (Operators.CompareString(pShpInContainer.NameID, pShape.NameID, false) == 0 | Operators.CompareString(pShape.ContainingShape.Name, pShpInContainer.Name, false) == 0)
					{
						result = Conversions.ToInteger(aShapesCollection[2, i]);
						break;
					}
				}
			}
			catch (Exception ex)
			{
			}
			return result;
		}
		/// <summary>
		/// Reverse lookup of GetShapeByID's partner: returns the first shape whose stored ID equals
		/// pID, compared with VB object equality so a boxed integer matches by value. Returns null
		/// when no entry matches.
		/// </summary>
		private static Shape GetShapeByID(int pID)
		{
			Shape result = default;
			try
			{
				int i;
				int loopTo = Information.UBound(aShapesCollection, 2);
				for (i = 1; i <= loopTo; i++)
				{
					if (Operators.ConditionalCompareObjectEqual(aShapesCollection[2, i], pID, false))
					{
						result = (Shape)aShapesCollection[1, i];
						break;
					}
				}
			}
			catch (Exception ex)
			{
			}
			return result;
		}
		/// <summary>
		/// Appends one Drawings row named after the document title, or "Page-1" when the title is
		/// empty. The size comes from PageWidth and PageHeight, so GetDrawSize must run first.
		/// Parent ID is 0 and the ID is the caller's.
		/// </summary>
		private static void SaveStencilProps(ref Recordset pRS, int pID, ref Document Doc)
		{
			string DrawName = Doc.Title;
			Recordset nifDrawings = pRS;
			nifDrawings.AddNew();
			if (Operators.CompareString(DrawName, "", false) == 0)
				nifDrawings.Fields["Drawing Name"].Value = "Page-1";
			else
			{
				nifDrawings.Fields["Drawing Name"].Value = DrawName;
			}

			nifDrawings.Fields["Drawing Size X"].Value = PageWidth;
			nifDrawings.Fields["Drawing Size Y"].Value = PageHeight;
			nifDrawings.Fields["Parent ID"].Value = 0;
			nifDrawings.Fields["Drawing ID"].Value = pID;

			nifDrawings.Update();
			nifDrawings.MoveLast();
			nifDrawings = null;
		}
		/// <summary>
		/// Same row layout as SaveStencilProps, but named after the current page through
		/// GetPageName, with "Page-1" when the name is empty.
		/// </summary>
		private static void SavePageProps(ref Recordset pRS, int pDrawingID, [Optional, DefaultParameterValue(false)] ref bool IsStencil)
		{
			string DrawName = GetPageName();
			Recordset nifDrawings = pRS;
			nifDrawings.AddNew();
			if (Operators.CompareString(DrawName, "", false) == 0)
				nifDrawings.Fields["Drawing Name"].Value = "Page-1";
			else
			{
				nifDrawings.Fields["Drawing Name"].Value = DrawName;
			}

			nifDrawings.Fields["Drawing Size X"].Value = PageWidth;
			nifDrawings.Fields["Drawing Size Y"].Value = PageHeight;
			nifDrawings.Fields["Parent ID"].Value = 0;
			nifDrawings.Fields["Drawing ID"].Value = pDrawingID;

			nifDrawings.Update();
			nifDrawings.MoveLast();
			nifDrawings = null;
		}
		/// <summary>
		/// Returns the current page's name, or an empty string when reading it throws, for example
		/// when VisioPage is not set.
		/// </summary>
		public static string GetStencilName()
		{
			string Name;
			try
			{
				Name = VisioPage.Name;
				return Name;
			}
			catch (Exception ex)
			{
				Name = "";
			}
			return Name;
		}
		/// <summary>
		/// Identical to GetStencilName; ProcessLinks and SavePageProps rely on VisioPage being the
		/// page being exported.
		/// </summary>
		public static string GetPageName()
		{
			string Name;
			try
			{
				Name = VisioPage.Name;
				return Name;
			}
			catch (Exception ex)
			{
				Name = "";
			}
			return Name;
		}

		[MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.NoOptimization)]
		private static bool GetMasterShape(ref Master vMaster, ref int ShapeID)
		{
			bool result = false;
			try
			{
				string tmp;
				//temporary file name
				string dir;
				string ext;
				// File Extention
				//Check if the master needs to be emf or jpg
				ext = Conversions.ToString(Interaction.IIf(vMaster.Type == (short)VisMasterTypes.visTypeLineEnd, "jpg", "emf"));
				// Import mode keeps one file per shape ID in the NIFPictures temp folder and
				// creates the folder when Dir finds nothing.
				if (bComeFromImport)
				{

					if (Operators.CompareString(FileSystem.Dir(Path.GetTempPath() + "NIFPictures", FileAttribute.Directory), "", false) == 0)
						FileSystem.MkDir(Path.GetTempPath() + "NIFPictures");
					tmp = Path.GetTempPath() + "NIFPictures" + "\\" + Conversions.ToString(ShapeID) + "." + ext;
					//Structured
				}
				else
				{
					// Otherwise a single reused temp file is written in the same folder, which
					// this branch does not create, so it must already exist.
					tmp = "\\temp." + ext;
					dir = Path.GetTempPath() + "NIFPictures";
					// Drops the leading backslash of the file part when the folder path already
					// ends with one, so the separator is not doubled.
					if (Operators.CompareString(Strings.Right(dir, 1), @"\", false) == 0)
						tmp = Strings.Mid(tmp, 2);
					tmp = dir + tmp;
					//Single tmp file
				}
				vMaster.Export(tmp);

				if (!bComeFromImport)
				{
					int iLen = (int)FileSystem.FileLen(tmp);
					// The buffer is ten bytes larger than the file plus one element; FileGet fills
					// it from the current position, and each read is appended to the long-binary
					// field.
					byte[] bImge = new byte[10 + iLen + 1];

					// Set up the database fields
					Recordset NIFSh = NIFShapes;
					NIFSh.AddNew();

					// Open the file
					FileSystem.FileOpen(1, tmp, OpenMode.Binary, OpenAccess.Default, OpenShare.Default, -1);

					while (!FileSystem.EOF(1))
					{
						Array chunk = bImge;
						FileSystem.FileGet(1, ref chunk);
						bImge = (byte[])chunk;
						NIFSh.Fields["shape"].AppendChunk(bImge);
					}

					FileSystem.FileClose(1);
					NIFSh.Fields["shape ID"].Value = ShapeID;
					NIFSh.Fields["Shape Type"].Value = ext;
					NIFSh.Update();
					//delete temporary file

					if (Operators.CompareString(FileSystem.Dir(tmp, FileAttribute.Normal), "", false) != 0)
						FileSystem.Kill(tmp);
					NIFSh = null;
				}
				result = true;
				return result;
			}
			catch (Exception ex)
			{
			}
			result = false;
			return result;
		}

		//**********************
		//*** Return Inches to Milimits ***
		public static double MeasureInchMil(ref double n)
		{
			// One inch is 25.4 mm, so 2.5 in gives 63.5 mm.
			return n * 25.4d;
		}

		/// <summary>
		/// Creates the database file at NIFPath with all nine tables, closes it, reopens it and
		/// opens the shared recordsets on it, then writes one Globals row holding gVersion and the
		/// creator text. DAO refuses to create over an existing file, which is why DeleteOldFile
		/// removes any file at NIFPath. On failure it logs and shows the error and returns false.
		/// </summary>
		public static bool CreateNIFDatabase()
		{
			bool result = default;
			try
			{
				result = false;
				NIFDB = UpgradeSupport.DAODBEngine_definst.CreateDatabase(NIFPath, ";LANGID=0x0409;CP=1252;COUNTRY=0");
				//Devices TABLE
				TableDef NifTable = NIFDB.CreateTableDef("Devices", Missing.Value, Missing.Value, Missing.Value);
				{ Fields fields = NifTable.Fields;
					fields.Append(NifTable.CreateField("Device ID", DataTypeEnum.dbLong, 4));
					fields.Append(NifTable.CreateField("Parent ID", DataTypeEnum.dbLong, 4));
					fields.Append(NifTable.CreateField("Device Name", DataTypeEnum.dbText, 255));
					fields.Append(NifTable.CreateField("Library Device Name", DataTypeEnum.dbText, 100));
					// Library Name
					fields.Append(NifTable.CreateField("Device Type", DataTypeEnum.dbLong, 4));
					fields.Append(NifTable.CreateField("Link ID", DataTypeEnum.dbLong, 4));
					fields.Append(NifTable.CreateField("Shape ID", DataTypeEnum.dbLong, 4));
					fields.Append(NifTable.CreateField("Shape Size X", DataTypeEnum.dbSingle, 4));
					fields.Append(NifTable.CreateField("Shape Size Y", DataTypeEnum.dbSingle, 4));
					fields.Append(NifTable.CreateField("Shape Position X", DataTypeEnum.dbSingle, 4));
					fields.Append(NifTable.CreateField("Shape Position Y", DataTypeEnum.dbSingle, 4));
					fields.Append(NifTable.CreateField("Layer", DataTypeEnum.dbLong, 4));
					fields.Append(NifTable.CreateField("Angle", DataTypeEnum.dbDouble, 4));
				}
				NIFDB.TableDefs.Append(NifTable);
				//==========================
				//Library DEVICE TABLE
				//==========================
				NifTable = NIFDB.CreateTableDef("Library Devices", Missing.Value, Missing.Value, Missing.Value);
				{ Fields fields = NifTable.Fields;
					fields.Append(NifTable.CreateField("Library Device Name", DataTypeEnum.dbText, 255));
					fields.Append(NifTable.CreateField("Second Option", DataTypeEnum.dbText, 255));
					fields.Append(NifTable.CreateField("Third Option", DataTypeEnum.dbText, 255));
					fields.Append(NifTable.CreateField("Foreign Name", DataTypeEnum.dbText, 255));
					fields.Append(NifTable.CreateField("Shape ID", DataTypeEnum.dbLong, 4));
				}
				NIFDB.TableDefs.Append(NifTable);
				//==========================
				//Shapes TABLE
				//==========================
				NifTable = NIFDB.CreateTableDef("Shapes", Missing.Value, Missing.Value, Missing.Value);
				{ Fields fields = NifTable.Fields;
					fields.Append(NifTable.CreateField("Shape ID", DataTypeEnum.dbLong, 4));
					// Long-binary field that receives the image bytes appended by GetMasterShape.
					fields.Append(NifTable.CreateField("Shape", DataTypeEnum.dbLongBinary, Missing.Value));
					// Four characters hold the "emf" or "jpg" extension that GetMasterShape
					// stores.
					fields.Append(NifTable.CreateField("Shape Type", DataTypeEnum.dbText, 4));
				}
				NIFDB.TableDefs.Append(NifTable);
				//==========================
				//Drawings TABLE
				//==========================
				NifTable = NIFDB.CreateTableDef("Drawings", Missing.Value, Missing.Value, Missing.Value);
				{ Fields fields = NifTable.Fields;
					fields.Append(NifTable.CreateField("Drawing ID", DataTypeEnum.dbLong, 4));
					fields.Append(NifTable.CreateField("Drawing Name", DataTypeEnum.dbText, 100));
					fields.Append(NifTable.CreateField("Parent ID", DataTypeEnum.dbLong, 4));
					fields.Append(NifTable.CreateField("Drawing Size X", DataTypeEnum.dbSingle, 4));
					fields.Append(NifTable.CreateField("Drawing Size Y", DataTypeEnum.dbSingle, 4));
					fields.Append(NifTable.CreateField("Shape ID", DataTypeEnum.dbLong, 4));
					fields.Append(NifTable.CreateField("Shape Size X", DataTypeEnum.dbSingle, 4));
					fields.Append(NifTable.CreateField("Shape Size Y", DataTypeEnum.dbSingle, 4));
					fields.Append(NifTable.CreateField("Shape Position X", DataTypeEnum.dbSingle, 4));
					fields.Append(NifTable.CreateField("Shape Position Y", DataTypeEnum.dbSingle, 4));
				}
				NIFDB.TableDefs.Append(NifTable);
				//==========================
				//Links TABLE
				//==========================
				NifTable = NIFDB.CreateTableDef("Links", Missing.Value, Missing.Value, Missing.Value);
				{ Fields fields = NifTable.Fields;
					fields.Append(NifTable.CreateField("Link ID", DataTypeEnum.dbLong, 4));
					fields.Append(NifTable.CreateField("Device1", DataTypeEnum.dbLong, 4));
					fields.Append(NifTable.CreateField("Device2", DataTypeEnum.dbLong, 4));
					fields.Append(NifTable.CreateField("Protocol", DataTypeEnum.dbText, 50));
					fields.Append(NifTable.CreateField("Port1", DataTypeEnum.dbLong, 4));
					fields.Append(NifTable.CreateField("Port2", DataTypeEnum.dbLong, 4));
					fields.Append(NifTable.CreateField("Protocol Subtype1", DataTypeEnum.dbText, 50));
					fields.Append(NifTable.CreateField("Protocol Subtype2", DataTypeEnum.dbText, 50));
					fields.Append(NifTable.CreateField("Link Color", DataTypeEnum.dbLong, 4));
					fields.Append(NifTable.CreateField("Link Thickness", DataTypeEnum.dbSingle, 4));
					fields.Append(NifTable.CreateField("Link Style", DataTypeEnum.dbLong, 4));
				}
				NIFDB.TableDefs.Append(NifTable);
				//==========================
				//Link Position TABLE
				//==========================
				NifTable = NIFDB.CreateTableDef("Link Positions", Missing.Value, Missing.Value, Missing.Value);
				{ Fields fields = NifTable.Fields;
					fields.Append(NifTable.CreateField("Link ID", DataTypeEnum.dbLong, 4));
					fields.Append(NifTable.CreateField("Point Number", DataTypeEnum.dbLong, 4));
					fields.Append(NifTable.CreateField("PosX", DataTypeEnum.dbSingle, 4));
					fields.Append(NifTable.CreateField("PosY", DataTypeEnum.dbSingle, 4));
				}
				NIFDB.TableDefs.Append(NifTable);
				//==========================
				//Function Instances TABLE
				//==========================
				NifTable = NIFDB.CreateTableDef("Function Instances", Missing.Value, Missing.Value, Missing.Value);
				{ Fields fields = NifTable.Fields;
					fields.Append(NifTable.CreateField("Device ID", DataTypeEnum.dbLong, 4));
					fields.Append(NifTable.CreateField("Function Instance Name", DataTypeEnum.dbText, 50));
					fields.Append(NifTable.CreateField("Function", DataTypeEnum.dbText, 50));
					fields.Append(NifTable.CreateField("Protocol", DataTypeEnum.dbText, 50));
					fields.Append(NifTable.CreateField("Max Ports", DataTypeEnum.dbLong, 4));
				}
				NIFDB.TableDefs.Append(NifTable);
				//==========================
				//Attributes TABLE
				//==========================
				NifTable = NIFDB.CreateTableDef("Attributes", Missing.Value, Missing.Value, Missing.Value);
				{ Fields fields = NifTable.Fields;
					fields.Append(NifTable.CreateField("Device ID", DataTypeEnum.dbLong, 4));
					fields.Append(NifTable.CreateField("Attribute Name", DataTypeEnum.dbText, 50));
					fields.Append(NifTable.CreateField("Attribute Type", DataTypeEnum.dbText, 50));
					fields.Append(NifTable.CreateField("Attribute Value", DataTypeEnum.dbText, 255));
				}
				NIFDB.TableDefs.Append(NifTable);
				//==========================
				//Globals TABLE
				//==========================
				NifTable = NIFDB.CreateTableDef("Globals", Missing.Value, Missing.Value, Missing.Value);
				{ Fields fields = NifTable.Fields;
					fields.Append(NifTable.CreateField("Version", DataTypeEnum.dbText, 30));
					fields.Append(NifTable.CreateField("Creator", DataTypeEnum.dbText, 30));
				}
				NIFDB.TableDefs.Append(NifTable);
				//=========================
				NIFDB.Close();
				// Reopening is needed before recordsets can be opened on the new tables.
				NIFDB = UpgradeSupport.DAODBEngine_definst.OpenDatabase(NIFPath);
				NIFDevices = NIFDB.OpenRecordset("Devices", RecordsetTypeEnum.dbOpenDynaset, Missing.Value, Missing.Value);
				NIFLibDevices = NIFDB.OpenRecordset("Library Devices", RecordsetTypeEnum.dbOpenDynaset, Missing.Value, Missing.Value);
				NIFLinks = NIFDB.OpenRecordset("Links", RecordsetTypeEnum.dbOpenDynaset, Missing.Value, Missing.Value);
				// Drawings is opened as a table-type recordset, the others as dynasets;
				// CheckDuplShapes needs a dynaset because it calls FindFirst on Devices.
				NIFDrawings = NIFDB.OpenRecordset("Drawings", RecordsetTypeEnum.dbOpenTable, Missing.Value, Missing.Value);
				NIFAttributes = NIFDB.OpenRecordset("Attributes", RecordsetTypeEnum.dbOpenDynaset, Missing.Value, Missing.Value);
				NIFShapes = NIFDB.OpenRecordset("Shapes", RecordsetTypeEnum.dbOpenDynaset, Missing.Value, Missing.Value);
				NIFLinkPositions = NIFDB.OpenRecordset("Link Positions", RecordsetTypeEnum.dbOpenDynaset, Missing.Value, Missing.Value);

				//Print vsd file version
				Recordset rs = NIFDB.OpenRecordset("Globals", RecordsetTypeEnum.dbOpenDynaset, Missing.Value, Missing.Value);
				{
					rs.AddNew();
					rs.Fields["Version"].Value = gVersion;
					rs.Fields["Creator"].Value = "VISIO";
					rs.Update();
				}
				mUtils.CloseRecordset(ref rs);
				result = true;
				return result;
			}
			catch (Exception ex)
			{
				object errMessage = "Could not create NIF database." + Environment.NewLine + ex.Message;
				string errModule = "mVExport.bas";
				string errProcedure = "CreateNIFDatabase";
				MsgBoxStyle errStyle = MsgBoxStyle.Critical;
				string errTitle = "Convert to NIF";
				bool errShowMessage = true;
				short errLevel = -1;
				string errPrefix = "Error Description  : ";
				string errLogFile = "Errors.Txt";
				mUtils.ErrorMsgLog(ref errMessage, ref errModule, ref errProcedure, ref errStyle, ref errTitle, ref errShowMessage, ref errLevel, ref errPrefix, ref errLogFile);
			}
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.NoOptimization)]
		public static object DeleteOldFile()
		{
			try
			{
				if (Operators.CompareString(FileSystem.Dir(NIFPath, FileAttribute.Normal), "", false) != 0)
					FileSystem.Kill(NIFPath);
			}
			catch (Exception ex)
			{
			}
			object result = default;
			return result;
		}

		/// <summary>
		/// Returns S when it is positive and 1 otherwise, so a progress bar Maximum never drops
		/// below 1: 7 gives 7 and 0 gives 1.
		/// </summary>
		private static object CheckPBValue(int S)
		{
			return 0 - S * unchecked((short)-((S > 0) ? 1 : 0)) - unchecked((short)-((S <= 0) ? 1 : 0));
		}

		/// <summary>
		/// Writes a shape's visible text as "Label" attributes of device DevId: text, font, bold,
		/// underline, italic, height, colour, an optional alignment, then size and position. Hidden
		/// text writes nothing and returns true. A failed measurement returns false. An exception
		/// is logged and still returns true, because the flag starts true.
		/// </summary>
		public static bool ProcessText(ref Shape pShape, ref int DevId, [Optional, DefaultParameterValue(0d)] ref double realX, [Optional, DefaultParameterValue(0d)] ref double realY, [Optional, DefaultParameterValue(false)] ref bool bFreeText)
		{
			bool bProcessText = true;
			double TxtWidth = default, TxtPinX = default, TxtPinY = default;
			double txtBlockWidth = default;
			try
			{
				if (pShape.Cells["HideText"].ResultIU == 0d)
				{
					bool textShape = true;
					bool pGetOriginalSize = false;
					bool bIsTreatmentShape = false;
					short ControlType = 0;
					// The static TxtHeight field is passed by reference, so the measured height
					// lands in the field that is written out below.
					if (Conversions.ToBoolean(GetShapeParam(ref pShape, ref textShape, ref TxtWidth, ref TxtHeight, ref TxtPinX, ref TxtPinY, ref realX, ref realY, ref pGetOriginalSize, ref bIsTreatmentShape, ref bFreeText, ref ControlType)) == false)
					{
						bProcessText = false;
					}
					else
					{
						// Falls back to the shape's Text property when the Characters text is
						// empty.
						string txtStr = Conversions.ToString(pShape.Characters.Text);
						if (Operators.CompareString(txtStr, "", false) == 0)
							txtStr = pShape.Text;
						// The character size in internal units is divided by 0.01389, so a size of
						// 0.1389 is stored as 10.
						double txtSize = pShape.Cells["Char.Size"].ResultIU / 0.01389d;
						Shape TxtNode = null;
						Shapes ss = pShape.Shapes;
						bool bHasTxt = false;
						// Sets the static colour and style fields that the bold, underline, italic
						// and colour rows below read.
						ProcessTextFormat(ref pShape);
						string cat = "Label ";
						Recordset nifAttributes = NIFAttributes;
						nifAttributes.AddNew();
						nifAttributes.Fields["Device ID"].Value = DevId;
						nifAttributes.Fields["Attribute Name"].Value = cat + "Text";
						// Cut to 254 characters so it fits the 255-character Attribute Value
						// field.
						txtStr = Strings.Left(txtStr, 254);
						nifAttributes.Fields["Attribute Value"].Value = txtStr;
						nifAttributes.Update();
						//
						nifAttributes.AddNew();
						nifAttributes.Fields["Device ID"].Value = DevId;
						nifAttributes.Fields["Attribute Name"].Value = cat + "Font Name";
						Field nifField = nifAttributes.Fields["Attribute Value"];
						{ Cell fontCell = pShape.Cells["Char.Font"];
							// The font index is rounded and turned into a font name by GetFont.
							int argresult = (int)Math.Round(fontCell.ResultIU);
							string argformat = GetFont(ref argresult);
							fontCell.ResultIU = argresult;
							object argValue = argformat;
							nifField.Value = argValue;
						}
						nifAttributes.Update();
						//
						nifAttributes.AddNew();
						nifAttributes.Fields["Device ID"].Value = DevId;
						nifAttributes.Fields["Attribute Name"].Value = cat + "Bold";
						nifAttributes.Fields["Attribute Value"].Value = txtBold;
						nifAttributes.Update();
						//
						nifAttributes.AddNew();
						nifAttributes.Fields["Device ID"].Value = DevId;
						nifAttributes.Fields["Attribute Name"].Value = cat + "Underline";
						nifAttributes.Fields["Attribute Value"].Value = txtUnderline;
						nifAttributes.Update();
						//
						nifAttributes.AddNew();
						nifAttributes.Fields["Device ID"].Value = DevId;
						nifAttributes.Fields["Attribute Name"].Value = cat + "Italic";
						nifAttributes.Fields["Attribute Value"].Value = txtItalic;
						nifAttributes.Update();
						//
						nifAttributes.AddNew();
						nifAttributes.Fields["Device ID"].Value = DevId;
						nifAttributes.Fields["Attribute Name"].Value = cat + "Height";
						nifAttributes.Fields["Attribute Value"].Value = txtSize;
						nifAttributes.Update();
						//
						nifAttributes.AddNew();
						nifAttributes.Fields["Device ID"].Value = DevId;
						nifAttributes.Fields["Attribute Name"].Value = cat + "Color";
						nifAttributes.Fields["Attribute Value"].Value = txtColor;
						nifAttributes.Update();
						//
						//Don't export text allignment if not sure its needed
						if ((pShape.get_CellExists("Para.HorzAlign", 0) & (short)-((txtBlockWidth * 1.5d < TxtWidth) ? 1 : 0)) != 0)
						{ nifAttributes.AddNew();
							nifAttributes.Fields["Device ID"].Value = DevId;
							nifAttributes.Fields["Attribute Name"].Value = cat + "Alignment";
							nifAttributes.Fields["Attribute Value"].Value = pShape.Cells["Para.HorzAlign"].ResultIU;
							nifAttributes.Update();
						}
						nifAttributes.AddNew();
						nifAttributes.Fields["Device ID"].Value = DevId;
						nifAttributes.Fields["Attribute Name"].Value = cat + "Size X";
						nifAttributes.Fields["Attribute Value"].Value = TxtWidth;
						nifAttributes.Update();
						nifAttributes.AddNew();
						nifAttributes.Fields["Device ID"].Value = DevId;
						nifAttributes.Fields["Attribute Name"].Value = cat + "Size Y";
						nifAttributes.Fields["Attribute Value"].Value = TxtHeight;
						nifAttributes.Update();
						nifAttributes.AddNew();
						nifAttributes.Fields["Device ID"].Value = DevId;
						nifAttributes.Fields["Attribute Name"].Value = cat + "Position X";
						nifAttributes.Fields["Attribute Value"].Value = TxtPinX;
						nifAttributes.Update();
						nifAttributes.AddNew();
						nifAttributes.Fields["Device ID"].Value = DevId;
						nifAttributes.Fields["Attribute Name"].Value = cat + "Position Y";
						// Position Y is measured from the top: with PageHeight 297 and a centre at
						// 20 it is stored as 277.
						nifAttributes.Fields["Attribute Value"].Value = PageHeight - TxtPinY;
						nifAttributes.Update();
						nifAttributes = null;
					}
				}
			}
			catch (Exception ex)
			{
				object errMessage = "An error has occurred during conversion." + Environment.NewLine + "Details: Process Text- " + ex.Message;
				string errModule = "mVExport.bas";
				string errProcedure = "ProcessText";
				MsgBoxStyle errStyle = MsgBoxStyle.Critical;
				string errTitle = "Convert to NIF";
				bool errShowMessage = true;
				short errLevel = -1;
				string errPrefix = "Error Description  : ";
				string errLogFile = "Errors.Txt";
				mUtils.ErrorMsgLog(ref errMessage, ref errModule, ref errProcedure, ref errStyle, ref errTitle, ref errShowMessage, ref errLevel, ref errPrefix, ref errLogFile);
			}
			return bProcessText;
		}
		/// <summary>
		/// Walks the page's top-level shapes by index and ungroups every group through
		/// UngroupPageShapes. The loop bound and the progress maximum are re-read on each pass
		/// because ungrouping changes the page's shape count. Each shape's COM wrapper is released
		/// after its turn, and errors are logged.
		/// </summary>
		private static void UngroupPage(Page pPage)
		{
			try
			{
				var NoShape = new Collection();
				int iShapesCount = pPage.Shapes.Count;
				Shapes Sha = pPage.Shapes;
				My.MyProject.Forms.fProgBar.txtStatusDesc.Text = "Locating Masters";
				My.MyProject.Forms.fProgBar.ProgBarShapes.Minimum = 0;
				My.MyProject.Forms.fProgBar.ProgBarShapes.Maximum = Conversions.ToInteger(CheckPBValue(pPage.Shapes.Count));
				My.MyProject.Forms.fProgBar.ProgBarShapes.Value = 0;
				System.Windows.Forms.Application.DoEvents();
				short I = 1;
				while (!(I > pPage.Shapes.Count))
				{
					My.MyProject.Forms.fProgBar.ProgBarShapes.Maximum = Conversions.ToInteger(CheckPBValue(pPage.Shapes.Count));
					My.MyProject.Forms.fProgBar.ProgBarShapes.Value = My.MyProject.Forms.fProgBar.ProgBarShapes.Value + 1;
					System.Windows.Forms.Application.DoEvents();
					Shape PShape = pPage.Shapes[I];
					if (PShape.Type == (short)VisShapeTypes.visTypeGroup)
						UngroupPageShapes(PShape);
					I = (short)(I + 1);
					NAR(PShape);
				}
			}
			catch (Exception ex)
			{
				object errMessage = "An error has occurred during conversion." + Environment.NewLine + "Details: " + ex.Message;
				string errModule = "mVExport.bas";
				string errProcedure = "UngroupPage";
				MsgBoxStyle errStyle = MsgBoxStyle.Critical;
				string errTitle = "Convert to NIF";
				bool errShowMessage = true;
				short errLevel = -1;
				string errPrefix = "Error Description  : ";
				string errLogFile = "Errors.Txt";
				mUtils.ErrorMsgLog(ref errMessage, ref errModule, ref errProcedure, ref errStyle, ref errTitle, ref errShowMessage, ref errLevel, ref errPrefix, ref errLogFile);
			}
		}
		/// <summary>
		/// Collects the master-based shapes inside a group into UngroupShapes. It first recurses
		/// into members of type 2 that have no master, so shapes from nested groups are added
		/// before the members of the current level. Errors are logged, and whatever was added
		/// before the error stays in the collection.
		/// </summary>
		public static void UngroupSons(ref object shape, ref Collection UngroupShapes)
		{
			try
			{
				object SHAPEX;
				var MyShapes = (Shapes)NewLateBinding.LateGet(shape, null, "shapes", new object[] {}, null, null, null);
				short iCount;
				string MastersNames;
				int TotalShapes = MyShapes.Count;
				short loopTo = checked((short)TotalShapes);
				for (iCount = 1; iCount <= loopTo; iCount = (short)unchecked(iCount + 1))
				{
					SHAPEX = MyShapes[iCount];
					if (Conversions.ToBoolean(Operators.AndObject(Operators.CompareObjectEqual(NewLateBinding.LateGet(SHAPEX, null, "Type", new object[] {}, null, null, null), (short)2, false), NewLateBinding.LateGet(SHAPEX, null, "Master", new object[] {}, null, null, null) == null)))
						UngroupSons(ref SHAPEX, ref UngroupShapes);
				}
				short loopTo1 = checked((short)TotalShapes);
				for (iCount = 1; iCount <= loopTo1; iCount = (short)unchecked(iCount + 1))
				{
					SHAPEX = MyShapes[iCount];

					if (!(NewLateBinding.LateGet(SHAPEX, null, "Master", new object[] {}, null, null, null) == null))
					{
						MastersNames = Conversions.ToString(NewLateBinding.LateGet(NewLateBinding.LateGet(SHAPEX, null, "Master", new object[] {}, null, null, null), null, "name", new object[] {}, null, null, null));
						UngroupShapes.Add(RuntimeHelpers.GetObjectValue(SHAPEX), null, null, null);
					}
				}
			}
			catch (Exception ex)
			{
				object errMessage = "An error has occurred during conversion." + Environment.NewLine + "Details: " + ex.Message;
				string errModule = "mVExport.bas";
				string errProcedure = "UngroupSons";
				MsgBoxStyle errStyle = MsgBoxStyle.Critical;
				string errTitle = "Convert to NIF";
				bool errShowMessage = true;
				short errLevel = -1;
				string errPrefix = "Error Description  : ";
				string errLogFile = "Errors.Txt";
				mUtils.ErrorMsgLog(ref errMessage, ref errModule, ref errProcedure, ref errStyle, ref errTitle, ref errShowMessage, ref errLevel, ref errPrefix, ref errLogFile);
			}
		}
		/// <summary>
		/// Moves the collected shapes out of their groups one level at a time. It selects the
		/// parent, sub-selects every collected shape and calls RemoveFromGroup, then takes the
		/// parent of the last shape as the next container. The loop goes on while that container's
		/// ObjectType is 17, and stops when a parent or its drawing window is missing. The
		/// collection is replaced by an empty one at the end, and an empty collection returns at
		/// once.
		/// </summary>
		public static void RemoveDevices(ref Collection onefathercoll)
		{
			try
			{
				int NumOnefathercoll = 0;
				object Previous = null;
				if (onefathercoll.Count == 0)
					return;
				NumOnefathercoll = NumOnefathercoll + onefathercoll.Count;
				object orgFather = RuntimeHelpers.GetObjectValue(NewLateBinding.LateGet(onefathercoll[1], null, "Parent", new object[] {}, null, null, null));

				if (orgFather == null)
					return;
				while (Operators.ConditionalCompareObjectEqual(NewLateBinding.LateGet(orgFather, null, "ObjectType", new object[] {}, null, null, null), (short)17, false))
				{
					object OLP = RuntimeHelpers.GetObjectValue(NewLateBinding.LateGet(orgFather, null, "Parent", new object[] {}, null, null, null));
					if (OLP == null)
						break;
					var MWindow = (Window)NewLateBinding.LateGet(OLP, null, "OpenDrawWindow", new object[] {}, null, null, null);
					if (MWindow == null)
						break;
					MWindow.Select((Shape)orgFather, (short)(VisSelectArgs.visDeselectAll | VisSelectArgs.visSelect));
					short loopTo = checked((short)onefathercoll.Count);
					for (short i = 1; i <= loopTo; i = (short)unchecked(i + 1))
					{
						Previous = RuntimeHelpers.GetObjectValue(onefathercoll[i]);
						MWindow.Select((Shape)Previous, (short)VisSelectArgs.visSubSelect);
					}
					// Makes Visio answer alerts automatically instead of showing a dialog during
					// RemoveFromGroup.
					appVisio.AlertResponse = 1;
					//Remove the selected shapes from their group
					MWindow.RemoveFromGroup();
					orgFather = RuntimeHelpers.GetObjectValue(NewLateBinding.LateGet(Previous, null, "Parent", new object[] {}, null, null, null));
					if (orgFather == null)
						break;
				}
				ClearList(ref onefathercoll);
				return;
			}
			catch (Exception ex)
			{
				object errMessage = "An error has occurred during conversion." + Environment.NewLine + "Details: " + ex.Message;
				string errModule = "mVExport.bas";
				string errProcedure = "RemoveDevices";
				MsgBoxStyle errStyle = MsgBoxStyle.Critical;
				string errTitle = "Convert to NIF";
				bool errShowMessage = true;
				short errLevel = -1;
				string errPrefix = "Error Description  : ";
				string errLogFile = "Errors.Txt";
				mUtils.ErrorMsgLog(ref errMessage, ref errModule, ref errProcedure, ref errStyle, ref errTitle, ref errShowMessage, ref errLevel, ref errPrefix, ref errLogFile);
			}
		}
		/// <summary>
		/// Removes every single and double quote from the name by repeated splitting at the next
		/// quote, for example it's "A" becomes its A. On an exception the error is logged and null
		/// is returned.
		/// </summary>
		public static string RemoveSymbols(string name)
		{
			string result = default;
			try
			{
				int i;
				int j;
				string name_;
				string name_rem;
				string name_part;
				name_ = string.Empty;
				i = Strings.InStr(1, name, "'", Constants.vbBinaryCompare);
				name_rem = name;
				while (i != 0)
				{
					j = Strings.Len(name_rem);
					name_part = Strings.Left(name_rem, i - 1);
					name_rem = Strings.Right(name_rem, j - i);
					name_ += name_part;
					i = Strings.InStr(1, name_rem, "'", Constants.vbBinaryCompare);
				}
				name = name_ + name_rem;
				i = Strings.InStr(1, name, "\"", Constants.vbBinaryCompare);
				if (i != 0)
				{
					name_ = "";
					name_rem = name;
				}
				while (i != 0)
				{
					j = Strings.Len(name_rem);
					name_part = Strings.Left(name_rem, i - 1);
					name_rem = Strings.Right(name_rem, j - i);
					name_ += name_part;
					i = Strings.InStr(1, name_rem, "\"", Constants.vbBinaryCompare);
				}
				name = name_ + name_rem;
				result = name;
				return result;
			}
			catch (Exception ex)
			{
				object errMessage = "An error has occurred during conversion." + Environment.NewLine + "Details: " + ex.Message;
				string errModule = "mVExport.bas";
				string errProcedure = "RemoveSymbols";
				MsgBoxStyle errStyle = MsgBoxStyle.Critical;
				string errTitle = "Convert to NIF";
				bool errShowMessage = true;
				short errLevel = -1;
				string errPrefix = "Error Description  : ";
				string errLogFile = "Errors.Txt";
				mUtils.ErrorMsgLog(ref errMessage, ref errModule, ref errProcedure, ref errStyle, ref errTitle, ref errShowMessage, ref errLevel, ref errPrefix, ref errLogFile);
			}
			return result;
		}
		/// <summary>
		/// Reads the page sheet through late binding: width and height in millimetres, width in
		/// inches, and the page and drawing scales in inches. PageScale becomes their ratio, and
		/// width and height are multiplied by it unless it is 0 or 1. Example: a page scale of 1 in
		/// and a drawing scale of 120 in give about 0.00833, so a 297 mm width becomes about 2.475.
		/// A missing cell leaves the previous value of its field in place.
		/// </summary>
		private static void GetDrawSize(ref Page page)
		{
			try
			{
				object PS = page.PageSheet;
				Cell cell = (Cell)NewLateBinding.LateGet(PS, null, "Cells", new object[] { "PageWidth" }, null, null, null);
				if (cell != null)
				{
					PageWidth = cell[(short)VisUnitCodes.visMillimeters];
					PageWidthInches = cell[(short)VisUnitCodes.visInches];
				}
				cell = (Cell)NewLateBinding.LateGet(PS, null, "Cells", new object[] { "PageHeight" }, null, null, null);
				if (cell != null)
					PageHeight = cell[(short)VisUnitCodes.visMillimeters];
				cell = (Cell)NewLateBinding.LateGet(PS, null, "Cells", new object[] { "PageScale" }, null, null, null);
				if (cell != null)
					PageScale = cell[(short)VisUnitCodes.visInches];
				cell = (Cell)NewLateBinding.LateGet(PS, null, "Cells", new object[] { "DrawingScale" }, null, null, null);
				if (cell != null)
					DrwScale = cell[(short)VisUnitCodes.visInches];
				if (DrwScale != 0d)
					PageScale /= DrwScale;
				if (PageScale != 1d & PageScale != 0d)
				{
					PageWidth = PageScale * PageWidth;
					PageHeight = PageScale * PageHeight;
				}
			}
			catch (Exception ex)
			{
				object errMessage = "An error has occurred during conversion." + Environment.NewLine + "Details: " + ex.Message;
				string errModule = "mVExport.bas";
				string errProcedure = "GetDrawSize";
				MsgBoxStyle errStyle = MsgBoxStyle.Critical;
				string errTitle = "Convert to NIF";
				bool errShowMessage = true;
				short errLevel = -1;
				string errPrefix = "Error Description  : ";
				string errLogFile = "Errors.Txt";
				mUtils.ErrorMsgLog(ref errMessage, ref errModule, ref errProcedure, ref errStyle, ref errTitle, ref errShowMessage, ref errLevel, ref errPrefix, ref errLogFile);
			}
		}
		/// <summary>
		/// Measures a shape's box in inches with bounding-box flags that depend on whether it is
		/// free text, a text label or another shape. It then converts the box to millimetres,
		/// multiplies it by PageScale and returns the width, height and centre through the ref
		/// parameters. The result is boxed true on success and false when the box is invalid or an
		/// exception occurs. The shape may be changed: text alignment mirrored or free-text angle
		/// reset to 0.
		/// </summary>
		private static object GetShapeParam(ref Shape pShape, ref bool textShape, ref double ShapeWidth, ref double ShapeHeight, ref double PinX, ref double PinY, [Optional, DefaultParameterValue(0d)] ref double realX, [Optional, DefaultParameterValue(0d)] ref double realY, [Optional, DefaultParameterValue(false)] ref bool pGetOriginalSize, [Optional, DefaultParameterValue(false)] ref bool bIsTreatmentShape, [Optional, DefaultParameterValue(false)] ref bool bFreeTxt, [Optional, DefaultParameterValue((short)0)] ref short ControlType)
		{
			object result = default;
			try
			{
				result = false;

				// Set before any branch from the caller's textShape flag and read only when
				// PageScale applies.
				bool isProtectedBottom = !textShape;
				double xParam, yParam, tTextWidth, tTextHeight;

				bool textNotBounded;
				short visBoundsFlags;
				// The complement of ShapeIsLink's result is non-zero for any result except -1. For
				// a 0 result the branch depends only on textShape and on the shape not being a
				// treatment shape or having a control type.
				if (((short)-(textShape ? 1 : 0) & ((short)-(!bIsTreatmentShape ? 1 : 0) | ControlType) & ~(int)ShapeIsLink(ref pShape)) != 0)
				{
					//  fixed x-flip for text labels
					if (!(pShape.Cells["BeginX"].ResultIU == 0d) | !(pShape.Cells["BeginX"].ResultIU == pShape.Cells["EndX"].ResultIU))
						if (!(pShape.Cells["FlipX"].ResultIU == 0d))
							if (Version > 5d)
								pShape.Cells["Para.HorzAlign"].set_ResultForce((short)VisUnitCodes.visNumber, 2d - pShape.Cells["Para.HorzAlign"].ResultIU);
					//0-left to right 1-center 2-right to left
					if (bFreeTxt)
					{
						// Free text at an angle other than 0 or plus or minus 90 degrees is turned
						// back to angle 0 in the document before measuring, so the text block's
						// own width is used.
						visBoundsFlags = (short)VisBoundingBoxArgs.visBBoxUprightText;
						if (pShape.Cells["Angle"][(short)VisUnitCodes.visDegrees] == 90d | pShape.Cells["Angle"][(short)VisUnitCodes.visDegrees] == -90d | pShape.Cells["Angle"][(short)VisUnitCodes.visDegrees] == 0d)
						{
							pShape.BoundingBox(visBoundsFlags, out xParam, out yParam, out tTextWidth, out tTextHeight);
						}
						else
						{
							pShape.Cells["Angle"].ResultIU = 0d;
							//this will lead as to use the textblock width and avoid the visio default width
							pShape.BoundingBox(visBoundsFlags, out xParam, out yParam, out tTextWidth, out tTextHeight);
						}

					}
					else
					{
						// Versions below 11 use upright text together with extents; later versions
						// use the upright width and height.
						if (Conversion.Val(Conversions.ToString(Version)) < 11d)
							visBoundsFlags = (short)(VisBoundingBoxArgs.visBBoxUprightText | VisBoundingBoxArgs.visBBoxExtents);
						//Text shape on page of V2003 and below
						else
						{
							// V2007 and above
							visBoundsFlags = (short)VisBoundingBoxArgs.visBBoxUprightWH;
						}

						pShape.BoundingBox(visBoundsFlags, out xParam, out yParam, out tTextWidth, out tTextHeight);
					}
				}
				else
				{
					//Normal stand alone text or textblocks
					visBoundsFlags = (short)VisBoundingBoxArgs.visBBoxExtents;
					pShape.BoundingBox(visBoundsFlags, out xParam, out yParam, out tTextWidth, out tTextHeight);
				}
				if (bIsTreatmentShape)
					MdlNewCode.UpdateBBox(ref pShape, ref xParam, ref yParam, ref tTextWidth, ref tTextHeight);
				// Repeats the bounding-box call with the same flags; if it throws, the shape is
				// reported as not measurable.
				if (ValidateDimensions(ref visBoundsFlags, ref pShape) == false)
					return result;

				// A box of 0, 0, -1, -1 is taken as no box.
				if (xParam == 0d & yParam == 0d & tTextWidth == -1d & tTextHeight == -1d)
				{
					return result;
				}
				textNotBounded = false;

				// BoundingBox returns left, bottom, right and top, so width is right minus left
				// and height is top minus bottom.
				ShapeWidth = tTextWidth - xParam;
				ShapeHeight = tTextHeight - yParam;
				//Getting bigger for transparent shapes contains another shape

				if ((~pShape.OneD & (short)-((!bFreeTxt) ? 1 : 0) & pShape.get_CellExists("DisplayMode", 0)) != 0)
				{
					if ((-((pShape.Cells["DisplayMode"].ResultIU == 2d) ? 1 : 0) & (long)Math.Round(pShape.Cells["DontMoveChildren"].ResultIU)) != 0L)
					{
						if (pShape.Cells["Width"].ResultIU > ShapeWidth)
							ShapeWidth = pShape.Cells["Width"].ResultIU;
						if (pShape.Cells["Height"].ResultIU > ShapeHeight)
							ShapeHeight = pShape.Cells["Height"].ResultIU;
					}
				}

				// A height or width of 0.0001 in or less becomes 0.2 in, or the line weight when
				// that cell exists, so lines still get a size.
				if (ShapeHeight <= 0.0001d)
				{
					ShapeHeight = 0.2d;
					if (pShape.get_CellExists("LineWeight", 0) != 0)
						ShapeHeight = pShape.Cells["LineWeight"][(short)VisUnitCodes.visInches];
				}

				if (ShapeWidth <= 0.0001d)
				{
					ShapeWidth = 0.2d;
					if (pShape.get_CellExists("LineWeight", 0) != 0)
						ShapeWidth = pShape.Cells["LineWeight"][(short)VisUnitCodes.visInches];
				}

				//Text size calculation for Visio 5.0
				if (!(PageScale == 0d) & !(PageScale == 1d) & bFreeTxt & (Operators.CompareString(pShape.Application.Version, "5.0", false) == 0 | Operators.CompareString(pShape.Application.Version, "5,0", false) == 0))
				{
					ShapeWidth = ShapeWidth / PageScale;
					ShapeHeight = ShapeHeight * PageScale;
					if (pShape.get_CellExists("Para.HorzAlign", 0) != 0)
					{
						double argPara_HorzAlign = pShape.Cells["Para.HorzAlign"].ResultIU;
						bool IsCenterAlignment = argPara_HorzAlign == 1d;
						if (IsCenterAlignment)
						{ // Center Aligmnet
							pShape.BoundingBox((short)(VisBoundingBoxArgs.visBBoxUprightText | VisBoundingBoxArgs.visBBoxExtents), out xParam, out yParam, out tTextWidth, out tTextHeight);
							// The width is rounded to a whole number and halved with integer
							// division, so a width of 3.4 moves the left edge 1 in to the left of
							// PinX.
							xParam = pShape.Cells["PinX"].ResultIU - (long)Math.Round(ShapeWidth) / 2L;
						}
						else
						{
							IsCenterAlignment = argPara_HorzAlign == 0d;
							if (IsCenterAlignment)
								pShape.BoundingBox((short)(VisBoundingBoxArgs.visBBoxUprightText | VisBoundingBoxArgs.visBBoxExtents), out xParam, out yParam, out tTextWidth, out tTextHeight);// Left Alignment
							else
							{
								IsCenterAlignment = argPara_HorzAlign == 2d;
								if (IsCenterAlignment)
								{ // Right Alignment
									pShape.BoundingBox((short)(VisBoundingBoxArgs.visBBoxUprightText | VisBoundingBoxArgs.visBBoxExtents), out xParam, out yParam, out tTextWidth, out tTextHeight);
									// Right-aligned text starts one width left of the box's right
									// edge.
									xParam = tTextWidth - ShapeWidth;
								}
							}
						}
					}
					ShapeHeight = pShape.Cells["Height"].ResultIU;
				}
				//----------------------------------------------------------------------

				ShapeWidth = appVisio.ConvertResult(ShapeWidth, "in", "mm");
				ShapeHeight = appVisio.ConvertResult(ShapeHeight, "in", "mm");
				xParam = appVisio.ConvertResult(xParam, "in", "mm");
				yParam = appVisio.ConvertResult(yParam, "in", "mm");

				if (!(PageScale == 1d) & !(PageScale == 0d))
				{
					ShapeWidth *= PageScale;
					ShapeHeight *= PageScale;
					xParam *= PageScale;
					yParam *= PageScale;
					if (!textShape & isProtectedBottom)
					{
						PinX *= PageScale;
						PinY *= PageScale;
					}
				}
				// The centre is the left or bottom edge plus half the size: left 10 and width 20
				// give a centre of 20.
				PinX = xParam + ShapeWidth / 2d;
				PinY = yParam + ShapeHeight / 2d;
				// For convert to mm the text needs to have supports of Angles.
				if (bFreeTxt)
					MdlNewCode.FlipTextAxisIfAngle(ref pShape, ref ShapeHeight, ref ShapeWidth);

				result = true;
			}
			catch (Exception ex)
			{
			}
			return result;
		}
		/// <summary>
		/// Returns true when a bounding-box call with the given flags does not throw, and false
		/// otherwise.
		/// </summary>
		private static bool ValidateDimensions(ref short Flags, ref Shape pShape)
		{
			bool result = false;
			try
			{
				double left, bottom, right, top;
				pShape.BoundingBox(Flags, out left, out bottom, out right, out top);
				var v1 = (float)left;
				var v2 = (float)bottom;
				var v3 = (float)right;
				var v4 = (float)top;
				result = true;
			}
			catch (Exception ex)
			{
			}
			return result;
		}
		/// <summary>
		/// Returns false for every shape; the parameter is not read.
		/// </summary>
		private static bool HasBoundingBox(ref Shape VisShape)
		{
			bool result = default;
			return result;
		}
		/// <summary>
		/// Reads the text format of the character row with the smallest size into the static fields
		/// txtColor, txtBold, txtItalic and txtUnderline. Row 1 is used when there is only one row.
		/// The colour index comes from the unindexed Char.Color cell and becomes 0 when the cell is
		/// missing or the index is outside the palette. Errors are logged, and the fields keep
		/// whatever was set before the error.
		/// </summary>
		public static void ProcessTextFormat(ref Shape shp)
		{
			try
			{
				Cell pCell;
				double TextStyle, cVal = default;
				short rMinSize;
				double formsize;
				string fStr;
				Colors Cls;
				Color pc;
				int clVal = default;

				Cls = VisioDoc.Colors;
				//TextSize
				short nRows = shp.get_RowCount((short)VisSectionIndices.visSectionCharacter);
				if (nRows == 1)
					rMinSize = 1;
				else
				{
					object argshp = shp;
					short tempVar = MinLetterSizeCell(ref argshp, ref nRows);
					shp = (Shape)argshp;
					rMinSize = tempVar;
				}
				string argStr = "Char.Font[" + Strings.Format(rMinSize, "") + "]";
				pCell = shp.Cells[argStr];
				string argStr2 = "Char.Color[" + Strings.Format(rMinSize, "") + "]";
				if (shp.get_CellExists("Char.Color", 0) != 0)
					cVal = shp.Cells["Char.Color"].ResultIU;
				if (cVal < VisioDoc.Colors.Count)
				{
					// it's a supportable line color
					pc = VisioDoc.Colors[(int)Math.Round(cVal)];
					clVal = pc.PaletteEntry;
				}
				else
					fStr = pCell.Formula;

				string argStr3 = "Char.Size[" + Strings.Format(rMinSize, "") + "]";
				pCell = shp.Cells[argStr3];
				fStr = pCell.Formula;
				formsize = Conversion.Val(fStr);
				txtColor = clVal;

				string argStr4 = "Char.Style[" + Strings.Format(rMinSize, "") + "]";
				pCell = shp.Cells[argStr4];
				TextStyle = pCell[(short)VisUnitCodes.visNumber];
				txtItalic = false;
				txtUnderline = false;
				txtBold = false;
				// The style value is a bit set: a value combining visBold and visItalic sets both
				// flags. All three flags are cleared first so values from an earlier shape do not
				// carry over.
				if (((long)Math.Round(TextStyle) & (long)VisCharacterStyles.visBold) != 0L)
					txtBold = true;
				if (((long)Math.Round(TextStyle) & (long)VisCharacterStyles.visItalic) != 0L)
					txtItalic = true;
				if (((long)Math.Round(TextStyle) & (long)VisCharacterStyles.visUnderLine) != 0L)
					txtUnderline = true;
			}
			catch (Exception ex)
			{
				object errMessage = "An error has occurred during conversion." + Environment.NewLine + "Details: " + ex.Message;
				string errModule = "mVExport.bas";
				string errProcedure = "ProcessTextFormat";
				MsgBoxStyle errStyle = MsgBoxStyle.Critical;
				string errTitle = "Convert to NIF";
				bool errShowMessage = true;
				short errLevel = -1;
				string errPrefix = "Error Description  : ";
				string errLogFile = "Errors.Txt";
				mUtils.ErrorMsgLog(ref errMessage, ref errModule, ref errProcedure, ref errStyle, ref errTitle, ref errShowMessage, ref errLevel, ref errPrefix, ref errLogFile);
			}
		}
		/// <summary>
		/// Returns the one-based position of the character row with the smallest size. Each row's
		/// size is parsed from the start of its formula with Val, so "12 pt." gives 12. Ties keep
		/// the earliest row: sizes 12, 8, 8 give 2. With no rows the loop does not run and the
		/// method returns 0.
		/// </summary>
		public static short MinLetterSizeCell(ref object shp, ref short nRows)
		{
			short retVal = default;
			try
			{
				short i, loc = 0, minS = 0;
				Cell RSize;
				short loopTo = checked((short)(nRows - 1));
				for (i = 0; i <= loopTo; i = (short)unchecked(i + 1))
				{
					RSize = (Cell)NewLateBinding.LateGet(shp, null, "CellsSRC", new object[] { (short)VisSectionIndices.visSectionCharacter, checked((short)(0 + i)), (short)VisCellIndices.visCharacterSize }, null, null, null);
					short S = (short)Math.Round(Conversion.Val(RSize.Formula));
					if (i == 0)
					{
						minS = S;
						loc = 1;
					}
					else if (S < minS)
					{
						minS = S;
						loc = (short)(i + 1);
					}
				}
				retVal = loc;
				return retVal;
			}
			catch (Exception ex)
			{
				object errMessage = "An error has occurred during conversion." + Environment.NewLine + "Details: " + ex.Message;
				string errModule = "mVExport.bas";
				string errProcedure = "MinLetterSizeCell";
				MsgBoxStyle errStyle = MsgBoxStyle.Critical;
				string errTitle = "Convert to NIF";
				bool errShowMessage = true;
				short errLevel = -1;
				string errPrefix = "Error Description  : ";
				string errLogFile = "Errors.Txt";
				mUtils.ErrorMsgLog(ref errMessage, ref errModule, ref errProcedure, ref errStyle, ref errTitle, ref errShowMessage, ref errLevel, ref errPrefix, ref errLogFile);
			}
			return retVal;
		}
		/// <summary>
		/// Returns true when the shape's master is named exactly "Category" or "Yellow note", or
		/// when its name contains "callout", "Balloon" or "balloon" with case-sensitive matching.
		/// It returns false for shapes without a master and when an exception occurs.
		/// </summary>
		private static bool IsBalloonText(ref Shape shapeObj)
		{
			bool result;
			try
			{
				//test for stenciltag / balloontxt
				result = false;
				Master master = shapeObj.Master;
				if (master == null)
				{
					result = false;
				}
				else
				{
					string i = master.Name;
					if (Operators.CompareString(i, "Category", false) == 0 || Operators.CompareString(i, "Yellow note", false) == 0)
						result = true;
					if (i == System.DBNull.Value.ToString())
					{
					}
					else
					{
						if (Strings.InStr(i, "callout", Constants.vbBinaryCompare) != 0)
							result = true;
						if (Strings.InStr(i, "Balloon", Constants.vbBinaryCompare) != 0)
							result = true;
						if (Strings.InStr(i, "balloon", Constants.vbBinaryCompare) != 0)
							result = true;
					}
				}
			}
			catch (Exception ex)
			{
				result = false;
			}
			return result;
		}
		[MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.NoOptimization)]
		public static object RunByCommand(ref string comLine)
		{
			object result = false;
			try
			{
				if (Operators.CompareString(comLine, "", false) == 0 | Strings.InStr(comLine, "/visio", Constants.vbBinaryCompare) == 1)
					return false;

				comLine = Strings.LCase(Strings.LTrim(comLine));
				//First should be the vsd name and after it the second file name
				//or it may be one of them or none (if none, the program doesnt need to be activated)
				//vsd name taking
				int k = Strings.InStr(comLine, ".vsd\"", Constants.vbBinaryCompare);
				if (k == 0)
					k = Strings.InStr(comLine, ".vsd", Constants.vbBinaryCompare) - 1;
				k += 5;
				//len(".vsd") + 1 = 5
				string exeFirstParam = Strings.Trim(Strings.Left(comLine, k));
				// A leading quote means the argument is quoted, so its first and last characters
				// are removed.
				if (Strings.InStr(exeFirstParam, "\"", Constants.vbBinaryCompare) == 1)
					exeFirstParam = Strings.Mid(exeFirstParam, 2, Strings.Len(exeFirstParam) - 2);
				//processing the second param if it exists
				comLine = Strings.Mid(comLine, k + 1);
				k = 0;
				k = Strings.InStr(comLine, ".vsd\"", Constants.vbBinaryCompare);
				if (k == 0)
					k = Strings.InStr(comLine, ".vsd", Constants.vbBinaryCompare) - 1;
				string exeSecondParam;
				// With no ".vsd" left, k is -1 and the second argument becomes the marker "empty".
				if (k > 0)
				{
					k += 5;
					exeSecondParam = Strings.Trim(Strings.Left(comLine, k));
					if (Strings.InStr(exeSecondParam, "\"", Constants.vbBinaryCompare) == 1)
						exeSecondParam = Strings.Mid(exeSecondParam, 2, Strings.Len(exeSecondParam) - 2);
				}
				else
					exeSecondParam = "empty";

				//Setting vsd
				if (Operators.CompareString(exeFirstParam, "", false) == 0)
				{
					result = false;
				}
				else
				{
					result = true;
					if (Strings.Len(exeFirstParam) < 5 | Operators.CompareString(Strings.LCase(Strings.Right(exeFirstParam, 4)), ".vsd", false) != 0)
					{
						object errMessage = "An error has occurred during conversion." + Environment.NewLine + "Details: First Command argument is not correct";
						string errModule = "mVExport.bas";
						string errProcedure = "RunByCommand";
						MsgBoxStyle errStyle = MsgBoxStyle.Critical;
						string errTitle = "Convert to NIF";
						bool errShowMessage = true;
						short errLevel = -1;
						string errPrefix = "Error Description  : ";
						string errLogFile = "Errors.Txt";
						mUtils.ErrorMsgLog(ref errMessage, ref errModule, ref errProcedure, ref errStyle, ref errTitle, ref errShowMessage, ref errLevel, ref errPrefix, ref errLogFile);
						ProjectData.EndApp();
					}
					else
						ProjName = exeFirstParam;

					//Setting stencil or vsd
					if (Operators.CompareString(exeSecondParam, "empty", false) != 0 & (Strings.Len(exeSecondParam) < 5 | Operators.CompareString(Strings.LCase(Strings.Right(exeSecondParam, 4)), ".vsd", false) != 0))
					{
						object errMessage = "An error has occurred during conversion." + Environment.NewLine + "Details: Second Command argument is not correct";
						string errModule = "mVExport.bas";
						string errProcedure = "RunByCommand";
						MsgBoxStyle errStyle = MsgBoxStyle.Critical;
						string errTitle = "Convert to NIF";
						bool errShowMessage = true;
						short errLevel = -1;
						string errPrefix = "Error Description  : ";
						string errLogFile = "Errors.Txt";
						mUtils.ErrorMsgLog(ref errMessage, ref errModule, ref errProcedure, ref errStyle, ref errTitle, ref errShowMessage, ref errLevel, ref errPrefix, ref errLogFile);
						ProjectData.EndApp();
					}
					else
						NIFPath = exeSecondParam;
				}
			}
			catch (Exception ex)
			{
			}
			return result;
		}
		/// <summary>
		/// Searches shp1, or the non-group members of shp1 depth first, for the very object SonShp1
		/// using reference equality. When it is found, the shape is selected in the active window
		/// and measured as text through GetShapeParam. Returns that measurement's result, and false
		/// when the shape is not found. A group is never matched itself; only its descendants are
		/// compared.
		/// </summary>
		public static bool SonShapeLocation(ref Shape shp1, ref Shape SonShp1, ref double TxtWidth1, ref double TxtHeight1, ref double TxtPinX1, ref double TxtPinY1)
		{
			bool result = false;
			//Making only one shape
			if (shp1.Type != (short)VisShapeTypes.visTypeGroup)
			{
				if (shp1 == SonShp1)
				{
					VWindow2 = appVisio.ActiveWindow;
					VWindow2.Select(shp1, (short)VisSelectArgs.visSelect);
					bool textShape = true;
					double realX = 0, realY = 0;
					bool pGetOriginalSize = false;
					bool bIsTreatmentShape = false;
					bool bFreeTxt = false;
					short ControlType = 0;
					result = Conversions.ToBoolean(GetShapeParam(ref shp1, ref textShape, ref TxtWidth1, ref TxtHeight1, ref TxtPinX1, ref TxtPinY1, ref realX, ref realY, ref pGetOriginalSize, ref bIsTreatmentShape, ref bFreeTxt, ref ControlType));
				}
				else
				{
					result = false;
				}
			}
			else
			{
				//for each group member, find it. This loop will happen only if the needed shape was not the outer shape
				foreach (Shape Shape1 in shp1.Shapes)
				{
					Shape childShape = Shape1;
					result = SonShapeLocation(ref childShape, ref SonShp1, ref TxtWidth1, ref TxtHeight1, ref TxtPinX1, ref TxtPinY1);
					if (result)
						break;
				}
			}
			return result;
		}
		/// <summary>
		/// Checks each control handle of the shape. Any handle outside the shape's local box from 0
		/// to Width and 0 to Height is passed to ChkControl together with the offset of the shape's
		/// local origin. If at least one handle was outside, GetLines builds and returns a grouped
		/// shape; otherwise it returns null.
		/// </summary>
		public static Shape SmartShape(ref Shape shp2, ref Page pag)
		{
			Shape loShape = null;
			short iCntr;
			double XCoord, YCoord, tWidth, tHeight;
			bool bCalcLines = false;

			numOfPoints = 0;
			//Boxes can get negative coordinates when flip is used
			double XoffSetPos, YoffSetPos;
			// The offset is the pin minus the local pin: PinX 5 and LocPinX 1 give 4.
			XoffSetPos = shp2.Cells["PinX"].ResultIU - shp2.Cells["LocPinX"].ResultIU;
			YoffSetPos = shp2.Cells["PinY"].ResultIU - shp2.Cells["LocPinY"].ResultIU;
			short iMarks = shp2.get_RowCount((short)VisSectionIndices.visSectionControls);
			for (iCntr = 1; iCntr <= iMarks; iCntr = (short)unchecked(iCntr + 1))
			{
				XCoord = shp2.Cells["controls.X" + Strings.Format(iCntr, "")].ResultIU;
				YCoord = shp2.Cells["controls.Y" + Strings.Format(iCntr, "")].ResultIU;
				tWidth = shp2.Cells["Width"].ResultIU;
				tHeight = shp2.Cells["Height"].ResultIU;
				if (XCoord < 0d | XCoord > tWidth | YCoord < 0d | YCoord > tHeight)
				{
					bCalcLines = true;
					string argpShapeID = Strings.Format(shp2.ID, "");
					ChkControl(ref shp2, ref argpShapeID, ref iCntr, ref XoffSetPos, ref YoffSetPos);
				}
			}
			if (bCalcLines)
				loShape = GetLines(ref pag);
			return loShape;
		}
		/// <summary>
		/// Returns the run of digits at the end of the string: "Sheet.15" gives "15". An all-digit
		/// string comes back whole, and a string ending in a non-digit gives an empty string.
		/// </summary>
		public static string GetEndNumber(ref string chkStr)
		{
			short I;
			byte AscCode;
			short loopTo = checked((short)(Strings.Len(chkStr) - 1));
			for (I = 0; I <= loopTo; I = (short)unchecked(I + 1))
			{
				AscCode = checked((byte)Strings.Asc(Strings.Mid(chkStr, Strings.Len(chkStr) - I, 1)));
				if (AscCode < 48 | AscCode > 57)
					return Strings.Right(chkStr, I);
			}
			return chkStr;
		}

		/// <summary>
		/// Draws one line shape per marker from the point arrays, groups all of them and returns
		/// the group. It then resets arrOfIndex, arrOfX and arrOfY to a single element, so a later
		/// call returns null until they are filled again. Returns null when there are no markers;
		/// errors leave whatever was assigned before them.
		/// </summary>
		public static Shape GetLines(ref Page pag)
		{
			Shape loShape = default;
			short argSection = default;
			double DivX = default, DivY = default;

			try
			{
				// Clearing the selection first makes the later group contain only the lines
				// created here.
				VWindow.DeselectAll();
				short I;
				short J;
				Shape tLines;
				Shape[] tleShapes;
				short Index = 0;
				tLines = null;
				loShape = null;
				if (Information.UBound(arrOfIndex, 1) == 0)
					return loShape;

				tleShapes = new Shape[checked(Information.UBound(arrOfIndex, 1) + 1)];

				double xaxis1;
				double yaxis1;
				double xaxis2;
				double yaxis2;
				string StrJ;
				int loopTo = checked((short)Information.UBound(arrOfIndex, 1));
				for (I = 1; I <= loopTo; I = (short)unchecked(I + 1))      //For every marker
				{
					// Each marker's first two points are at Index - 1 and Index, and each further
					// point moves Index on by one, so markers of 3 and 2 points use indices 1 to 3
					// and 4 to 5.
					Index = checked((short)(Index + 2));
					short maxJ = arrOfIndex[I];
					for (J = 2; J <= maxJ; J = (short)unchecked(J + 1))  //For every consecutive mark
					{
						if (J == 2)
						{
							xaxis1 = arrOfX[Index - 1];
							yaxis1 = arrOfY[Index - 1];
							xaxis2 = arrOfX[Index];
							yaxis2 = arrOfY[Index];

							// Both comparison terms are multiplied by 0, so DivX is minus the sum
							// of the two X values: x1 1 and x2 3 give -4.
							DivX = unchecked((short)-(((xaxis2 - xaxis1) > 0) ? 1 : 0)) * 0 - xaxis1 + unchecked((short)-(((xaxis1 - xaxis2) >= 0) ? 1 : 0)) * 0 - xaxis2;
							DivY = unchecked((short)-(((yaxis2 - yaxis1) > 0) ? 1 : 0)) * 0 - yaxis1 + unchecked((short)-(((yaxis1 - yaxis2) >= 0) ? 1 : 0)) * 0 - yaxis2;

							tLines = pag.DrawLine(DivX, DivY, DivX + 0.1d, DivY);

							argSection = tLines.Cells["Geometry1.X1"].Section;
							// The row types are copied from the stored ones so each row gets its
							// stored type before its cells are set.
							tLines.set_RowType(argSection, 1, (short)Math.Round(arrOfRowTypes[Index - 1]));
							tLines.set_RowType(argSection, 2, (short)Math.Round(arrOfRowTypes[Index]));

							// Vertex cells hold each coordinate minus DivX or DivY, so x1 1 with
							// DivX -4 is stored as 5.
							tLines.Cells["Geometry1.X1"].ResultIU = xaxis1 - DivX;
							tLines.Cells["Geometry1.Y1"].ResultIU = yaxis1 - DivY;
							tLines.Cells["Geometry1.X2"].ResultIU = xaxis2 - DivX;
							tLines.Cells["Geometry1.Y2"].ResultIU = yaxis2 - DivY;

							// Each of the A to E cells is set only when all cells before it in
							// that row exist.
							if (tLines.get_CellExists("Geometry1.A1", 0) != 0)
							{
								tLines.Cells["Geometry1.A1"].set_ResultForce(VisUnitCodes.visInches, arrOfA[Index - 1]);

								if (tLines.get_CellExists("Geometry1.B1", 0) != 0)
								{
									tLines.Cells["Geometry1.B1"].set_ResultForce(VisUnitCodes.visInches, arrOfB[Index - 1]);

									if (tLines.get_CellExists("Geometry1.C1", 0) != 0)
									{
										tLines.Cells["Geometry1.C1"].set_ResultForce(VisUnitCodes.visInches, arrOfC[Index - 1]);

										if (tLines.get_CellExists("Geometry1.D1", 0) != 0)
										{
											tLines.Cells["Geometry1.D1"].set_ResultForce(VisUnitCodes.visInches, arrOfD[Index - 1]);

											if (tLines.get_CellExists("Geometry1.E1", 0) != 0)
												tLines.Cells["Geometry1.E1"].set_ResultForce(VisUnitCodes.visInches, arrOfE[Index - 1]);
										}
									}
								}
							}

							if (tLines.get_CellExists("Geometry1.A2", 0) != 0)
							{
								tLines.Cells["Geometry1.A2"].set_ResultForce(VisUnitCodes.visInches, arrOfA[Index]);

								if (tLines.get_CellExists("Geometry1.B2", 0) != 0)
								{
									tLines.Cells["Geometry1.B2"].set_ResultForce(VisUnitCodes.visInches, arrOfB[Index]);

									if (tLines.get_CellExists("Geometry1.C2", 0) != 0)
									{
										tLines.Cells["Geometry1.C2"].set_ResultForce(VisUnitCodes.visInches, arrOfC[Index]);

										if (tLines.get_CellExists("Geometry1.D2", 0) != 0)
										{
											tLines.Cells["Geometry1.D2"].set_ResultForce(VisUnitCodes.visInches, arrOfD[Index]);

											if (tLines.get_CellExists("Geometry1.E2", 0) != 0)
												tLines.Cells["Geometry1.E2"].set_ResultForce(VisUnitCodes.visInches, arrOfE[Index]);
										}
									}
								}
							}
						}
						else
						{
							Index = checked((short)(Index + 1));
							StrJ = Strings.Format(J, "");
							// Each point after the second adds a geometry row at position J with
							// its stored row type.
							tLines.AddRow(argSection, J, (short)Math.Round(arrOfRowTypes[Index]));
							xaxis2 = arrOfX[Index] - DivX;
							yaxis2 = arrOfY[Index] - DivY;

							tLines.Cells["Geometry1.X" + StrJ].ResultIU = xaxis2;
							tLines.Cells["Geometry1.Y" + StrJ].ResultIU = yaxis2;
							if (tLines.get_CellExists("Geometry1.A" + StrJ, 0) != 0)
							{
								tLines.Cells["Geometry1.A" + StrJ].set_ResultForce(VisUnitCodes.visInches, arrOfA[Index]);

								if (tLines.get_CellExists("Geometry1.B" + StrJ, 0) != 0)
								{
									tLines.Cells["Geometry1.B" + StrJ].set_ResultForce(VisUnitCodes.visInches, arrOfB[Index]);

									if (tLines.get_CellExists("Geometry1.C" + StrJ, 0) != 0)
									{
										tLines.Cells["Geometry1.C" + StrJ].set_ResultForce(VisUnitCodes.visInches, arrOfC[Index]);

										if (tLines.get_CellExists("Geometry1.D" + StrJ, 0) != 0)
										{
											tLines.Cells["Geometry1.D" + StrJ].set_ResultForce(VisUnitCodes.visInches, arrOfD[Index]);

											if (tLines.get_CellExists("Geometry1.E" + StrJ, 0) != 0)
												tLines.Cells["Geometry1.E" + StrJ].set_ResultForce(VisUnitCodes.visInches, arrOfE[Index]);
										}
									}
								}
							}
						}
					}

					tleShapes[I] = tLines;
				}

				short loopTo1 = checked((short)Information.UBound(arrOfIndex, 1));
				for (I = 1; I <= loopTo1; I = (short)unchecked(I + 1))      //For every marker
				{
					VWindow.Select(tleShapes[I], (short)VisSelectArgs.visSelect);
				}

				VWindow.Selection.Group();

				// After Group, the first selected item is the new group shape.
				loShape = VWindow.Selection[1];
				arrOfIndex = new short[1];
				arrOfX = new double[1];
				arrOfY = new double[1];
			}
			catch (Exception ex)
			{
			}
			return loShape;
		}
		/// <summary>
		/// Finds which pages use which background pages. For each background page i and each page J
		/// whose chain of back pages reaches i, it records the pair (J, i) in aPagesHaveBackground,
		/// and adds i to aBackPagesIDs the first time it is found. Returns true when at least one
		/// such pair exists. Example: pages 1 and 2 both using background page 3 give aBackPagesIDs
		/// {3} and the pairs (1,3) and (2,3).
		/// </summary>
		private static bool SetBackArrays()
		{
			bool result = default;
			try
			{
				result = false;
				iBackPageCount = 0;
				iFrontPageCount = 0;
				aBackPagesIDs = new int[1];
				aPagesHaveBackground = new int[3, 1];
				int loopTo = VisioPages.Count;
				for (int i = 1; i <= loopTo; i++)
				{
					Page backPage = VisioPages[i];
					if (backPage.Background != 0)
					{
						bool absFirstTime = true;
						int loopTo1 = VisioPages.Count;
						for (int J = 1; J <= loopTo1; J++)
						{
							Page frontPage = VisioPages[J];
							if (CheckIfBackOf(ref backPage, ref frontPage))
							{
								if (absFirstTime)
								{
									result = true;
									iBackPageCount = iBackPageCount + 1;
									// CopyArray copies the old contents into the larger array, so
									// earlier entries are kept.
									aBackPagesIDs = (int[])Utils.CopyArray(aBackPagesIDs, new int[iBackPageCount + 1]);
									aBackPagesIDs[iBackPageCount] = i;
									absFirstTime = false;
								}
								iFrontPageCount = iFrontPageCount + 1;
								aPagesHaveBackground = (int[,])Utils.CopyArray(aPagesHaveBackground, new int[3, iFrontPageCount + 1]);
								aPagesHaveBackground[1, iFrontPageCount] = J;
								aPagesHaveBackground[2, iFrontPageCount] = i;
							}
						}
					}
				}
			}
			catch (Exception ex)
			{
			}
			return result;
		}

		/// <summary>
		/// For each background page in use, ParentID is set to the drawing IDs of the pages that
		/// use it, then that page is made current, measured and iterated. Because ParentID is
		/// rebuilt from size 1 upward, it ends up holding only that background page's users. Any
		/// exception stops the remaining background pages without a message.
		/// </summary>
		private static void ExportBackPages()
		{
			try
			{
				int I;
				int J;
				int loopTo = iBackPageCount;
				for (I = 1; I <= loopTo; I++)
				{
					int maxNum = 0;
					int loopTo1 = iFrontPageCount;
					for (J = 1; J <= loopTo1; J++)
					{
						if (aPagesHaveBackground[2, J] == aBackPagesIDs[I])
						{
							maxNum = maxNum + 1;
							ParentID = (int[])Utils.CopyArray(ParentID, new int[maxNum + 1]);
							ParentID[maxNum] = drawingsIDarr[aPagesHaveBackground[1, J]];
						}
					}
					VisioPage = VisioPages[aBackPagesIDs[I]];
					My.MyProject.Forms.fProgBar.txtDrawsCounter.Text = Conversions.ToString(aBackPagesIDs[I]);
					GetDrawSize(ref VisioPage);
					byte argpVisShpType = 0;
					IterateShapes(ref VisioPage, ref argpVisShpType);
				}
			}
			catch (Exception ex)
			{
			}
		}
		/// <summary>
		/// Returns true when the parent page's back page has the same name as pBackPage; otherwise
		/// it follows the parent's back page recursively, so a background of a background also
		/// counts. Returns false when the chain ends or an exception occurs. Pages are compared by
		/// name, not by reference.
		/// </summary>
		private static bool CheckIfBackOf(ref Page pBackPage, ref Page pParentPage)
		{
			bool result = default;
			try
			{
				if (Version <= 5d)
				{
					if (Information.IsNothing(pParentPage.BackPage))
						return result;
				}
				else if (pParentPage.BackPage == null)
					return result;

				if (Operators.ConditionalCompareObjectEqual(pBackPage.Name, NewLateBinding.LateGet(pParentPage.BackPage, null, "name", new object[] {}, null, null, null), false))
					result = true;

				else
				{
					var argpParentPage = (Page)pParentPage.BackPage;
					result = CheckIfBackOf(ref pBackPage, ref argpParentPage);
				}
			}
			catch (Exception ex)
			{
			}
			return result;
		}
		/// <summary>
		/// Clears the shape's delete lock and, for a group without a master, its group lock.
		/// ResultForce is used so the values are set even when the cells are guarded.
		/// </summary>
		private static void CollectText(ref Shape pShape, ref string shpStr, ref Collection textColl)
		{
			try
			{
				if (pShape.get_CellExists("LockDelete", 0) != 0)
					pShape.Cells["LockDelete"].set_ResultForce((short)VisUnitCodes.visNumber, 0d);
				bool bTitleBlock;
				if (Operators.CompareString(Versioned.TypeName(pShape.Master), "Nothing", false) != 0)
					if (Strings.InStr(pShape.Master.Name, "Title block", Constants.vbBinaryCompare) > 0)
						bTitleBlock = true;

				if (pShape.Type == (short)VisShapeTypes.visTypeGroup & pShape.Master == null)// if group then
					if (pShape.get_CellExists("LockGroup", 0) != 0)
						pShape.Cells["LockGroup"].set_ResultForce((short)VisUnitCodes.visNumber, 0d);
			}
			catch (Exception ex)
			{
			}
		}
		/// <summary>
		/// Gives the caller's variable a new empty collection; this works because the parameter is
		/// passed by reference.
		/// </summary>
		private static void ClearList(ref Collection Coll)
		{
			Coll = new Collection();
		}

		/// <summary>
		/// Decides whether a plain shape is only text. Images, non-shape types, shapes with a
		/// second geometry section and text rotated by anything other than 0 or pi radians are
		/// rejected. It returns true when the first geometry has both no line and no fill, or is
		/// hidden. Otherwise, shapes with text-only or none line and fill styles and some text are
		/// accepted if FillForegnd is at most 1, FillBkgnd at most 0 and LinePattern at most 0.
		/// </summary>
		public static bool isPureText(ref Shape shp1)
		{
			//Returns true if in this shape we have a pure text
			bool result = false;
			// The cell test and the type test are combined with bitwise Or on -1 or 0, so either
			// one rejects the shape.
			if ((shp1.get_CellExists("ImgWidth", 0) | (short)-((shp1.Type != (short)VisShapeTypes.visTypeShape) ? 1 : 0)) != 0)
				return result;
			//Not a text type
			if (shp1.get_CellExists("Geometry2.NoShow", 0) != 0)
				return result;

			//if the text is rotated, we don't handle it
			if (!(shp1.Cells["txtAngle"].ResultIU == 0d) & !(shp1.Cells["txtAngle"].ResultIU == PI))
				//backwards title block label
				return result;
			//Labels that were transfered into shapes have empty, Text Only or None geometry
			//and the line pattern is 0
			if ((((long)Math.Round(shp1.Cells["Geometry1.NoLine"].ResultIU) & (long)Math.Round(shp1.Cells["Geometry1.NoFill"].ResultIU)) | (long)Math.Round(shp1.Cells["Geometry1.NoShow"].ResultIU)) != 0L)
			{
				// The flags are rounded to whole numbers first: NoLine 1 with NoFill 1 gives true,
				// while NoLine 1 with NoFill 0 and NoShow 0 falls through to the style test.
				result = true;
			}
			else if (Conversions.ToBoolean(Operators.AndObject((Operators.CompareString(shp1.LineStyle, "Text Only", false) == 0 | Operators.CompareString(shp1.LineStyle, "None", false) == 0) & (Operators.CompareString(shp1.FillStyle, "Text Only", false) == 0 | Operators.CompareString(shp1.FillStyle, "None", false) == 0), Operators.OrObject(Operators.CompareString(shp1.Text, "", false) != 0, Operators.CompareObjectNotEqual(shp1.Characters.Text, "", false)))))
			{
				if (shp1.get_CellExists("FillForegnd", 0) != 0)
					if (!(shp1.Cells["FillForegnd"].ResultIU <= 1d))
						return result;
				if (shp1.get_CellExists("FillBkgnd", 0) != 0)
					if (!(shp1.Cells["FillBkgnd"].ResultIU <= 0d))
						return result;
				if (shp1.get_CellExists("LinePattern", 0) != 0)
					if (!(shp1.Cells["LinePattern"].ResultIU <= 0d))
						return result;
				result = true;
			}
			return result;
		}
		//**********************
		private static bool IsTextGroup(ref Shape pShape)
		{
			// Returns true only when every member of the group is pure text, and true for a group
			// with no members; the member count is read again on each pass.
			bool result = true;
			for (int i = 1; i <= pShape.Shapes.Count; i++)
			{
				var ls = pShape.Shapes[i];
				if (!isPureText(ref ls))
				{
					result = false;
					break;
				}
			}
			return result;
		}
		/// <summary>
		/// Walks the page's shapes when VPage is set, and otherwise vshape's members. Recursion
		/// into sub-shapes passes a null page, so one of the two arguments must be non-null. Each
		/// formula is replaced by the cell's current value in inches converted to a string with the
		/// current culture.
		/// </summary>
		public static void DelConnections([Optional, DefaultParameterValue(null)] ref Page VPage, [Optional, DefaultParameterValue(null)] ref Shape vshape)
		{
			//replaces the endpoint formulas of the shapes with their values,
			//so that the connections are removed before exporting to nif
			Shape LinkShape;
			if (VPage != null)
			{
				foreach (Shape LinkShape_loopVariable in VPage.Shapes)
				{
					LinkShape = LinkShape_loopVariable;
					if (LinkShape.get_CellExists("EndX", 0) != 0)
					{
					LinkShape.Cells["EndX"].Formula = Conversions.ToString(LinkShape.Cells["EndX"]["inches"]);
					LinkShape.Cells["BeginX"].Formula = Conversions.ToString(LinkShape.Cells["BeginX"]["inches"]);
					LinkShape.Cells["EndY"].Formula = Conversions.ToString(LinkShape.Cells["EndY"]["inches"]);
					LinkShape.Cells["BeginY"].Formula = Conversions.ToString(LinkShape.Cells["BeginY"]["inches"]);
					}

					if (LinkShape.Shapes.Count > 0)
					{
						Page noPage = null;
						DelConnections(ref noPage, ref LinkShape);
					}
				}
			}
			else
			{
				foreach (Shape LinkShape_loopVariable in vshape.Shapes)
				{
					LinkShape = LinkShape_loopVariable;
					if (LinkShape.get_CellExists("EndX", 0) != 0)
					{
					LinkShape.Cells["EndX"].Formula = Conversions.ToString(LinkShape.Cells["EndX"]["inches"]);
					LinkShape.Cells["BeginX"].Formula = Conversions.ToString(LinkShape.Cells["BeginX"]["inches"]);
					LinkShape.Cells["EndY"].Formula = Conversions.ToString(LinkShape.Cells["EndY"]["inches"]);
					LinkShape.Cells["BeginY"].Formula = Conversions.ToString(LinkShape.Cells["BeginY"]["inches"]);
					}

					if (LinkShape.Shapes.Count > 0)
					{
						Page noPage = null;
						DelConnections(ref noPage, ref LinkShape);
					}
				}
			}
		}


		/// <summary>
		/// Lowers the reference count of the COM wrapper; any exception is swallowed, and the
		/// caller must not use the object afterwards.
		/// </summary>
		private static void NAR(object o)
		{
			try
			{
				Marshal.ReleaseComObject(RuntimeHelpers.GetObjectValue(o));
			}
			catch (Exception ex)
			{
			}
			finally
			{
				o = null;
			}
		}
		/// <summary>
		/// Ungroups a group from the inside out. Master-less nested groups are ungrouped first by
		/// recursion, and the index skips ahead by the nested group's member count. The group
		/// itself is then ungrouped, with AlertResponse set to 1 so Visio answers alerts
		/// automatically and set back to 0 afterwards. The group's COM wrapper is released at the
		/// end, and errors are logged.
		/// </summary>
		public static void UngroupPageShapes(Shape pShape)
		{
			try
			{
				pShape.Application.AlertResponse = 1;
				short I = 1;
				while (!(I > pShape.Shapes.Count))
				{
					Shape PShape = pShape.Shapes[I];
					if (PShape.Type == (short)VisShapeTypes.visTypeGroup & PShape.Master == null)
					{
						I = (short)(I + PShape.Shapes.Count);
						UngroupPageShapes(PShape);
					}
					else
						I = (short)(I + 1);
					NAR(PShape);
				}
				pShape.Ungroup();
				pShape.Application.AlertResponse = 0;
				NAR(pShape);
				return;
			}
			catch (Exception ex)
			{
				object errMessage = "An error has occurred during conversion." + Environment.NewLine + "Details: " + ex.Message;
				string errModule = "mVExport.bas";
				string errProcedure = "UngroupSons";
				MsgBoxStyle errStyle = MsgBoxStyle.Critical;
				string errTitle = "Convert to NIF";
				bool errShowMessage = true;
				short errLevel = 1;
				string errPrefix = "Error Description  : ";
				string errLogFile = "Errors.Txt";
				mUtils.ErrorMsgLog(ref errMessage, ref errModule, ref errProcedure, ref errStyle, ref errTitle, ref errShowMessage, ref errLevel, ref errPrefix, ref errLogFile);
			}
		}
		/// <summary>
		/// Returns false in every case; the section test does not change the result.
		/// </summary>
		public static bool GetControls(ref Shape pShape)
		{
			bool result = false;
			if (pShape.get_SectionExists((short)VisSectionIndices.visSectionControls, 0) == 0)
			{
				result = false;
			}
			return result;
		}
		/// <summary>
		/// True when more than one process with this program's process name is running, since the
		/// array then has at least two entries, one of them the current process.
		/// </summary>
		public static bool PrevInstance()
		{
			object process;
			process = RuntimeHelpers.GetObjectValue(Process.GetProcessesByName(Process.GetCurrentProcess().ProcessName));

			if (Information.UBound((Array)RuntimeHelpers.GetObjectValue(process), 1) > 0)
				return true;
			else
				return false;
		}

		/// <summary>
		/// Walks the shapes from last to first. Shapes of type 3 with hidden or blank text get a
		/// zero-sized text block centred in the shape, a character size of 0 and NonPrinting 0.
		/// Shapes of type 2 are searched recursively. bHasText is only ever set to true here, so
		/// the caller must start it at false.
		/// </summary>
		public static void DeleteInvisibleRecur(ref Shapes ss, ref bool bHasText)
		{
			Shape ls;
			for (int j = ss.Count; j >= 1; j += -1)
			{
				ls = ss[j];
				//hides the text of a shape if the text is not visible
				if (ls.Type == 3)
				{
					if (((long)Math.Round(ls.Cells["HideText"].ResultIU) | -((Operators.CompareString(Strings.Trim(ls.Text), "", false) == 0) ? 1 : 0)) != 0L)
					{
						ls.Cells["TxtWidth"].FormulaForce = Conversions.ToString(0);
						ls.Cells["TxtHeight"].FormulaForce = Conversions.ToString(0);
						ls.Cells["TxtPinX"].FormulaForce = "Width* 0.5";
						ls.Cells["TxtPinY"].FormulaForce = "Height* 0.5";
						ls.Cells["Char.Size"].FormulaForce = "0 pt.";
						ls.Cells["NonPrinting"].FormulaForce = Conversions.ToString(0);
					}
					else
					{
						bHasText = true;
					}
				}
				else if (ls.Type == 2)
				{
					var innerShapes = ls.Shapes;
					DeleteInvisibleRecur(ref innerShapes, ref bHasText);
				}
			}
		}
	}
}
