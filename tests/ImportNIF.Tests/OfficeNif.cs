/*
 * Builds a small NIF database for the import tests. It creates ten tables from flat lists of names
 * and types, then adds three drawings, seven devices, their label and text attributes, four
 * shapes, and three links with two points each. Write takes the Globals version so a test can
 * produce an older file. Every row goes through Add, which sets only the fields it is given.
 */
using System.Linq;
using Microsoft.Office.Interop.Access.Dao;

namespace ImportNIF.Tests
{
    /// <summary>
    /// Writes the NIF file ExportNIF (050) makes of tests/ExportNIF.Tests/Office.xml, with a sub-drawing "Rack A"
    /// under "Floor 1" and a text: its tables as CreateNIFDatabase defines them, its rows as the export writes them
    /// (devices with their host label and a view mode after "- ", links with their end points). Made through the DAO
    /// stand-in, so it is a SQLite file. Also: csharp -r:ImportNIF.Tests.dll -e 'ImportNIF.Tests.OfficeNif.Write("Office.nif")'
    /// </summary>
    public static class OfficeNif
    {
        /// <summary>
        /// Each entry is a table name followed by pairs of field name and DAO field type; Write
        /// reads them two at a time from index 1, so every name needs its type after it.
        /// </summary>
        private static readonly object[][] Tables =
        {
            new object[] { "Devices", "Device ID", 4, "Parent ID", 4, "Device Name", 10, "Library Device Name", 10, "Device Type", 4, "Link ID", 4, "Shape ID", 4,
                "Shape Size X", 6, "Shape Size Y", 6, "Shape Position X", 6, "Shape Position Y", 6, "Layer", 4, "LinkedDrawingUID", 7, "Angle", 7, "Constraints", 10 },
            new object[] { "Library Devices", "Library Device Name", 10, "Second Option", 10, "Third Option", 10, "Foreign Name", 10, "Shape ID", 4 },
            new object[] { "Shapes", "Shape ID", 4, "Shape", 11, "Shape Type", 10 },
            new object[] { "Drawings", "Drawing ID", 4, "Drawing Name", 10, "Parent ID", 4, "UID", 7, "Drawing Size X", 6, "Drawing Size Y", 6, "Shape ID", 4,
                "Shape Size X", 6, "Shape Size Y", 6, "Shape Position X", 6, "Shape Position Y", 6, "Drawing_Scale", 7 },
            new object[] { "Constraints", "Constraint ID", 4, "Constraint Name", 10, "Parent ID", 4, "Constraint Shapes Count", 4, "Constraint Visible", 1, "Constraint Printable", 1, "Constraint Active", 1 },
            new object[] { "Links", "Link ID", 4, "Device1", 4, "Device2", 4, "Protocol", 10, "Port1", 4, "Port2", 4, "Protocol Subtype1", 10, "Protocol Subtype2", 10,
                "Link Color", 4, "Link Thickness", 4, "Link Style", 4, "Link_Pattern", 4, "Link_Arrow_Style", 4 },
            new object[] { "Link Positions", "Link ID", 4, "Point Number", 4, "PosX", 6, "PosY", 6 },
            new object[] { "Function Instances", "Device ID", 4, "Function Instance Name", 10, "Function", 10, "Protocol", 10, "Max Ports", 4 },
            new object[] { "Attributes", "Device ID", 4, "Attribute Name", 10, "Attribute Type", 10, "Attribute Value", 12 },
            new object[] { "Globals", "Version", 10, "Creator", 10 },
        };

        public static void Write(string path, string version = "2.0")
        {
            Database db = new DBEngine().CreateDatabase(path, ";LANGID=0x0409;CP=1252;COUNTRY=0", DatabaseTypeEnum.dbVersion120);
            foreach (object[] t in Tables)
            {
                TableDef def = db.CreateTableDef(t[0]);
                for (int i = 1; i < t.Length; i += 2)
                    def.Fields.Append(def.CreateField(t[i], t[i + 1]));
                db.TableDefs.Append(def);
            }
            // The version defaults to 2.0; ImportNIFTests passes 1.0 to check that devices in an
            // older file are looked up.
            Add(db, "Globals", "Version", version, "Creator", "SOLBETIA");
            // Drawing IDs in preorder, as ExportDrawing gives them; sizes in millimetres (the page size / 10).
            Add(db, "Drawings", "Drawing ID", 1, "Drawing Name", "Floor 1", "Parent ID", 0, "Drawing Size X", 297, "Drawing Size Y", 210, "Drawing_Scale", 10);
            // Rack A has Parent ID 1, making it a child of Floor 1, and it is the only drawing
            // with a shape size and position; the top-level drawings have parent 0.
            Add(db, "Drawings", "Drawing ID", 2, "Drawing Name", "Rack A", "Parent ID", 1, "Drawing Size X", 297, "Drawing Size Y", 210, "Drawing_Scale", 10,
                "Shape Size X", 40, "Shape Size Y", 30, "Shape Position X", 250, "Shape Position Y", 180);
            Add(db, "Drawings", "Drawing ID", 3, "Drawing Name", "Floor 2", "Parent ID", 0, "Drawing Size X", 297, "Drawing Size Y", 210, "Drawing_Scale", 10);
            Device(db, 1, 1, "Core", "Catalyst 9300 24-port switch - Front", 1, 1, 100, 100);
            Device(db, 2, 1, "Edge", "ISR 4331 router - Front", 1, 2, 250, 100);
            // Device 3 has type 8, no library name, and the sub-drawing's name. Device 4 has type
            // 6 and neither a name nor a library name, and it carries the text attribute added
            // below.
            Device(db, 3, 1, "Rack A", null, 8, 3, 250, 180);
            Device(db, 4, 1, null, null, 6, 0, 150, 40);
            Device(db, 5, 2, "Server", "ProLiant DL360 server - Front", 1, 4, 100, 100);
            Device(db, 6, 3, "Access", "Catalyst 9300 24-port switch - Front", 1, 1, 100, 100);
            Device(db, 7, 3, "Branch", "ISR 4331 router - Front", 1, 2, 250, 100);
            // Only the five named network devices get a LabelText attribute.
            foreach (var label in new[] { new object[] { 1, "Core" }, new object[] { 2, "Edge" }, new object[] { 5, "Server" }, new object[] { 6, "Access" }, new object[] { 7, "Branch" } })
                Add(db, "Attributes", "Device ID", label[0], "Attribute Name", "LabelText", "Attribute Type", "String", "Attribute Value", label[1]);
            Add(db, "Attributes", "Device ID", 4, "Attribute Name", "Text", "Attribute Type", "String", "Attribute Value", "Floor 1 backbone");
            for (int shape = 1; shape <= 4; shape++)
                Add(db, "Shapes", "Shape ID", shape, "Shape", Enumerable.Range(0, 64).Select(b => (byte)(b * shape)).ToArray(), "Shape Type", "emf");
            // Links 2 and 3 join the same pair of Floor 2 devices.
            Link(db, 1, 1, 2, 100, 250);
            Link(db, 2, 6, 7, 100, 250);
            Link(db, 3, 6, 7, 100, 250);
            db.Close();
        }

        private static void Device(Database db, int id, int parent, string name, string library, int type, int shape, float x, float y)
        {
            // Type 6 devices get a 60 by 8 shape and all others get 80 by 60; layer 1 and angle 0
            // are fixed.
            Add(db, "Devices", "Device ID", id, "Parent ID", parent, "Device Name", name, "Library Device Name", library, "Device Type", type, "Shape ID", shape,
                "Shape Size X", type == 6 ? 60 : 80, "Shape Size Y", type == 6 ? 8 : 60, "Shape Position X", x, "Shape Position Y", y, "Layer", 1, "Angle", 0);
        }

        private static void Link(Database db, int id, int device1, int device2, float x1, float x2)
        {
            // Both points have PosY 100, so each link runs horizontally from x1 to x2.
            Add(db, "Links", "Link ID", id, "Device1", device1, "Device2", device2, "Link Color", 0, "Link Thickness", 1, "Link Style", 4, "Link_Pattern", 0, "Link_Arrow_Style", 0);
            Add(db, "Link Positions", "Link ID", id, "Point Number", 1, "PosX", x1, "PosY", 100);
            Add(db, "Link Positions", "Link ID", id, "Point Number", 2, "PosX", x2, "PosY", 100);
        }

        private static void Add(Database db, string table, params object[] values)
        {
            // A recordset is opened and closed for each row; fields that are not named stay empty.
            Recordset rs = db.OpenRecordset(table, RecordsetTypeEnum.dbOpenDynaset);
            rs.AddNew();
            for (int i = 0; i < values.Length; i += 2)
                rs.Fields[values[i]].Value = values[i + 1];
            rs.Update();
            rs.Close();
        }
    }
}
