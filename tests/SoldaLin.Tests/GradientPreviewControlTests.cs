using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DxAPI;
using Host;
using Xunit;
using Application = DxAPI.Application;

namespace SoldaLin.Tests
{
    /// <summary>
    /// The gradient variants of the format dialog's Fill tab on the Branch project's selected switch.
    /// </summary>
    public class GradientPreviewControlTests : IDisposable
    {
        private static readonly string Dir = Path.GetDirectoryName(typeof(GradientPreviewControlTests).Assembly.Location);
        private readonly string project = Path.Combine(Path.GetTempPath(), "soldalin-gradient-" + Guid.NewGuid().ToString("N") + ".xml");

        public GradientPreviewControlTests()
        {
            File.Copy(Path.Combine(Dir, "Branch.xml"), project);
            NativeHost.Open(HostProject.Load(project, DeviceLibrary.LoadDefault()));
        }

        public void Dispose()
        {
            File.Delete(project);
        }

        /// <summary>
        /// The switch has a vertical gradient; on the Fill tab the user clicks the second variant (the
        /// same direction with the colours swapped) and presses OK.
        /// </summary>
        [Fact]
        public void AVariantOfAVerticalGradientStaysVertical()
        {
            Shape core = Application.ActiveApplication.Selection.Cast<Shape>().Single();
            GraphicStyle style = core.GStyle;
            style.FillType = DxAPIFillType.FillGradient;
            style.FillGradientType = DxAPIGradientType.Vertical;
            core.GStyle = style;

            using (new UserScript(
                UserScript.On<FormatShapeForm>(f =>
                {
                    PictureBox variant = HostJobs.Find<PictureBox>(HostJobs.Find<GradientPreviewControl>(f), "pictureBox1_2");
                    typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(variant, new object[] { EventArgs.Empty });
                    UserScript.Post(HostJobs.Find<Button>(f, "buttonOK"));
                })))
            {
                FormatShapeForm.StartFormatShapeForm(Application.ActiveApplication.MainWindowHandle.ToInt32(), (int)DxAPIFormatType.Format_Shape);
            }

            Assert.Equal(DxAPIGradientType.Vertical, core.GStyle.FillGradientType);
        }
    }
}
