/*
 * Shared state for the mImport partial class: handles to the host application, project, GUI and
 * library database, the open NIF database and its recordsets, and the import options and counters
 * read by the other mImport files. It also holds small helpers for pixel-to-twip conversion and
 * for detecting a second running instance.
 */
using Microsoft.VisualBasic;
using NXDBIntfLib;
using NeteditLib;
using Microsoft.Office.Interop.Access.Dao;
using System.Data.OleDb;
using System.Collections.Generic;
using System.Windows.Forms;
using ImportNIF;
using System.Diagnostics;
namespace ImportNIF
{
	internal static partial class mImport
	{
	
	public static NDatabase DB;
	public static NGUI oGui;
	public static NApplication oApplication;
	public static NProject Proj;
	public static NDrawing drw;
	private static NShape shp;
	public static NLink Link;
	public static NDevice dev;
	public static NObject Obj;
	public static NCollection List;
	public static short currentDrwID;
	public static short i;
	public static short j;
	public static string ELTERIXPath;
	public static string NIFPath;
	public static string ProjName;
	public static string ShapeFile;
	public static string MasterShapeFile;
	public static int ProgRange;
	public static int Layer;
	public static short ShapeCount;
	public static int NumberOfDrawings;
	public static int DrawingNumber;
	public static bool UseVisioSymbols;
	public static bool ImportStencil;
	public static float DrawingFactor;
	public static float PageScaleY;
	public static float PageScaleX;
	public static bool bSaveNIF;
	public static double dblCounter;
	public const string TITLE_DESC = "Import Visio® file";
	public static string gVersion;
	public static string sExternalLibFileName;
	/// <summary>
	/// A plain coordinate pair used by FindStartPoint and SetConnectionPoints.
	/// </summary>
	public struct Point {
        public double X;
        public double Y;
    }

    /// <summary>
    /// Set when the NIF file came from the Visio export; it makes GetShape look for picture files
    /// there, and makes CloseProcess and CloseNIFfile delete the NIF file and those pictures.
    /// </summary>
    private static bool bComeFromVExport;
	private static string sPicturesFolder;
	/// <summary>
	/// Maps the Device IDs of the current drawing to the devices or subnets created for them;
	/// ProcessShapes replaces it for every drawing.
	/// </summary>
	private static Microsoft.VisualBasic.Collection DevMap;
	/// <summary>
	/// Layer-0 shapes collected by ProcessShapes and sent to the back by ArrangeBackgroundShape.
	/// </summary>
	private static Microsoft.VisualBasic.Collection BackPageMap;
	private static Microsoft.VisualBasic.Collection TextShapeCollection;
	public static Database NIFDB;
	private static Recordset NIFDevices;
	private static Recordset NIFLibDevices;
	private static Recordset NIFLinks;
	private static Recordset NIFDrawings;
	private static Recordset NIFAttributes;
	/// <summary>
	/// Picture records read by GetShape, whose scans move this shared recordset's cursor.
	/// </summary>
	private static Recordset NIFShapes;
	private static Recordset NIFLinkPositions;
	private static Database VisioConDB;
	private static Workspace wrkJet;
	private static Microsoft.VisualBasic.Collection oLinksCollection;
	private const short TEXT_EXACT_WIDTH_COMPARE = 1;
	public const int TwipsPerPixelX = 1;
	public const int TwipsPerPixelY = 1;
	/// <summary>
	/// Scratch values overwritten by each RecognizeDeviceType call.
	/// </summary>
	private static string sLibDeviceName;
	private static string sShapeTypeDesc;
	private static Microsoft.VisualBasic.Collection ComponentCollect;
	/// <summary>
	/// With both TwipsPerPixel constants at 1, the conversion returns its argument unchanged.
	/// </summary>
	public static int PixelsToTwipsX(int arg)
	{
		int value = arg;
		return value;
	}
	
	public static int PixelsToTwipsY(int arg)
	{
		int value = arg;
		return value;
	}

        public static bool PrevInstance()
		{

            // The current process counts itself, so more than one process with this name means
            // another instance is running.
            if(Process.GetProcessesByName(Process.GetCurrentProcess().ProcessName).Length > 1)
			{
				return true;
			}
			else
			{
				return false;
			}
        }
	}
}
