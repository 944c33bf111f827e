using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using ImportNIF;

namespace ExportNIF
{
	// The module's start (VB Sub Main) and routines mExport calls.
	static partial class mExport
	{
		[STAThread]
		public static void Main()
		{
			Application.EnableVisualStyles();
			if (PrevInstance())
				return;
			oApplication = new NeteditLib.NApplication();
			DB = oApplication.Database;
			oGui = oApplication.GUI;
			Proj = oApplication.ActiveProject;
			if (Proj == null) {
				object message = "No Active project in SolbeTia";
				string module = "mExport.bas", proc = "Main", title = TITLE_DESC, prefix = "Error Description  : ", logFile = "Errors.Txt";
				MsgBoxStyle style = MsgBoxStyle.Critical; bool onlyDesc = true; short silent = -1;
				mUtils.ErrorMsgLog(ref message, ref module, ref proc, ref style, ref title, ref onlyDesc, ref silent, ref prefix, ref logFile);
				return;
			}
			// 193's VisioHelper.ExportToVisio passes "-range N -includeSubDrawing B [-drawings ids]";
			// without them the whole project is exported. The file is chosen in fFileDialog either way.
			string range = GetCommandArgsValue("-range");
			scopeRange = range == "" ? ScopeOptions.PROJECT : (ScopeOptions)Conversions.ToInteger(range);
			string includeSub = GetCommandArgsValue("-includeSubDrawing");
			m_IncludeSub = includeSub == "" || Conversions.ToBoolean(includeSub);
			drawingsList = GetCommandArgsValue("-drawings").Split(new[] { ',', ';' }, StringSplitOptions.RemoveEmptyEntries).ToList();
			bIsSelection = scopeRange == ScopeOptions.USER_SELECTIONS;
			NIFPath = "";
			My.MyProject.Forms.fFileDialog.ShowDialog();
			if (NIFPath == "" || !mUtils.FileNameValidation(NIFPath))
				return;
			ExportProject();
		}

		/// <summary>Writes the drawings of the chosen scope, their shapes and then their links into a new NIF file.</summary>
		private static void ExportProject()
		{
			if (!bSaveNIF) {
				// A .vsd name only sends the pictures to a NIFPictures folder (bSaveNIF): no routine here draws into Visio
				// or hands the NIF file to VImportNIF (001), which makes the drawing from a NIF file it is given.
				oGui.PrintMessage("Error - no Visio drawing is made here: export to a .nif file and draw it with VImportNIF.", 0);
				return;
			}
			gVersion = mUtils.VERSION_2;
			DevMap = new Collection();
			DvID = 1; DrID = 0; LnkID = 0; ConstraintID = 1; LinkCount = 0; ShapeCount = 0;
			ShapesNames = new object[SHP_NAMES_ID_INDEX + 1, 1]; // no picture names yet (VB: ReDim ShapesNames(2, 0))
			oGui.Enable(0);
			List<NXDBIntfLib.NDrawing> drawings = Proj[0].Cast<NXDBIntfLib.NDrawing>().ToList();
			if (scopeRange == ScopeOptions.CURRENT_DRAWING || scopeRange == ScopeOptions.USER_SELECTIONS)
				drawings = new List<NXDBIntfLib.NDrawing> { Proj.ActiveDrawing };
			else if (scopeRange == ScopeOptions.MULTI_DRAWINGS)
				drawings = drawings.Where(d => drawingsList.Contains(d.UniqueID)).ToList();
			NumberOfDrawings = drawings.Count;
			oGui.PrintMessage(DateAndTime.TimeString + " - Exporting " + Proj.Name + " (" + NumberOfDrawings + " drawings: "
				+ string.Join(", ", drawings.Select(d => d.Name + " " + d.Shapes[NXDBIntfLib.layerType.FOREGROUND_LAYER].Count + " shapes")) + ") to " + NIFPath, 0);
			// The user has agreed in fFileDialog to replace an existing file; DAO creates only a new one.
			if (System.IO.File.Exists(NIFPath))
				System.IO.File.Delete(NIFPath);
			if (!CreateNIFDatabase()) {
				oGui.PrintMessage("Error - could not create the NIF file " + NIFPath, 0);
				ClearExit();
				return;
			}
			foreach (NXDBIntfLib.NDrawing top in drawings)
				ExportDrawing(top, 0);
			currentDrwID = 0;
			foreach (NXDBIntfLib.NDrawing top in drawings) {
				NXDBIntfLib.NDrawing drw = top;
				currentDrwID++;
				ListDrawingShapesForLinks(ref drw, ref currentDrwID);
				if (m_IncludeSub)
					ProcessChildrenForLinks(ref drw, currentDrwID);
			}
			CorrelateDrawingPositions();
			ClearExit();
			oGui.PrintMessage(DateAndTime.TimeString + " - Export finished: " + (DvID - 1) + " shapes, " + LnkID + " links.", 0);
		}

		// Drawing IDs are given in preorder, the order ProcessChildrenForLinks walks them again.
		private static void ExportDrawing(NXDBIntfLib.NDrawing drw, int parentID)
		{
			DrID++;
			int id = DrID;
			SaveDrawingProps(ref drw, ref NIFDrawings, parentID);
			ListDrawingShapes(ref drw, id);
			if (m_IncludeSub)
				foreach (NXDBIntfLib.NDrawing child in drw[0])
					ExportDrawing(child, id);
		}

		/// <summary>
		/// One record per shape, under its drawing: a device (its library name and view), a text, a sub-drawing's
		/// shortcut or a free shape; a device is remembered in DevMap for its links, and its label text is kept as
		/// attributes of its record, as the NIF importers read it.
		/// </summary>
		private static void AnalyzeShape(ref NXDBIntfLib.NShape shp, ref int pDrwID, ref short pParentID, ref bool bBundle, ref bool bPreConf)
		{
			string libName = "", deviceName = "", noName = "", ext = "emf";
			bool useCenter = true, chassis = false, withChilds = false;
			double linkedDrawing = 0;
			mUtils.eDeviceTypes type;
			if (shp is NXDBIntfLib.NPathShape)
				return; // links are written by ListDrawingShapesForLinks once every device has its ID
			NXDBIntfLib.NObject obj = shp.NObject;
			if (obj is NXDBIntfLib.NDevice) {
				NXDBIntfLib.NDevice dev = (NXDBIntfLib.NDevice)obj;
				type = mUtils.eDeviceTypes.DeviceTypeMappedDevice;
				deviceName = dev.Name;
				object view = dev.ActiveView;
				libName = dev.DeviceDefinition[1] != null ? dev.DeviceDefinition[1].Name + " - " + GetViewModeDesc(ref view) : "";
				if (!DevMap.Contains(dev.UniqueID))
					DevMap.Add(DvID, dev.UniqueID);
			} else if (obj is NXDBIntfLib.NDrawing) {
				type = mUtils.eDeviceTypes.DeviceTypeDrwShortcut;
				deviceName = obj.Name;
				linkedDrawing = Conversions.ToDouble(((NXDBIntfLib.NDrawing)obj).UniqueID);
			} else {
				type = shp is NXDBIntfLib.NTextShape ? mUtils.eDeviceTypes.DeviceTypeText : mUtils.eDeviceTypes.DeviceTypeFreeShape;
			}
			int pictureID = type == mUtils.eDeviceTypes.DeviceTypeText ? 0 : AddShape(ref shp, ref noName, ref ext, ref withChilds);
			int parent = pParentID > 0 ? pParentID : pDrwID;
			SaveShapeRecord(parent, ref type, ref shp, ref libName, ref deviceName, pictureID, ref useCenter, ref chassis, ref linkedDrawing);
			if (type == mUtils.eDeviceTypes.DeviceTypeText) {
				bool bLabel = false;
				string none = "";
				AnalyzeText(ref shp, ref DvID, ref bLabel, ref none, ref none, ref none, ref none, ref none, ref none);
			} else {
				AnalyzeShapeLabels(ref shp, ref DvID, ref parent);
			}
			DvID++;
		}

		/// <summary>The text of a text shape and its label fill and line, as attributes of the record pDeviceID.</summary>
		private static void AnalyzeText(ref NXDBIntfLib.NShape pShape, ref int pDeviceID, ref bool pLabel, ref string pFillColor, ref string pFillShadowColor, ref string pFillType, ref string pLinePattern, ref string pLineWeight, ref string pLineColor)
		{
			string prefix = pLabel ? "Label" : "";
			NXDBIntfLib.NTextShape text = pShape as NXDBIntfLib.NTextShape;
			var values = new[] {
				new[] { prefix + "Text", text == null ? "" : text.Text }, new[] { "Fill Color", pFillColor }, new[] { "Fill Shadow Color", pFillShadowColor },
				new[] { "Fill Type", pFillType }, new[] { "Line Pattern", pLinePattern }, new[] { "Line Weight", pLineWeight }, new[] { "Line Color", pLineColor } };
			foreach (string[] nv in values.Where(v => !string.IsNullOrEmpty(v[1]))) {
				NIFAttributes.AddNew();
				NIFAttributes.Fields["Device ID"].Value = pDeviceID;
				NIFAttributes.Fields["Attribute Name"].Value = nv[0];
				NIFAttributes.Fields["Attribute Type"].Value = "String";
				NIFAttributes.Fields["Attribute Value"].Value = nv[1];
				NIFAttributes.Update(1, false);
			}
		}

		/// <summary>The links of one drawing: every path shape between two devices.</summary>
		private static void ListDrawingShapesForLinks(ref NXDBIntfLib.NDrawing pDrawing, ref int pDrwID)
		{
			for (int layer = 0; layer <= 1; layer++)
				foreach (NXDBIntfLib.NShape shpItem in pDrawing.Shapes[(NXDBIntfLib.layerType)layer]) {
					NXDBIntfLib.NPathShape path = shpItem as NXDBIntfLib.NPathShape;
					if (path != null) {
						LinkCount++;
						AnalyzeLinks(ref path);
					}
				}
		}

		/// <summary>Closes the NIF file and the progress window and gives the host back its GUI.</summary>
		public static void ClearExit()
		{
			foreach (Microsoft.Office.Interop.Access.Dao.Recordset rs in new[] { NIFDevices, NIFLinks, NIFDrawings, NIFAttributes, NIFShapes, NIFLinkPositions, NIFConstraints }) {
				Microsoft.Office.Interop.Access.Dao.Recordset r = rs;
				mUtils.CloseRecordset(ref r);
			}
			NIFDevices = NIFLinks = NIFDrawings = NIFAttributes = NIFShapes = NIFLinkPositions = NIFConstraints = null;
			if (NIFDB != null)
				NIFDB.Close();
			NIFDB = null;
			My.MyProject.Forms.fProgBar.Hide();
			if (oGui != null)
				oGui.Enable(-1);
		}
	}
}
