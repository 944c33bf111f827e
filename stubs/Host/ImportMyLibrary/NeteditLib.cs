// Stand-in for the host's COM type libraries NeteditLib and NXDBIntfLib as 073 (import my library from Excel) calls
// them: the running host's application (ProgID Netedit.NApplication) and its CreateUserDevice, which adds a device
// type of the user's own to the host's device library: the library of the project the host has open, or the one
// shipped beside the host (DeviceLibrary.txt) when none is open. Name, catalog number (the name when empty), vendor
// and price are kept; the host's library holds no more than that.
using System.Globalization;
using System.Linq;
using Host;

namespace NXDBIntfLib
{
    public interface NDevice { }
    public interface NDrawing { }

    /// <summary>A device type of the host's library.</summary>
    public class LibraryDevice : NDevice
    {
        public LibraryDevice(LibraryEntry entry) { Entry = entry; }
        public LibraryEntry Entry { get; private set; }
    }
}

namespace NeteditLib
{
    public interface NApplication
    {
        /// <summary>Adds a device type of the user's to the library; bStencil 2 replaces one of that name, 1 leaves it (and gives null).</summary>
        NXDBIntfLib.NDevice CreateUserDevice(string name, string fileName, string folder, ref NXDBIntfLib.NDrawing drawing, object a5, object a6, object a7, object a8, object a9, object a10, object a11, int bStencil);
    }

    /// <summary>The running host's application object.</summary>
    public class HostApplication : NApplication
    {
        private readonly DeviceLibrary library = NativeHost.Project != null ? NativeHost.Project.Library : DeviceLibrary.LoadDefault();

        public DeviceLibrary Library { get { return library; } }

        // a5..a11: catalog number, description, vendor, category, platform, price, width.
        public NXDBIntfLib.NDevice CreateUserDevice(string name, string fileName, string folder, ref NXDBIntfLib.NDrawing drawing, object a5, object a6, object a7, object a8, object a9, object a10, object a11, int bStencil)
        {
            LibraryEntry entry = library.Entries.FirstOrDefault(e => e.Name == name);
            if (entry != null && bStencil != 2) return null;
            if (entry == null)
            {
                entry = new LibraryEntry { ProductId = library.Entries.Max(e => e.ProductId) + 1, Name = name, Ports = new System.Collections.Generic.List<string>() };
                library.Entries.Add(entry);
            }
            string catalogNumber = System.Convert.ToString(a5, CultureInfo.InvariantCulture), price = System.Convert.ToString(a10, CultureInfo.InvariantCulture);
            double value;
            entry.CatalogNumber = string.IsNullOrEmpty(catalogNumber) ? name : catalogNumber;
            entry.Vendor = System.Convert.ToString(a7, CultureInfo.InvariantCulture);
            entry.Price = double.TryParse(price, NumberStyles.Float, CultureInfo.InvariantCulture, out value) ? value : 0;
            return new NXDBIntfLib.LibraryDevice(entry);
        }
    }
}
