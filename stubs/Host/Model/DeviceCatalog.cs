// Stands in for the catalogue data of the native host's device library: the properties each
// product carries (platform type, description, rule parameters, quantity limits and the like) and
// the option classes of a product (the groups of products that can be configured inside it).
// Read from a plain tab-separated file shipped beside the host, DeviceCatalog.txt, with three kinds
// of line (catalog numbers name the products of DeviceLibrary.txt):
//   property <TAB> CatalogNumber <TAB> Name <TAB> Value [<TAB> Float]
//   attribute <TAB> CatalogNumber <TAB> Name <TAB> Value   (a library attribute each device of it carries)
//   option   <TAB> CatalogNumber <TAB> OptionClassCatalogNumber <TAB> ComponentCatalogNumber,...
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace Host
{
    /// <summary>An option class of a product: a library item grouping the products offered in it.</summary>
    public class HostOptionClass
    {
        public LibraryEntry OptionClass { get; set; }
        public List<LibraryEntry> Components { get; set; }
    }

    public static class DeviceCatalog
    {
        public const string FileName = "DeviceCatalog.txt";
        /// <summary>Ids of catalogue properties on a device start here, after the host's fixed ones.</summary>
        public const int FirstPropertyId = 1000;

        private class Item
        {
            public readonly List<KeyValuePair<string, object>> Properties = new List<KeyValuePair<string, object>>();
            public readonly List<KeyValuePair<string, string[]>> OptionClasses = new List<KeyValuePair<string, string[]>>();
            public readonly List<KeyValuePair<string, string>> Attributes = new List<KeyValuePair<string, string>>();
        }

        private static readonly object gate = new object();
        private static Dictionary<string, Item> items;

        /// <summary>Reads the catalogue from a file, in place of the one shipped beside the host.</summary>
        public static void Load(string path)
        {
            Dictionary<string, Item> read = new Dictionary<string, Item>(StringComparer.OrdinalIgnoreCase);
            foreach (string raw in File.ReadAllLines(path))
            {
                string line = raw.Trim();
                if (line.Length == 0 || line.StartsWith("#")) continue;
                string[] f = line.Split('\t');
                if (f.Length < 4) throw new InvalidDataException("Bad catalogue line: " + line);
                Item item;
                if (!read.TryGetValue(f[1], out item)) read[f[1]] = item = new Item();
                if (f[0] == "property")
                {
                    object value = f[3];
                    if (f.Length > 4 && f[4] == "Float")
                        value = double.Parse(f[3], CultureInfo.InvariantCulture);
                    item.Properties.Add(new KeyValuePair<string, object>(f[2], value));
                }
                else if (f[0] == "attribute")
                    item.Attributes.Add(new KeyValuePair<string, string>(f[2], f[3]));
                else if (f[0] == "option")
                    item.OptionClasses.Add(new KeyValuePair<string, string[]>(f[2], f[3].Split(',').Select(c => c.Trim()).ToArray()));
                else
                    throw new InvalidDataException("Bad catalogue line: " + line);
            }
            lock (gate) items = read;
        }

        private static Item Of(LibraryEntry entry)
        {
            lock (gate)
            {
                if (items == null)
                {
                    string path = Path.Combine(Path.GetDirectoryName(typeof(DeviceCatalog).Assembly.Location), FileName);
                    if (File.Exists(path)) Load(path);
                    else items = new Dictionary<string, Item>();
                }
                Item item;
                return entry != null && items.TryGetValue(entry.CatalogNumber, out item) ? item : null;
            }
        }

        /// <summary>The catalogue properties of a product, in file order.</summary>
        public static IList<KeyValuePair<string, object>> PropertiesOf(LibraryEntry entry)
        {
            Item item = Of(entry);
            return item == null ? new List<KeyValuePair<string, object>>() : item.Properties;
        }

        /// <summary>A catalogue property of a product, or null.</summary>
        public static object Property(LibraryEntry entry, string name)
        {
            return PropertiesOf(entry).Where(p => string.Equals(p.Key, name, StringComparison.OrdinalIgnoreCase))
                .Select(p => p.Value).FirstOrDefault();
        }

        /// <summary>A new device gets its product's catalogue properties and library attributes as its own.</summary>
        public static void AddProperties(HostDevice device)
        {
            foreach (KeyValuePair<string, object> p in PropertiesOf(device.Entry))
                device.Properties.Add(new HostProperty(FirstPropertyId + device.Properties.Count, p.Key) { Value = p.Value });
            Item item = Of(device.Entry);
            if (item != null)
                foreach (KeyValuePair<string, string> a in item.Attributes)
                    device.AddAttribute(a.Key, a.Value);
        }

        /// <summary>The option classes of a product, their items found in the library.</summary>
        public static List<HostOptionClass> OptionClassesOf(LibraryEntry entry, DeviceLibrary library)
        {
            Item item = Of(entry);
            if (item == null || library == null) return new List<HostOptionClass>();
            return item.OptionClasses
                .Select(oc => new HostOptionClass
                {
                    OptionClass = library.Find(oc.Key),
                    Components = oc.Value.Select(c => library.Find(c)).Where(c => c != null).ToList()
                })
                .Where(oc => oc.OptionClass != null).ToList();
        }

        /// <summary>What an option class offers, under whichever product lists it.</summary>
        public static List<LibraryEntry> ComponentsOf(LibraryEntry optionClass, DeviceLibrary library)
        {
            Of(optionClass);
            List<string> catalogNumbers;
            lock (gate)
                catalogNumbers = items.Values.SelectMany(i => i.OptionClasses)
                    .Where(oc => optionClass != null && string.Equals(oc.Key, optionClass.CatalogNumber, StringComparison.OrdinalIgnoreCase))
                    .SelectMany(oc => oc.Value).ToList();
            return catalogNumbers.Select(c => library == null ? null : library.Find(c)).Where(c => c != null).Distinct().ToList();
        }

        /// <summary>The device a device is configured in; null for one placed in a drawing.</summary>
        public static HostDevice PhysicalParent(HostDevice d)
        {
            return d != null && d.Parent != null && d.Parent.Entry != null && d.Parent.IsKindOf(HostClass.NreDevice) ? d.Parent : null;
        }

        /// <summary>
        /// The path of an item configured in a device: the ids from the root device's product down
        /// to the option class of its parent's product that offers it (root product, option class,
        /// product, option class, ...). Empty for a device placed in a drawing.
        /// </summary>
        public static List<int> ItemPath(HostDevice d)
        {
            HostDevice parent = PhysicalParent(d);
            if (parent == null) return new List<int>();
            List<int> path = PathInside(parent);
            HostOptionClass oc = OptionClassOffering(parent.Entry, d.Entry, parent.Project == null ? null : parent.Project.Library);
            if (oc != null) path.Add(oc.OptionClass.ProductId);
            return path;
        }

        /// <summary>The path an item configured inside the device starts with.</summary>
        public static List<int> PathInside(HostDevice parent)
        {
            List<int> path = PhysicalParent(parent) == null ? new List<int>() : ItemPath(parent);
            path.Add(parent.ProductId);
            return path;
        }

        /// <summary>The options the engine offers for a device: what its option classes offer, with their paths.</summary>
        public static List<HostAction> OptionsOf(HostDevice device)
        {
            List<HostAction> actions = new List<HostAction>();
            DeviceLibrary library = device.Project == null ? null : device.Project.Library;
            foreach (HostOptionClass oc in OptionClassesOf(device.Entry, library))
                foreach (LibraryEntry item in oc.Components)
                    actions.Add(new HostAction(item) { Parent = device, ItemPath = new List<int>(PathInside(device)) { oc.OptionClass.ProductId } });
            return actions;
        }

        /// <summary>The option class of the parent's product that offers the item, or null.</summary>
        public static HostOptionClass OptionClassOffering(LibraryEntry parent, LibraryEntry item, DeviceLibrary library)
        {
            return OptionClassesOf(parent, library).FirstOrDefault(oc => oc.Components.Contains(item));
        }
    }
}
