/*
 * Tests the format dialog's Fill tab on a gradient-filled shape. Each test runs on its own
 * temporary copy of the Branch project, opened in the host. The test gives the selected shape a
 * red-to-blue gradient, then opens the dialog. A scripted user step switches to the Fill tab,
 * records the colours and the Apply state, and cancels. The asserts run after the dialog returns.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DxAPI;
using Application = DxAPI.Application;
using Host;
using Xunit;

namespace SoldaLin.Tests
{
    /// <summary>
    /// The Fill tab of the format dialog on the Branch project's selected switch.
    /// </summary>
    public class FillShapeControlTests : IDisposable
    {
        private static readonly string Dir = Path.GetDirectoryName(typeof(FillShapeControlTests).Assembly.Location);
        /// <summary>
        /// Each test instance gets a fresh GUID-named file, so tests never share or overwrite a
        /// project copy.
        /// </summary>
        private readonly string project = Path.Combine(Path.GetTempPath(), "soldalin-fill-" + Guid.NewGuid().ToString("N") + ".xml");

        public FillShapeControlTests()
        {
            // The test edits this copy, never the Branch.xml shipped beside the assembly.
            File.Copy(Path.Combine(Dir, "Branch.xml"), project);
            NativeHost.Open(HostProject.Load(project, DeviceLibrary.LoadDefault()));
        }

        public void Dispose()
        {
            File.Delete(project);
        }

        /// <summary>
        /// The switch is filled with a red-to-blue gradient; Format Picture opens on another tab and the
        /// user turns to the Fill tab, then cancels.
        /// </summary>
        [Fact]
        public void TurningToTheFillTabKeepsTheGradientColorsAndLeavesApplyOff()
        {
            // Single throws unless exactly one shape is selected in the opened project.
            Shape core = Application.ActiveApplication.Selection.Cast<Shape>().Single();
            GraphicStyle style = core.GStyle;
            style.FillType = DxAPIFillType.FillGradient;
            style.FillGradientColor1 = Color.Red;
            style.FillGradientColor2 = Color.Blue;
            core.GStyle = style;

            // The starting values are the opposite of the expected ones, so the asserts fail if
            // the dialog step never runs.
            Color shown1 = Color.Empty, shown2 = Color.Empty;
            bool applyEnabled = true;
            using (new UserScript(
                UserScript.On<FormatShapeForm>(f =>
                {
                    TabControl tabs = HostJobs.Find<TabControl>(f, "tabControl");
                    tabs.SelectedTab = tabs.TabPages.Cast<TabPage>().First(t => t.Text == "Fill");
                    shown1 = f.GStyle.FillGradientColor1;
                    shown2 = f.GStyle.FillGradientColor2;
                    applyEnabled = HostJobs.Find<Button>(f, "buttonApply").Enabled;
                    UserScript.Post(HostJobs.Find<Button>(f, "buttonCancel"));
                })))
            {
                // The scripted step acts on the dialog while this call runs.
                FormatShapeForm.StartFormatShapeForm(Application.ActiveApplication.MainWindowHandle.ToInt32(), (int)DxAPIFormatType.Format_Picture);
            }

            // ARGB values are compared because Color equality also compares names, so a named Red
            // is not Equal to an unnamed red.
            Assert.Equal(Color.Red.ToArgb(), shown1.ToArgb());
            Assert.Equal(Color.Blue.ToArgb(), shown2.ToArgb());
            Assert.False(applyEnabled);
        }
    }
}
