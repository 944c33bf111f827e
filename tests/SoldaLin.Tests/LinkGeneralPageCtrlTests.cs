using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Host;
using NreAPI;
using SoldaLin.LinkExpert;
using Xunit;

namespace SoldaLin.Tests
{
    /// <summary>
    /// The General page of the link dialog on Core 1's two links in the Office project.
    /// </summary>
    public class LinkGeneralPageCtrlTests : IDisposable
    {
        private static readonly string Dir = Path.GetDirectoryName(typeof(LinkGeneralPageCtrlTests).Assembly.Location);
        private readonly string project = Path.Combine(Path.GetTempPath(), "soldalin-links-" + Guid.NewGuid().ToString("N") + ".xml");

        public LinkGeneralPageCtrlTests()
        {
            File.Copy(Path.Combine(Dir, "Office.xml"), project);
        }

        public void Dispose()
        {
            File.Delete(project);
        }

        /// <summary>
        /// The links are named after their ends, so their names differ and the link name cannot be
        /// edited; their far ends (Edge's and Access 1's ports) are routed, and the user names them
        /// "uplink".
        /// </summary>
        [Fact]
        public unsafe void TwoLinksWithDifferentNamesBothTakeTheNewPortName()
        {
            HostProject p = HostProject.Load(project, DeviceLibrary.LoadDefault());
            NativeHost.Open(p);
            p.FindPort("Edge/Gi0/0/0").Config.Switched = false;
            p.FindPort("Access 1/Gi1/0/1").Config.Switched = false;
            HostDevice core = p.FindDevice("Core 1");
            List<LinkHelper> links = LinkHelper.ConvertToLinks(HostLinkData.LinksOf(core), HostLinkData.ContainerOf(core), null);

            LinkGeneralPageCtrl page = new LinkGeneralPageCtrl(new LinkModel(links, null));
            Assert.True(page.Init());
            Assert.False(HostJobs.Find<TextBox>(page, "textBoxLinkName").Enabled);
            HostJobs.Find<TextBox>(HostJobs.Find<PortGeneralCtrl>(page, "generalPortDestCtrl"), "textBoxName").Text = "uplink";
            page.UpdateCtr();

            Assert.Equal(new[] { "uplink", "uplink" }, links.Select(l => l.DestPort.General.Description));
        }
    }
}
