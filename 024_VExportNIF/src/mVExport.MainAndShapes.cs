using System;
using System.Reflection;
using System.Windows.Forms;
using ImportNIF;
using Microsoft.Office.Interop.Access.Dao;
using Microsoft.Office.Interop.Visio;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using Application = System.Windows.Forms.Application;

namespace VExportNIF
{
	// The module's start (VB Sub Main) and routines mVExport calls.
	internal static partial class mVExport
	{
		[STAThread]
		public static void Main()
		{
			Application.EnableVisualStyles();
			if (PrevInstance())
				return;
			comLine = Interaction.Command();
			// Started with a drawing on its command line, by another program: errors are logged, not shown.
			mUtils.gSilent = comLine != "" && Strings.InStr(comLine, "/visio") != 1;
			if (!Conversions.ToBoolean(RunByCommand(ref comLine)))
			{
				// Without a drawing on the command line the export works on the document of a running Visio: none runs here.
				ExportError("Please run Visio and then call the Export feature.", "Main");
				return;
			}
			if (NIFPath == "empty")
				NIFPath = System.IO.Path.ChangeExtension(ProjName, ".nif");
			ExportDocument();
		}

		private static void ExportError(string details, string procedure)
		{
			object message = "An error has occurred during conversion." + Environment.NewLine + "Details: " + details;
			string module = "mVExport.bas", title = "Convert to NIF", prefix = "Error Description  : ", logFile = "Errors.Txt";
			MsgBoxStyle style = MsgBoxStyle.Critical; bool onlyDesc = true; short level = -1;
			mUtils.ErrorMsgLog(ref message, ref module, ref procedure, ref style, ref title, ref onlyDesc, ref level, ref prefix, ref logFile);
		}

		/// <summary>Opens the drawing in Visio and writes its pages, shapes, texts and links into a new NIF file.</summary>
		private static void ExportDocument()
		{
			appVisio = new InvisibleApp();
			alertRsp = appVisio.AlertResponse;
			Version = Conversion.Val(appVisio.Version);
			try
			{
				VisioDoc = appVisio.Documents.Open(ProjName);
			}
			catch (Exception e)
			{
				ExportError(e.Message, "Main");
				ClearAll();
				return;
			}
			gVersion = mUtils.VERSION_2;
			DeleteOldFile();
			if (!CreateNIFDatabase())
			{
				ClearAll();
				return;
			}
			VisioPages = VisioDoc.Pages;
			NumberOfDrawings = VisioPages.Count;
			My.MyProject.Forms.fProgBar.Show();
			drawingsIDarr = new int[VisioPages.Count + 1];
			intShape = 0;
			iLinkCounter = 0;
			SetBackArrays();
			int drawingID = 0;
			for (int page = 1; page <= VisioPages.Count; page++)
			{
				VisioPage = VisioPages[page];
				if (VisioPage.Background != 0)
					continue;
				drawingID++;
				drawingsIDarr[page] = drawingID;
				My.MyProject.Forms.fProgBar.txtDrawsCounter.Text = Conversions.ToString(page);
				GetDrawSize(ref VisioPage);
				bool stencil = false;
				SavePageProps(ref NIFDrawings, drawingID, ref stencil);
				ParentID = new[] { 0, drawingID };
				byte layer = 1;
				IterateShapes(ref VisioPage, ref layer);
			}
			ExportBackPages();
			ClearAll();
			Console.WriteLine("Conversion completed. " + NIFPath + ": " + drawingID + " drawings, " + intShape + " shapes, " + iLinkCounter + " links.");
		}

		/// <summary>
		/// Writes the shapes of a page as Devices rows, once for each drawing in ParentID (a background page is drawn
		/// under every page that shows it, on layer 0): links (a line glued to two masters' shapes) with their
		/// texts, pure texts, and the other shapes with their master's picture and their labels; then the links.
		/// </summary>
		private static void IterateShapes(ref Page pPage, ref byte pVisShpType)
		{
			UngroupPage(pPage);
			aShapesCollection = new object[3, 1];
			aLinksCollection = new object[3, 1];
			int count = pPage.Shapes.Count;
			My.MyProject.Forms.fProgBar.ProgBarShapes.Minimum = 0;
			My.MyProject.Forms.fProgBar.ProgBarShapes.Maximum = Conversions.ToInteger(CheckPBValue(count));
			My.MyProject.Forms.fProgBar.ProgBarShapes.Value = 0;
			for (int s = 1; s <= count; s++)
			{
				vshape = pPage.Shapes[s];
				My.MyProject.Forms.fProgBar.ProgBarShapes.Value = s;
				My.MyProject.Forms.fProgBar.txtStatusDesc.Text = "Processing shape " + vshape.Name;
				Application.DoEvents();
				for (int p = 1; p < ParentID.Length; p++)
				{
					intShape++;
					int deviceID = intShape;
					if (ShapeIsLink(ref vshape) == mUtils.eDeviceTypes.DeviceTypeLink)
					{
						iLinkCounter++;
						SaveDevice(deviceID, ParentID[p], "", "", mUtils.eDeviceTypes.DeviceTypeLink, 0, 0, 0, 0, 0, pVisShpType, iLinkCounter);
						AddToCollection(ref aLinksCollection, vshape, iLinkCounter);
						ProcessLabel(deviceID, false);
						continue;
					}
					bool textShape = false, originalSize = false, treatment = false, freeText = false;
					double width = 0, height = 0, pinX = 0, pinY = 0, realX = 0, realY = 0;
					short controlType = 0;
					if (!Conversions.ToBoolean(GetShapeParam(ref vshape, ref textShape, ref width, ref height, ref pinX, ref pinY, ref realX, ref realY, ref originalSize, ref treatment, ref freeText, ref controlType)))
						continue;
					if (isPureText(ref vshape))
					{
						SaveDevice(deviceID, ParentID[p], vshape.Name, "", mUtils.eDeviceTypes.DeviceTypeText, 0, width, height, pinX, pinY, pVisShpType, 0);
						ProcessLabel(deviceID, true);
						continue;
					}
					Master master = vshape.Master;
					string library = "";
					mUtils.eDeviceTypes type = mUtils.eDeviceTypes.DeviceTypeFreeShape;
					int shapeID = 0;
					if (master != null)
					{
						string masterName = master.Name;
						library = FormatMasterName(ref masterName);
						short rtType = MdlNewCode.GetElterixRTDeviceType(ref vshape);
						type = rtType == 0 ? mUtils.eDeviceTypes.DeviceTypeSymbol : (mUtils.eDeviceTypes)rtType;
						if (Conversions.ToBoolean(CheckDuplShapes(ref vshape, ref NIFDevices, ref library)) || NIFDevices.NoMatch)
						{
							shapeID = deviceID;
							GetMasterShape(ref master, ref shapeID);
							NIFLibDevices.AddNew();
							NIFLibDevices.Fields["Library Device Name"].Value = library;
							NIFLibDevices.Fields["Shape ID"].Value = shapeID;
							NIFLibDevices.Update();
						}
						else
							shapeID = Conversions.ToInteger(NIFDevices.Fields["Shape ID"].Value);
					}
					SaveDevice(deviceID, ParentID[p], vshape.Name, library, type, shapeID, width, height, pinX, pinY, pVisShpType, 0);
					AddToCollection(ref aShapesCollection, vshape, deviceID);
					ProcessLabel(deviceID, false);
				}
			}
			ProcessLinks();
		}

		/// <summary>The text of the current shape as the label attributes of the device row.</summary>
		private static void ProcessLabel(int deviceID, bool freeText)
		{
			double realX = 0, realY = 0;
			ProcessText(ref vshape, ref deviceID, ref realX, ref realY, ref freeText);
		}

		/// <summary>One Devices row; positions in millimetres, Y from the top of the page, the angle in degrees.</summary>
		private static void SaveDevice(int deviceID, int parentID, string name, string library, mUtils.eDeviceTypes type, int shapeID, double width, double height, double pinX, double pinY, byte layer, int linkID)
		{
			Recordset rs = NIFDevices;
			rs.AddNew();
			rs.Fields["Device ID"].Value = deviceID;
			rs.Fields["Parent ID"].Value = parentID;
			if (name != "")
				rs.Fields["Device Name"].Value = Strings.Left(name, 255);
			if (library != "")
				rs.Fields["Library Device Name"].Value = library;
			rs.Fields["Device Type"].Value = type;
			rs.Fields["Link ID"].Value = linkID;
			rs.Fields["Shape ID"].Value = shapeID;
			rs.Fields["Shape Size X"].Value = width;
			rs.Fields["Shape Size Y"].Value = height;
			rs.Fields["Shape Position X"].Value = pinX;
			rs.Fields["Shape Position Y"].Value = type == mUtils.eDeviceTypes.DeviceTypeLink ? 0 : PageHeight - pinY;
			rs.Fields["Layer"].Value = layer;
			rs.Fields["Angle"].Value = type == mUtils.eDeviceTypes.DeviceTypeLink ? 0 : vshape.Cells["Angle"][(short)VisUnitCodes.visDegrees];
			rs.Update();
		}

		/// <summary>Adds a shape and its ID as a new last column (rows 1 and 2; column 0 stays unused).</summary>
		private static void AddToCollection(ref object[,] collection, Shape shape, int id)
		{
			int n = Information.UBound(collection, 2) + 1;
			collection = (object[,])Utils.CopyArray(collection, new object[3, n + 1]);
			collection[1, n] = shape;
			collection[2, n] = id;
		}

		/// <summary>
		/// Records a control point of a smart shape that lies outside the shape as one more line for GetLines: from
		/// the shape's pin to the control point, both on the page (the offset is the shape's pin less its local pin).
		/// </summary>
		private static void ChkControl(ref Shape pShape, ref string pShapeID, ref short iCntr, ref double XoffSetPos, ref double YoffSetPos)
		{
			int n = arrOfIndex == null ? 1 : Information.UBound(arrOfIndex, 1) + 1;
			int points = arrOfX == null ? 1 : Information.UBound(arrOfX, 1) + 1;
			arrOfIndex = (short[])Utils.CopyArray(arrOfIndex, new short[n + 1]);
			arrOfIndex[n] = 2;
			arrOfX = (double[])Utils.CopyArray(arrOfX, new double[points + 2]);
			arrOfY = (double[])Utils.CopyArray(arrOfY, new double[points + 2]);
			arrOfA = (double[])Utils.CopyArray(arrOfA, new double[points + 2]);
			arrOfB = (double[])Utils.CopyArray(arrOfB, new double[points + 2]);
			arrOfC = (double[])Utils.CopyArray(arrOfC, new double[points + 2]);
			arrOfD = (double[])Utils.CopyArray(arrOfD, new double[points + 2]);
			arrOfE = (double[])Utils.CopyArray(arrOfE, new double[points + 2]);
			arrOfRowTypes = (double[])Utils.CopyArray(arrOfRowTypes, new double[points + 2]);
			arrOfX[points] = pShape.Cells["PinX"].ResultIU;
			arrOfY[points] = pShape.Cells["PinY"].ResultIU;
			arrOfX[points + 1] = XoffSetPos + pShape.Cells["Controls.X" + Strings.Format(iCntr, "")].ResultIU;
			arrOfY[points + 1] = YoffSetPos + pShape.Cells["Controls.Y" + Strings.Format(iCntr, "")].ResultIU;
			arrOfRowTypes[points] = 138; // MoveTo
			arrOfRowTypes[points + 1] = 139; // LineTo
			numOfPoints = (short)(numOfPoints + 2);
		}

		/// <summary>The name of the document's font of that index (Char.Font).</summary>
		public static string GetFont(ref int FontIndex)
		{
			try
			{
				return VisioDoc.Fonts[FontIndex].Name;
			}
			catch (Exception)
			{
				return "";
			}
		}

		/// <summary>Closes the NIF file, the drawing (unsaved: the export changed it) and Visio, and the progress window.</summary>
		public static void ClearAll()
		{
			foreach (Recordset rs in new[] { NIFDevices, NIFLibDevices, NIFLinks, NIFDrawings, NIFAttributes, NIFShapes, NIFLinkPositions })
			{
				Recordset r = rs;
				mUtils.CloseRecordset(ref r);
			}
			NIFDevices = NIFLibDevices = NIFLinks = NIFDrawings = NIFAttributes = NIFShapes = NIFLinkPositions = null;
			if (NIFDB != null)
				NIFDB.Close();
			NIFDB = null;
			if (appVisio != null)
			{
				appVisio.AlertResponse = alertRsp;
				appVisio.Quit();
			}
			appVisio = null;
			VisioDoc = null;
			My.MyProject.Forms.fProgBar.Hide();
		}

		/// <summary>Started by the NIF import of the host: gives the host its window back.</summary>
		public static void RealeseELTERIX()
		{
			try
			{
				mUtils.ReturnToELTERIX();
			}
			catch (Exception e) when (e is DllNotFoundException || e is EntryPointNotFoundException)
			{
				// No Windows desktop here: the host has no window to bring back.
			}
		}
	}
}
