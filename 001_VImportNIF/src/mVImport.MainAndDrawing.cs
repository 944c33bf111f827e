/*
 * Runs the NIF import from start to finish. Main attaches to a running Visio and shows the file
 * dialog that sets NIFPath; ImportToVisio then opens the NIF as a DAO database and builds a Visio
 * document from its tables. Module fields carry state between these steps: the open recordsets,
 * the current page pagObj with its PageHeight, the per-drawing DevMap of dropped shapes, and the
 * aPagesNames table of page sizes. For each Drawings row a page is made, and DrawDevices fills it,
 * building masters on demand through MasterOf. CloseNifFile releases the database after saving or
 * on failure.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using ImportNIF;
using Microsoft.Office.Interop.Access.Dao;
using Microsoft.Office.Interop.Visio;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using Recordset = Microsoft.Office.Interop.Access.Dao.Recordset;
using Application = System.Windows.Forms.Application;

namespace VImportNIF
{
    // The module's start (VB Sub Main) and routines mVImport calls.
    internal static partial class mVImport
    {
        private const string LINK_MASTER = "Line connector";

        [STAThread]
        public static void Main()
        {
            Application.EnableVisualStyles();
            // A second copy of the program exits at once.
            if (PrevInstance())
                return;
            if (VISREG.vaoGetObject() == VISREG.visError)
            {
                ImportError("Visio is not running.", "Main");
                return;
            }
            // The import only runs against a Visio that is already running, as reached through
            // VISREG.
            appObj = VISREG.g_appVisio;
            // Set here so that ImportToVisio quits Visio when it finishes.
            bCloseAfterFinish = true;
            // Reset before the dialog, so a dialog closed without a valid file leaves it empty and
            // Main stops.
            NIFPath = "";
            My.MyProject.Forms.fFileDialog.ShowDialog();
            if (NIFPath == "")
                return;
            ImportToVisio();
        }

        private static void ImportError(string details, string procedure)
        {
            object message = "An error has occurred during conversion." + Environment.NewLine + "Details: " + details;
            string module = "mVImport.bas", title = "Import NIF", prefix = "Error Description  : ", logFile = "Errors.Txt";
            MsgBoxStyle style = MsgBoxStyle.Critical; bool onlyDesc = true; short level = -1;
            mUtils.ErrorMsgLog(ref message, ref module, ref procedure, ref style, ref title, ref onlyDesc, ref level, ref prefix, ref logFile);
        }

        private static bool HasTable(string name)
        {
            for (int i = 0; i < NIFDB.TableDefs.Count; i++)
                if (Strings.UCase(NIFDB.TableDefs[i].Name) == Strings.UCase(name))
                    return true;
            return false;
        }

        /// <summary>
        /// Concatenating with "" lets VB turn the field's value into a string.
        /// </summary>
        private static string Text(Recordset rs, string field)
        {
            return Conversions.ToString(Operators.ConcatenateObject("", rs.Fields[field].Value));
        }

        /// <summary>
        /// An empty (DBNull) field reads as 0, so missing sizes or positions become 0.
        /// </summary>
        private static double Number(Recordset rs, string field)
        {
            object v = rs.Fields[field].Value;
            return v is DBNull ? 0 : Conversions.ToDouble(v);
        }

        /// <summary>The attributes of one NIF record, by name.</summary>
        private static Dictionary<string, string> Attributes(int deviceID)
        {
            // Attribute names match whatever their case, and a later row with the same name
            // replaces an earlier one.
            var values = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            // EOF and BOF are both true only for an empty recordset; the rewind is skipped then.
            // Otherwise the shared recordset is rewound because an earlier scan left it at EOF.
            if (!(NIFAttributes.EOF & NIFAttributes.BOF))
                NIFAttributes.MoveFirst();
            for (; !NIFAttributes.EOF; NIFAttributes.MoveNext())
                if (Operators.ConditionalCompareObjectEqual(NIFAttributes.Fields["Device ID"].Value, deviceID, false))
                    values[Text(NIFAttributes, "Attribute Name")] = Text(NIFAttributes, "Attribute Value");
            return values;
        }

        private static string LabelOf(Dictionary<string, string> attributes)
        {
            // The first of these names with a non-blank value wins. For example, with LabelText "
            // " and Text "A", the result is "A"; with none of them present, it is "".
            foreach (string name in new[] { "Label Text", "LabelText", "Text" })
            {
                string text;
                if (attributes.TryGetValue(name, out text) && Strings.Trim(text) != "")
                    return text;
            }
            return "";
        }

        /// <summary>
        /// Draws the NIF file in a new Visio drawing saved beside it (.vsd): a page per drawing, each device dropped from
        /// a master of its library name made of its picture, its label as its text, texts as text rectangles, and each
        /// link as a connector glued to its two devices.
        /// </summary>
        private static void ImportToVisio()
        {
            // For example, C:\x\plant.nif becomes C:\x\plant.vsd, replacing any file of that name
            // on save.
            VSDPath = System.IO.Path.ChangeExtension(NIFPath, ".vsd");
            try
            {
                NIFDB = UpgradeSupport.DAODBEngine_definst.OpenDatabase(NIFPath);
            }
            catch (Exception e)
            {
                ImportError("The NIF file is corrupted, and can not be opened. " + e.Message, "ImportToVisio");
                // This return also skips the quit below, so Visio is left running when the file
                // cannot be opened.
                return;
            }
            try
            {
                mUtils.VersionGet(ref NIFDB, ref gVersion);
                NIFDrawings = NIFDB.OpenRecordset("Drawings", RecordsetTypeEnum.dbOpenSnapshot, RecordsetOptionEnum.dbReadOnly, Type.Missing);
                NIFDevices = NIFDB.OpenRecordset("Devices", RecordsetTypeEnum.dbOpenSnapshot, RecordsetOptionEnum.dbReadOnly, Type.Missing);
                NIFAttributes = NIFDB.OpenRecordset("Attributes", RecordsetTypeEnum.dbOpenSnapshot, RecordsetOptionEnum.dbReadOnly, Type.Missing);
                NIFShapes = NIFDB.OpenRecordset("Shapes", RecordsetTypeEnum.dbOpenSnapshot, RecordsetOptionEnum.dbReadOnly, Type.Missing);
                NIFLinks = NIFDB.OpenRecordset("Links", RecordsetTypeEnum.dbOpenSnapshot, RecordsetOptionEnum.dbReadOnly, Type.Missing);
                DocsObj = appObj.Documents;
                DocObj = DocsObj.Add("");
                PagsObj = DocObj.Pages;
                // The page count is shown only in the progress text.
                iPagesCount = (short)NIFDrawings.RecordCount;
                // Column 0 is never filled; page n uses column n. Rows PAGES_NAME, PAGES_WIDTH and
                // PAGES_HEIGHT hold each page's name and measured size.
                aPagesNames = new object[PAGES_HEIGHT + 1, 1];
                My.MyProject.Forms.fProgBar.Show();
                short page = 0;
                for (; !NIFDrawings.EOF; NIFDrawings.MoveNext())
                {
                    page++;
                    // A new document already has one page, so the first drawing reuses it and only
                    // later drawings ask Get_Page for one.
                    pagObj = page == 1 ? PagsObj[1] : Get_Page();
                    pagObj.Name = Text(NIFDrawings, "Drawing Name");
                    pagObj.NameU = pagObj.Name;
                    // Kept in a module field because DrawDevices and AnalyzeText flip every Y
                    // position against it.
                    PageHeight = Number(NIFDrawings, "Drawing Size Y");
                    // CopyArray keeps the columns filled so far while adding one for this page.
                    aPagesNames = (object[,])Utils.CopyArray(aPagesNames, new object[PAGES_HEIGHT + 1, page + 1]);
                    aPagesNames[PAGES_NAME, page] = pagObj.Name;
                    aPagesNames[PAGES_WIDTH, page] = MeasureMilInch((float)Number(NIFDrawings, "Drawing Size X"));
                    aPagesNames[PAGES_HEIGHT, page] = MeasureMilInch((float)PageHeight);
                    My.MyProject.Forms.fProgBar.lblTaskDesc.Text = "Page " + page + " of " + iPagesCount + ": " + pagObj.Name;
                    // This lets the progress form repaint between pages.
                    Application.DoEvents();
                    // Devices are matched to this drawing through their Parent ID.
                    short drawingID = Conversions.ToShort(NIFDrawings.Fields["Drawing ID"].Value);
                    if (HasTable("Constraints"))
                        AnalyzeConstraints(ref pagObj, drawingID);
                    DrawDevices(drawingID);
                }
                PagesReSize();
                DocObj.SaveAs(VSDPath);
                CloseNifFile();
                My.MyProject.Forms.fProgBar.Close();
                Console.WriteLine("Import from NIF completed. " + VSDPath + ": " + page + " pages, " + DevMapCount + " devices, " + linksObjects.Count + " links.");
            }
            catch (Exception e)
            {
                ImportError(e.Message, "ImportToVisio");
                // Recordsets and the database are released on failure too; the new document is
                // neither saved nor closed.
                CloseNifFile();
            }
            if (bCloseAfterFinish)
                appObj.Quit();
        }

        /// <summary>
        /// Counts drawn devices over the whole import, not per page, for the completion message.
        /// </summary>
        private static int DevMapCount;

        /// <summary>The devices and texts of one drawing, then the links between its devices.</summary>
        private static void DrawDevices(short drawingID)
        {
            // A fresh map per drawing means links only join devices drawn on the same page.
            DevMap = new Collection();
            var linkLabels = new Dictionary<int, string>();
            if (!(NIFDevices.EOF & NIFDevices.BOF))
                NIFDevices.MoveFirst();
            for (; !NIFDevices.EOF; NIFDevices.MoveNext())
            {
                // The whole Devices recordset is walked for each drawing, and rows of other
                // drawings are skipped.
                if (!Operators.ConditionalCompareObjectEqual(NIFDevices.Fields["Parent ID"].Value, drawingID, false))
                    continue;
                int deviceID = Conversions.ToInteger(NIFDevices.Fields["Device ID"].Value);
                var type = (mUtils.eDeviceTypes)Conversions.ToInteger(NIFDevices.Fields["Device Type"].Value);
                string label = LabelOf(Attributes(deviceID));
                if (type == mUtils.eDeviceTypes.DeviceTypeLink)
                {
                    // Link devices draw nothing themselves; their label is kept by Link ID for the
                    // connector drawn further down.
                    linkLabels[(int)Number(NIFDevices, "Link ID")] = label;
                    continue;
                }
                if (type == mUtils.eDeviceTypes.DeviceTypeText)
                {
                    if (label != "")
                        AddLabel(ref NIFDevices, ref label, ref deviceID, ref pagObj);
                    continue;
                }
                string name = Text(NIFDevices, "Device Name");
                string library = Text(NIFDevices, "Library Device Name");
                int shapeID = (int)Number(NIFDevices, "Shape ID");
                // The library name chooses the master, falling back to the device's own name.
                Master master = MasterOf(library != "" ? library : name, shapeID);
                // NIF Y runs down from the top and Visio's runs up, so it is flipped against the
                // drawing height. For example, height 200 and position 50 give 150 before
                // MeasureMilInch.
                Shape shape = pagObj.Drop(master, (double)MeasureMilInch((float)Number(NIFDevices, "Shape Position X")), (double)MeasureMilInch((float)(PageHeight - Number(NIFDevices, "Shape Position Y"))));
                shape.get_CellsU("Width").ResultIU = (double)MeasureMilInch((float)Number(NIFDevices, "Shape Size X"));
                shape.get_CellsU("Height").ResultIU = (double)MeasureMilInch((float)Number(NIFDevices, "Shape Size Y"));
                shape.get_CellsU("Angle")[VisUnitCodes.visDegrees] = Number(NIFDevices, "Angle");
                if (name != "")
                    shape.Name = name;
                shape.Text = label;
                // The key is the Device ID as text, which the Links rows use in Device1 and
                // Device2. A second device with the same ID on one page makes Add throw, and
                // ImportToVisio's catch reports it.
                DevMap.Add(shape, Conversions.ToString(deviceID));
                DevMapCount++;
            }
            if (!(NIFLinks.EOF & NIFLinks.BOF))
                NIFLinks.MoveFirst();
            for (; !NIFLinks.EOF; NIFLinks.MoveNext())
            {
                string key1 = Text(NIFLinks, "Device1"), key2 = Text(NIFLinks, "Device2");
                // Links to a device that is not drawn on this page, including text and link
                // devices, are skipped.
                if (!DevMap.Contains(key1) || !DevMap.Contains(key2))
                    continue;
                // It is dropped at the origin because gluing both ends moves it. Gluing to a
                // shape's PinX cell attaches the end to the shape as a whole rather than to a
                // fixed point.
                Shape connector = pagObj.Drop(MasterOf(LINK_MASTER, 0), 0, 0);
                connector.get_CellsU("BeginX").GlueTo(((Shape)DevMap[key1]).get_CellsU("PinX"));
                connector.get_CellsU("EndX").GlueTo(((Shape)DevMap[key2]).get_CellsU("PinX"));
                connector.get_CellsU("LinePattern").ResultIU = GetLinkPattern((int)Number(NIFLinks, "Link_Pattern"));
                string text;
                if (linkLabels.TryGetValue((int)Number(NIFLinks, "Link ID"), out text))
                    connector.Text = text;
                // Collected over all pages, and counted in the completion message.
                linksObjects.Add(connector);
            }
        }

        /// <summary>
        /// The drawing's master of that name; made the first time from the NIF picture of the shape ID (or a plain box
        /// when there is none), or from a line for the link connector.
        /// </summary>
        private static Master MasterOf(string name, int shapeID)
        {
            // A name that already has a master reuses it. The shape ID given with the first use
            // therefore decides the picture for every later device of that name: if "Pump" is
            // first used with shape 3 and later with shape 7, both get shape 3's picture.
            foreach (Master m in DocObj.Masters)
                if (m.Name == name)
                    return m;
            // Shape ID 0, or a shape GetShape cannot supply, falls back to a 1 by 1 rectangle.
            Shape model = name == LINK_MASTER ? pagObj.DrawLine(0, 0, 1, 0)
                : shapeID != 0 && GetShape(ref shapeID) ? pagObj.Import(ShapeFile) : pagObj.DrawRectangle(0, 0, 1, 1);
            Master master = DocObj.Masters.Drop(model, 0, 0);
            // Only the master is wanted, so the model shape is removed from the page.
            model.Delete();
            master.Name = name;
            master.Prompt = name;
            return master;
        }

        /// <summary>
        /// Makes the rectangle a text of the NIF text record pRS: its place and size (millimetres, Y from the top), then
        /// the text box of SetTextRectagle, and the font, size and style of its attributes.
        /// </summary>
        private static void AnalyzeText(ref Shape oRectObj, ref int pDeviceID, ref bool bLabel, ref string pLabelText, ref Recordset pRS)
        {
            oRectObj.Text = pLabelText;
            // The same Y flip against PageHeight as the device drops.
            double width = (double)MeasureMilInch((float)Number(pRS, "Shape Size X")), height = (double)MeasureMilInch((float)Number(pRS, "Shape Size Y"));
            double pinX = (double)MeasureMilInch((float)Number(pRS, "Shape Position X")), pinY = (double)MeasureMilInch((float)(PageHeight - Number(pRS, "Shape Position Y")));
            oRectObj.get_CellsU("Width").ResultIU = width;
            oRectObj.get_CellsU("Height").ResultIU = height;
            oRectObj.get_CellsU("PinX").ResultIU = pinX;
            oRectObj.get_CellsU("PinY").ResultIU = pinY;
            // These are the text's left and right edges. For example, pin 4 and width 2 give 3 and
            // 5.
            double x1 = pinX - width / 2, x2 = pinX + width / 2;
            SetTextRectagle(ref oRectObj, ref pLabelText, ref x1, ref x2);
            Dictionary<string, string> attributes = Attributes(pDeviceID);
            string value;
            // A font whose GetFont result is not above 0 leaves the cell's font unchanged.
            if (attributes.TryGetValue("Label Font Name", out value) && GetFont(ref value) > 0)
                oRectObj.get_CellsU("Char.Font").ResultIU = GetFont(ref value);
            if (attributes.TryGetValue("Label Height", out value) && Conversion.Val(value) > 0)
                oRectObj.get_CellsU("Char.Size")[VisUnitCodes.visPoints] = Conversion.Val(value);
            int style = 0;
            // Each attribute whose value reads "true" in any case adds its bit. Bold and Underline
            // true give visBold | visUnderLine; none gives 0, plain text.
            foreach (var bit in new[] { new object[] { "Label Bold", VisCharacterStyles.visBold }, new object[] { "Label Italic", VisCharacterStyles.visItalic }, new object[] { "Label Underline", VisCharacterStyles.visUnderLine } })
                if (attributes.TryGetValue((string)bit[0], out value) && Strings.LCase(value) == "true")
                    style |= (short)(VisCharacterStyles)bit[1];
            oRectObj.get_CellsU("Char.Style").ResultIU = style;
        }

        /// <summary>Closes the NIF file and its recordsets.</summary>
        public static void CloseNifFile()
        {
            foreach (Recordset rs in new[] { NIFDevices, NIFLibDevices, NIFLinks, NIFDrawings, NIFAttributes, NIFShapes, NIFLinkPositions })
            {
                // A foreach variable cannot be passed by ref, so a local copy is closed instead.
                Recordset r = rs;
                mUtils.CloseRecordset(ref r);
            }
            // The fields themselves are cleared here, since CloseRecordset only received the local
            // copy.
            NIFDevices = NIFLibDevices = NIFLinks = NIFDrawings = NIFAttributes = NIFShapes = NIFLinkPositions = null;
            if (NIFDB != null)
                NIFDB.Close();
            NIFDB = null;
        }
    }
}
