/*
 * Runs the import as a program of its own. Main stops at once when another instance is running or
 * no host project can be reached; it then shows the file dialog and imports only if the dialog
 * left a path in NIFPath. ImportProject opens the file as a DAO database, keeps its recordsets and
 * collections in module fields, and builds one project drawing per top-level Drawings row through
 * ProcessShapes and MakeChildrenDrawings. MakeLinks and ProcessText work on those shared fields,
 * so they rely on ImportProject having set them first.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Office.Interop.Access.Dao;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using NXDBIntfLib;

namespace ImportNIF
{
	// The module's start (VB Sub Main) and the import routines it calls.
	internal static partial class mImport
	{
		/// <summary>
		/// Windows Forms dialogs need a single-threaded apartment thread.
		/// </summary>
		[STAThread]
		public static void Main()
		{
			Application.EnableVisualStyles();
			if (PrevInstance())
				return;
			mELTERIXUtils.eELTERIXObjectGetMode mode = mELTERIXUtils.eELTERIXObjectGetMode.NFXobjectGetDB;
			string projectName = "Drawing1";
			bool export = false;
			if (!mELTERIXUtils.GetSolbetiaProject(ref oApplication, ref DB, ref Proj, ref oGui, ref mode, ref projectName, ref export))
				return;
			// NIFPath is cleared before the dialog, so an empty value afterwards means no checked
			// file was chosen; Import_Click sets it only after its checks pass.
			NIFPath = "";
			My.MyProject.Forms.fFileDialog.ShowDialog();
			if (NIFPath == "")
				return;
			ImportProject();
		}

		/// <summary>Reads the NIF file into the host's active project (a new one named after the file when none is open).</summary>
		private static void ImportProject()
		{
			mELTERIXUtils.eELTERIXObjectGetMode mode = mELTERIXUtils.eELTERIXObjectGetMode.NFXobjectGetProject;
			// The project name is the file name without folder or extension, e.g. C:\in\Plant.nif
			// gives Plant.
			ProjName = System.IO.Path.GetFileNameWithoutExtension(NIFPath);
			bool export = false;
			if (!mELTERIXUtils.GetSolbetiaProject(ref oApplication, ref DB, ref Proj, ref oGui, ref mode, ref ProjName, ref export))
				return;
			try
			{
				NIFDB = UpgradeSupport.DAODBEngine_definst.OpenDatabase(NIFPath);
			}
			catch (Exception e)
			{
				ProjectData.SetProjectError(e);
				ImportError("Could not open NIF file " + NIFPath + ".\r\n" + Information.Err().Description, "ImportProject");
				ProjectData.ClearProjectError();
				// This return skips CloseProcess, so Enable(-1) is called here instead.
				oGui.Enable(-1);
				return;
			}
			// A file too old to carry a version is handled as VERSION_1.
			if (mUtils.VersionGet(ref NIFDB, ref gVersion) == mUtils.eVersionHandle.VersionVeryOld)
				gVersion = mUtils.VERSION_1;
			oGui.PrintMessage(DateAndTime.DateString + " " + DateAndTime.TimeString + " - Importing " + NIFPath + " (version " + gVersion + ") into " + Proj.Name + ".");
			try
			{
				NIFShapes = NIFDB.OpenRecordset("Shapes", RecordsetTypeEnum.dbOpenSnapshot, Missing.Value, Missing.Value);
				NIFLinks = NIFDB.OpenRecordset("Links", RecordsetTypeEnum.dbOpenSnapshot, Missing.Value, Missing.Value);
				NIFLinkPositions = NIFDB.OpenRecordset("Link Positions", RecordsetTypeEnum.dbOpenSnapshot, Missing.Value, Missing.Value);
				NIFDrawings = NIFDB.OpenRecordset("Drawings", RecordsetTypeEnum.dbOpenSnapshot, Missing.Value, Missing.Value);
				var tops = new List<object[]>();
				// Only rows with Parent ID 0 are collected. Each keeps ID, name, size X and size Y
				// in that order, which is how top[0] to top[3] are read below.
				for (; !NIFDrawings.EOF; NIFDrawings.MoveNext())
					if (Operators.ConditionalCompareObjectEqual(NIFDrawings.Fields["Parent ID"].Value, 0, false))
						tops.Add(new[] { NIFDrawings.Fields["Drawing ID"].Value, NIFDrawings.Fields["Drawing Name"].Value, NIFDrawings.Fields["Drawing Size X"].Value, NIFDrawings.Fields["Drawing Size Y"].Value });
				// Read after the loop reached EOF, so DAO's RecordCount covers every row, child
				// drawings included.
				NumberOfDrawings = NIFDrawings.RecordCount;
				DrawingNumber = 1;
				dblCounter = 0;
				BackPageMap = new Collection();
				TextShapeCollection = new Collection();
				My.MyProject.Forms.fProgBar.Show();
				foreach (object[] top in tops)
				{
					string name = Conversions.ToString(Operators.ConcatenateObject("", top[1]));
					oGui.PrintMessage(DateAndTime.TimeString + " - Processing Drawing..." + name);
					My.MyProject.Forms.fProgBar.txtDevicesCounter.Text = Conversions.ToString(DrawingNumber);
					// The counter shows the drawing's 1-based number and is then raised for the
					// next drawing.
					DrawingNumber += 1;
					drw = Proj.CreateDrawing(name);
					float sizeX = Conversions.ToSingle(top[2]), sizeY = Conversions.ToSingle(top[3]);
					drw.SetPageSize(Measure(ref sizeX), Measure(ref sizeY));
					// An ID above 32767 throws an overflow. Like any failure in a drawing, it ends
					// the remaining drawings and is reported as a Process Shapes error;
					// CloseProcess still runs.
					currentDrwID = Conversions.ToShort(top[0]);
					ProcessShapes(currentDrwID, ref drw);
					MakeChildrenDrawings(ref drw, currentDrwID);
				}
				ArrangeBackgroundShape();
			}
			catch (Exception e)
			{
				ProjectData.SetProjectError(e);
				ImportError("Process Shapes: " + Environment.NewLine + Information.Err().Description, "ImportProject");
				ProjectData.ClearProjectError();
			}
			CloseProcess();
		}

		private static void ImportError(string text, string procedure)
		{
			// ErrorMsgLog takes every argument by reference, hence the locals.
			object message = text;
			string module = "mImport.bas", title = "Error While converting from NIF File", prefix = "Error Description  : ", logFile = "Errors.Txt";
			MsgBoxStyle style = MsgBoxStyle.Critical; bool onlyDesc = true; short silent = -1;
			mUtils.ErrorMsgLog(ref message, ref module, ref procedure, ref style, ref title, ref onlyDesc, ref silent, ref prefix, ref logFile);
		}

		/// <summary>
		/// Links the devices of one drawing: each Links row whose two devices were made on this drawing (DevMap) joins
		/// them, and the link's ends are moved to its first and last stored points.
		/// </summary>
		private static void MakeLinks(ref short pDrawingID)
		{
			My.MyProject.Forms.fProgBar.lblActionDesc.Text = "Links:";
			Recordset links = NIFLinks;
			// EOF and BOF both true means an empty recordset, where MoveFirst would raise an
			// error. Otherwise the cursor is rewound, because the pass for an earlier drawing left
			// it at EOF.
			if (!(links.EOF & links.BOF))
				links.MoveFirst();
			for (; !links.EOF; links.MoveNext())
			{
				string key1 = Conversions.ToString(Operators.ConcatenateObject("", links.Fields["Device1"].Value));
				string key2 = Conversions.ToString(Operators.ConcatenateObject("", links.Fields["Device2"].Value));
				// Rows whose two devices are not both in DevMap are skipped.
				if (!DevMap.Contains(key1) || !DevMap.Contains(key2))
					continue;
				NDevice dev1 = DevMap[key1] as NDevice, dev2 = DevMap[key2] as NDevice;
				if (dev1 == null || dev2 == null)
					continue;
				Link = Proj.CreateLink(ref dev1, ref dev2);
				if (Link == null)
				{
					oGui.PrintMessage("Link conversion failed - " + dev1.Name + " - " + dev2.Name);
					continue;
				}
				oGui.PrintMessage(DateAndTime.TimeString + " - Processing Link..." + Link.Name);
				oLinksCollection.Add(Link);
				// Points are sorted by Point Number whatever the row order, and a repeated number
				// keeps the last row's point. For example, numbers 3, 1, 2 give first = 1 and last
				// = 3. The whole positions recordset is scanned once per link.
				var points = new SortedList<int, Point>();
				Recordset positions = NIFLinkPositions;
				if (!(positions.EOF & positions.BOF))
					positions.MoveFirst();
				for (; !positions.EOF; positions.MoveNext())
					if (Operators.ConditionalCompareObjectEqual(positions.Fields["Link ID"].Value, links.Fields["Link ID"].Value, false))
						points[Conversions.ToInteger(positions.Fields["Point Number"].Value)] = new Point { X = Conversions.ToDouble(positions.Fields["PosX"].Value), Y = Conversions.ToDouble(positions.Fields["PosY"].Value) };
				// With fewer than two stored points, the link's ends are left as CreateLink made
				// them.
				if (points.Count >= 2)
				{
					NPathShape path = Link.Shape;
					Point first = points.Values[0], last = points.Values[points.Count - 1];
					NShape shape1 = dev1.Shape, shape2 = dev2.Shape;
					SetConnectionPoints(ref path, ref first, ref last, ref shape1, ref shape2);
				}
			}
		}

		/// <summary>
		/// Draws the texts of one NIF record as text shapes: "Text" (a text shape), "LabelText" (a host label) and
		/// "Label Text" (a Visio label, placed by its "Label Position X/Y" and "Label Size X/Y"). A text record brings
		/// its own size, place and angle; the others give 0.
		/// </summary>
		private static void ProcessText(ref NDrawing drw, ref Recordset Attr, ref bool bShowText, ref float nSizeX, ref float nSizeY, ref float nPosX, ref float nPosY, ref float nAngle)
		{
			// Names compare without case, and a repeated name keeps the last row's value. The
			// values are read even when bShowText is false, but then nothing is drawn.
			var values = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
			if (!(Attr.EOF & Attr.BOF))
				Attr.MoveFirst();
			for (; !Attr.EOF; Attr.MoveNext())
				values[Conversions.ToString(Attr.Fields["Attribute Name"].Value)] = Conversions.ToString(Operators.ConcatenateObject("", Attr.Fields["Attribute Value"].Value));
			if (!bShowText)
				return;
			// The prefixes give the keys "Text", "LabelText" and "Label Text"; each non-blank one
			// becomes its own shape.
			foreach (string prefix in new[] { "", "Label", "Label " })
			{
				string text;
				if (!values.TryGetValue(prefix + "Text", out text) || Strings.Trim(text) == "")
					continue;
				NTextShape shape = drw.CreateTextShape(text);
				string x, y, w, h;
				// A nonzero size X or position X from the caller wins. Otherwise the record's
				// Position X/Y are used, with size 0 when Size X/Y is missing, and Val reads the
				// leading number, e.g. "12.5mm" gives 12.5. With neither, the shape stays where
				// CreateTextShape placed it.
				if (nSizeX != 0 || nPosX != 0)
					shape.SetPosition(nSizeX, nSizeY, nPosX, nPosY, measurementUnits.UNITS_OF_MILLIMETERS);
				else if (values.TryGetValue(prefix + "Position X", out x) && values.TryGetValue(prefix + "Position Y", out y))
					shape.SetPosition(values.TryGetValue(prefix + "Size X", out w) ? Conversion.Val(w) : 0, values.TryGetValue(prefix + "Size Y", out h) ? Conversion.Val(h) : 0, Conversion.Val(x), Conversion.Val(y), measurementUnits.UNITS_OF_MILLIMETERS);
				shape.Angle = nAngle;
				TextShapeCollection.Add(shape);
			}
		}
	}
}
