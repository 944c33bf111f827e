/*
 * Opens the project "Warehouse" in the shared ConnectorHost and registers handlers that answer the
 * settings dialog and the message box as each appears. It then calls the "CloudUploadSettings"
 * entry. Afterwards it checks that the dialog listed files, that exactly one success message was
 * shown, and that package.zip was written under cloud/Warehouse/1 beside the host's drive. Test
 * parallelization is turned off for the whole assembly, so these tests run one at a time against
 * the single host instance.
 */
using System.IO;
using ConnectorHostTests;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace RalnoTorDesktopUtils.Tests
{
    /// <summary>The cloud's upload settings dialog (130) as the host opens it through the cloud connector's entry.</summary>
    public class UploadSettingsTests
    {
        [Fact]
        public void SaveAndUploadFromTheSettingsDialogUploadsTheProject()
        {
            ConnectorHost host = ConnectorHost.Instance;
            int project = host.Open("Warehouse");
            int rows = 0;
            using (var dialogs = new Dialogs()
                .On("PrineRia.FilesUploadDialogDravoVex", form =>
                {
                    // The row count is captured inside the handler while the form is open and
                    // checked only after the call returns.
                    rows = Dialogs.Find<System.Windows.Forms.DataGridView>(form).Rows.Count;
                    Dialogs.Press(form, "buttonSaveAndUpload");
                })
                .On("MessageBoxForm", box => Dialogs.Press(box, "OK")))
            {
                Assert.True(ConnectorHost.Call("CloudUploadSettings", project, host.DravoVexXml));
                Assert.Equal(new[] { "Synchronization with DravoVex completed successfully" }, dialogs.Messages);
            }
            Assert.True(rows > 0, "the dialog lists the project's files");
            // The package is expected in a "cloud" folder that sits in the same directory as
            // host.Drive.
            Assert.True(File.Exists(Path.Combine(Path.GetDirectoryName(host.Drive), "cloud", "Warehouse", "1", "package.zip")));
        }
    }
}
