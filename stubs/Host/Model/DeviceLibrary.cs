// Stands in for the native host's device library (its library database): the products a device can
// be made from. Read from a plain tab-separated file, DeviceLibrary.txt, that ships with the host:
// ProductID, Name, Vendor, CatalogNumber, Price, Ports (comma-separated), one product a line.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace Host
{
    public class LibraryEntry
    {
        public int ProductId { get; set; }
        public string Name { get; set; }
        public string Vendor { get; set; }
        public string CatalogNumber { get; set; }
        public double Price { get; set; }
        public List<string> Ports { get; set; }
    }

    public class DeviceLibrary
    {
        public const string FileName = "DeviceLibrary.txt";

        public DeviceLibrary(IEnumerable<LibraryEntry> entries)
        {
            Entries = entries.ToList();
        }

        public List<LibraryEntry> Entries { get; private set; }
        private readonly Dictionary<LibraryEntry, HostDevice> libraryDevices = new Dictionary<LibraryEntry, HostDevice>();

        /// <summary>The library's own device for an entry (NreLibraryDevice): a device in no project.</summary>
        public HostDevice DeviceOf(LibraryEntry entry)
        {
            if (entry == null) return null;
            HostDevice d;
            if (!libraryDevices.TryGetValue(entry, out d))
            {
                d = new HostDevice(null, entry, HostClass.NreLibraryDevice);
                libraryDevices[entry] = d;
            }
            return d;
        }

        /// <summary>The library shipped beside the host.</summary>
        public static DeviceLibrary LoadDefault()
        {
            return Load(Path.Combine(Path.GetDirectoryName(typeof(DeviceLibrary).Assembly.Location), FileName));
        }

        public static DeviceLibrary Load(string path)
        {
            List<LibraryEntry> entries = new List<LibraryEntry>();
            foreach (string raw in File.ReadAllLines(path))
            {
                string line = raw.Trim();
                if (line.Length == 0 || line.StartsWith("#")) continue;
                string[] f = line.Split('\t');
                if (f.Length < 5) throw new InvalidDataException("Bad library line: " + line);
                entries.Add(new LibraryEntry
                {
                    ProductId = int.Parse(f[0], CultureInfo.InvariantCulture),
                    Name = f[1],
                    Vendor = f[2],
                    CatalogNumber = f[3],
                    Price = double.Parse(f[4], CultureInfo.InvariantCulture),
                    Ports = f.Length > 5 && f[5].Length > 0 ? f[5].Split(',').Select(p => p.Trim()).ToList() : new List<string>()
                });
            }
            return new DeviceLibrary(entries);
        }

        /// <summary>By product id, catalog number or name.</summary>
        public LibraryEntry Find(string idOrName)
        {
            if (string.IsNullOrEmpty(idOrName)) return null;
            int id;
            if (int.TryParse(idOrName, NumberStyles.Integer, CultureInfo.InvariantCulture, out id))
                return Find(id);
            return Entries.FirstOrDefault(e => string.Equals(e.CatalogNumber, idOrName, StringComparison.OrdinalIgnoreCase))
                ?? Entries.FirstOrDefault(e => string.Equals(e.Name, idOrName, StringComparison.OrdinalIgnoreCase));
        }

        public LibraryEntry Find(int productId)
        {
            return Entries.FirstOrDefault(e => e.ProductId == productId);
        }

        public LibraryEntry Find(string catalogNumber, string vendor)
        {
            return Entries.FirstOrDefault(e => string.Equals(e.CatalogNumber, catalogNumber, StringComparison.OrdinalIgnoreCase)
                && string.Equals(e.Vendor, vendor, StringComparison.OrdinalIgnoreCase));
        }
    }
}
