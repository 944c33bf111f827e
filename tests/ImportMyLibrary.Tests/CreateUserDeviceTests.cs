using System.Linq;
using Host;
using NeteditLib;
using NXDBIntfLib;
using Xunit;

/// <summary>
/// 073 imports each row of the user's sheet (DeviceName, Symbol, Folder, CatalogNumber, Description, Vendor, Category,
/// Platform, Price, Width) through the host's NApplication.CreateUserDevice, asking it to replace a device of that name
/// (2) or not (1) as the user chose; it counts the devices that come back. The host here has a project open.
/// </summary>
public class CreateUserDeviceTests
{
    [Fact]
    public void ARowOfTheSheetBecomesADeviceOfTheHostsLibrary()
    {
        NativeHost.Open(new HostProject("Lab", DeviceLibrary.LoadDefault()));
        try
        {
            NApplication host = new HostApplication();
            NDrawing none = null;

            NDevice made = host.CreateUserDevice("Lab switch", "db\\symbols\\Generic\\BIGHUB.WMF", "Lab", ref none, "LAB-SW-24", "24-port lab switch", "Acme", "Switch", "Access", "199.50", "2", 1);

            LibraryEntry entry = NativeHost.Project.Library.Find("LAB-SW-24");
            Assert.Same(entry, Assert.IsType<LibraryDevice>(made).Entry);
            Assert.Equal(("Lab switch", "Acme", 199.5), (entry.Name, entry.Vendor, entry.Price));
            // Imported again without Override: the host keeps its device and gives none back, so the row is not counted.
            Assert.Null(host.CreateUserDevice("Lab switch", "", "Lab", ref none, "LAB-SW-48", "", "Acme", "", "", "", "", 1));
            Assert.Single(NativeHost.Project.Library.Entries, e => e.Name == "Lab switch");
        }
        finally
        {
            NativeHost.Close();
        }
    }
}
