/*
 * Builds a drawing through the Visio interop and runs the NIF exporter on it as a separate process
 * under Mono. It then opens the resulting .nif with DAO and reads its tables back as pipe-joined
 * rows. Each test instance gets its own temp folder, created in the constructor and deleted with
 * all its contents on Dispose. The drawing, the .nif written beside it and the redirected
 * configuration folder all live in that folder. The database is opened only after Run has waited
 * for the exporter to exit.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using Microsoft.Office.Interop.Access.Dao;
using Microsoft.Office.Interop.Visio;
using Xunit;

namespace VExportNIF.Tests
{
    public class VExportNIFTests : IDisposable
    {
        // Lower case: the command-line handling lowercases the paths it is given (as on Windows).
        private readonly string dir = Path.Combine(Path.GetTempPath(), "vexportnif.tests." + Guid.NewGuid().ToString("N"));

        public VExportNIFTests() { Directory.CreateDirectory(dir); }

        public void Dispose() { Directory.Delete(dir, true); }

        /// <summary>Starts the program as its caller does: VExportNIF.exe drawing.vsd.</summary>
        private void Run(string arguments)
        {
            // The exporter assembly is started by its own path under mono, with the drawing path
            // as its argument.
            var start = new ProcessStartInfo("mono", "\"" + typeof(mVExport).Assembly.Location + "\" " + arguments) { UseShellExecute = false };
            // Redirecting the configuration home into the test folder puts the exporter's error
            // file where the refusal test reads it.
            start.EnvironmentVariables["XDG_CONFIG_HOME"] = Path.Combine(dir, "roaming");
            start.EnvironmentVariables.Remove("MONO_IOMAP");
            // The wait lasts at most 120000 ms, two minutes, and the test fails if the exporter is
            // still running.
            using (Process p = Process.Start(start))
                Assert.True(p.WaitForExit(120000));
        }

        /// <summary>A drawing of the Visio stand-in: two pages, a router and a switch (masters of the library's names) linked, and a text.</summary>
        private string Drawing(string linkMaster = "Line connector")
        {
            var visio = new InvisibleApp();
            Document doc = visio.Documents.Add("");
            Page floor1 = doc.Pages[1];
            floor1.Name = "Floor 1";
            var masters = new Dictionary<string, Master>();
            foreach (string name in new[] { "Catalyst 9300 24-port switch - Front", "ISR 4331 router - Front", linkMaster })
            {
                // Each master is made by drawing a model shape, dropping it into the document's
                // masters and deleting the model from the page. The link master is made from a
                // line and the device masters from a 3 by 2 rectangle.
                Shape model = name == linkMaster ? floor1.DrawLine(0, 0, 1, 0) : floor1.DrawRectangle(0, 0, 3, 2);
                masters[name] = doc.Masters.Drop(model, 0, 0);
                masters[name].Name = name;
                masters[name].Prompt = name;
                model.Delete();
            }
            Shape core = floor1.Drop(masters["Catalyst 9300 24-port switch - Front"], 2, 4);
            core.Name = "Core";
            Shape edge = floor1.Drop(masters["ISR 4331 router - Front"], 8, 4);
            edge.Name = "Edge";
            Shape link = floor1.Drop(masters[linkMaster], 0, 0);
            // Both ends are glued to the shapes' pins, which connects the link to Core and Edge
            // and gives the single row 1|1|2 in Links.
            link.Cells["BeginX"].GlueTo(core.Cells["PinX"]);
            link.Cells["EndX"].GlueTo(edge.Cells["PinX"]);
            Shape text = floor1.DrawRectangle(4, 7, 6, 7.5);
            text.Text = "Backbone";
            text.LineStyle = "None";
            // With no line and no fill the rectangle is a plain text shape; it is exported as a
            // device with no library name.
            text.FillStyle = "Text Only";
            doc.Pages.Add().Name = "Floor 2";
            string path = Path.Combine(dir, "office.vsd");
            doc.SaveAs(path);
            return path;
        }

        /// <summary>
        /// Reads every record of a table in stored order and joins the named fields with '|'. Empty
        /// values come out as empty text, as in the link's row with blank names.
        /// </summary>
        private static List<string> Rows(Database db, string table, params string[] fields)
        {
            var rows = new List<string>();
            Recordset rs = db.OpenRecordset(table);
            for (; !rs.EOF; rs.MoveNext())
                rows.Add(string.Join("|", Array.ConvertAll(fields, f => Convert.ToString(rs.Fields[f].Value))));
            return rows;
        }

        [Fact]
        public void Export_WritesTheDrawingsPagesShapesAndLinksToANifFile()
        {
            Run(Drawing());

            Database nif = new DBEngine().OpenDatabase(Path.Combine(dir, "office.nif"));
            Assert.Equal(new[] { "2.0|VISIO" }, Rows(nif, "Globals", "Version", "Creator"));
            Assert.Equal(new[] { "1|Floor 1|0", "2|Floor 2|0" }, Rows(nif, "Drawings", "Drawing ID", "Drawing Name", "Parent ID"));
            // Positions are in millimetres, with Y counted from the top. Core dropped at (2, 4)
            // inches gives 2 × 25.4 = 50.8 and 114.3, and the text centred at (5, 7.25) gives 127
            // and 31.75.
            Assert.Equal(new[]
            {
                "1|1|Core|Catalyst 9300 24-port switch - Front|1|50.8|114.3",
                "2|1|Edge|ISR 4331 router - Front|1|203.2|114.3",
                "3|1|||11|0|0", // the link
                "4|1|Sheet.7||6|127|31.75",
            }, Rows(nif, "Devices", "Device ID", "Parent ID", "Device Name", "Library Device Name", "Device Type", "Shape Position X", "Shape Position Y"));
            Assert.Equal(new[] { "1|1|2" }, Rows(nif, "Links", "Link ID", "Device1", "Device2"));
            nif.Close();
        }

        [Fact]
        public void Export_WritesACurvedLinksEndsInMillimetresFromTheTop()
        {
            Run(Drawing("Curve connector"));

            Database nif = new DBEngine().OpenDatabase(Path.Combine(dir, "office.nif"));
            // A curved link gets one Link Positions point for each end, numbered 1 and 2, at the
            // same millimetre positions as the shapes they are glued to.
            Assert.Equal(new[] { "1|1|50.8|114.3", "1|2|203.2|114.3" }, Rows(nif, "Link Positions", "Link ID", "Point Number", "PosX", "PosY"));
            nif.Close();
        }

        [Fact]
        public void Export_RefusesAFirstArgumentThatIsNoDrawing()
        {
            Run(Path.Combine(dir, "office.txt"));

            // The refused argument is reported in the error file under the redirected
            // configuration folder, and no .nif is written.
            Assert.Contains("First Command argument is not correct", File.ReadAllText(Path.Combine(dir, "roaming") + @"\Solbetia\DesignXpert\Errors.Txt"));
            Assert.False(File.Exists(Path.Combine(dir, "office.nif")));
        }
    }
}
