// Stands in for a device of the native host (ElterixDevice / NreDevice): an item placed in a drawing
// or attached inside another device, made from a device-library entry, with its properties,
// attributes, ports and the managed API's per-device context.
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace Host
{
    public class HostDevice : HostObject
    {
        public HostDevice(HostProject project, LibraryEntry entry, HostClass cls = null)
            : base(cls ?? HostClass.NreDevice)
        {
            Project = project;
            Entry = entry;
            Properties = new List<HostProperty>();
            Attributes = new List<HostAttribute>();
            Sons = new List<HostDevice>();
            Ports = new List<HostPort>();
            Extensions = new Dictionary<int, HostDevice>();
            ErrorPrevention = new HostErrorPrevention();
            Relations = new Dictionary<string, List<HostDevice>>();
            RuleDefinitions = new List<HostRuleDefinition>();
            if (entry != null)
            {
                SetProperty(HostProperty.NameId, entry.Name);
                SetProperty(HostProperty.ProductId, entry.ProductId);
                SetProperty(HostProperty.CatalogNumberId, entry.CatalogNumber);
                SetProperty(HostProperty.VendorId, entry.Vendor);
                SetProperty(HostProperty.PriceId, entry.Price);
                SetProperty(HostProperty.QuantityId, 1.0);
                SetProperty(HostProperty.StateId, "Enabled");
                foreach (string port in entry.Ports)
                    Ports.Add(new HostPort(this, port));
                DeviceCatalog.AddProperties(this);
            }
        }

        public HostProject Project { get; private set; }
        public LibraryEntry Entry { get; set; }
        /// <summary>The device's index in its project (0 until the project takes it).</summary>
        public int Index { get; internal set; }
        public int ProductId { get { return Entry == null ? 0 : Entry.ProductId; } }
        public HostDevice Parent { get; set; }
        public List<HostDevice> Sons { get; private set; }
        public List<HostProperty> Properties { get; private set; }
        public List<HostAttribute> Attributes { get; private set; }
        public List<HostPort> Ports { get; private set; }
        /// <summary>Devices the host keeps beside this one by slot (slot 11: the row of a table view).</summary>
        public Dictionary<int, HostDevice> Extensions { get; private set; }
        public HostErrorPrevention ErrorPrevention { get; private set; }
        /// <summary>Devices this one relates to, by relation name.</summary>
        public Dictionary<string, List<HostDevice>> Relations { get; private set; }
        /// <summary>The managed rules the engine evaluates on the device.</summary>
        public List<HostRuleDefinition> RuleDefinitions { get; private set; }
        /// <summary>Added by the configurator rather than chosen by the user.</summary>
        public bool SystemSelected { get; set; }
        public bool NoSort { get; set; }
        public bool AllowsDrop { get; set; }
        public int FloatColumnPrecision { get; set; }
        public bool Modified { get; set; }
        /// <summary>The table of optional values the managed API keeps for the device.</summary>
        public DataTable OptionalValues { get; set; }
        /// <summary>The managed API's context for the device (NreApiContextWrapper), made on demand.</summary>
        public HostApiContext Context { get; set; }
        /// <summary>The ElterixAPI layer's own context for the device (EvreNexContextImpl), made on demand.</summary>
        public HostApiContext ElterixContext { get; set; }
        /// <summary>The device's state as the host keeps it: 0 enabled, 1 disabled, 2 hidden.</summary>
        public int State { get; set; }

        public string Name
        {
            get { return Convert.ToString(GetProperty(HostProperty.NameId)); }
            set { SetProperty(HostProperty.NameId, value); }
        }

        public HostProperty FindProperty(int id)
        {
            return Properties.FirstOrDefault(p => p.Id == id);
        }

        public HostProperty FindProperty(string name)
        {
            return Properties.FirstOrDefault(p => string.Equals(p.Name, name, StringComparison.OrdinalIgnoreCase));
        }

        public object GetProperty(int id)
        {
            HostProperty p = FindProperty(id);
            return p == null ? null : p.Value;
        }

        public void SetProperty(int id, object value)
        {
            HostProperty p = FindProperty(id);
            if (p == null)
            {
                p = new HostProperty(id, HostProperty.NameOf(id));
                Properties.Add(p);
            }
            p.Value = value;
            Modified = true;
        }

        /// <summary>An attribute by its name, or by its name within a group ("group/name").</summary>
        public HostAttribute FindAttribute(string name)
        {
            return Attributes.FirstOrDefault(a => string.Equals(a.Name, name, StringComparison.OrdinalIgnoreCase))
                ?? Attributes.FirstOrDefault(a => a.Name.EndsWith("/" + name, StringComparison.OrdinalIgnoreCase))
                ?? (string.Equals(name, "Name", StringComparison.OrdinalIgnoreCase) ? new HostNameAttribute(this) : null);
        }

        public HostAttribute AddAttribute(string name, string value, HostAttributeType type = HostAttributeType.String)
        {
            HostAttribute a = FindAttribute(name);
            if (a == null)
            {
                a = new HostAttribute(this, name, type);
                Attributes.Add(a);
            }
            a.Value = value;
            return a;
        }

        public HostPort FindPort(string name)
        {
            return Ports.FirstOrDefault(p => string.Equals(p.Name, name, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>Sons, and their sons when recursive, in tree order.</summary>
        public IEnumerable<HostDevice> GetSons(bool recursive)
        {
            foreach (HostDevice son in Sons)
            {
                yield return son;
                if (recursive)
                    foreach (HostDevice d in son.GetSons(true))
                        yield return d;
            }
        }

        /// <summary>Attaches a new device made from the entry as the last son.</summary>
        public HostDevice Attach(LibraryEntry entry)
        {
            HostDevice son = new HostDevice(Project, entry);
            son.Parent = this;
            Sons.Add(son);
            if (Project != null) Project.Register(son);
            Modified = true;
            return son;
        }

        /// <summary>Removes this device and what it holds from its parent and its project.</summary>
        public bool Remove()
        {
            if (Parent == null) return false;
            Parent.Sons.Remove(this);
            Parent.Modified = true;
            if (Project != null)
            {
                Project.Unregister(this);
                foreach (HostDevice d in GetSons(true).ToList()) Project.Unregister(d);
            }
            Parent = null;
            return true;
        }

        public override string ToString()
        {
            return Name + " #" + Index;
        }
    }

    /// <summary>A property of a host device (the engine's NreApiProperty): a fixed id and a value.</summary>
    public class HostProperty : HostObject
    {
        public const int NameId = 1, ProductId = 2, CatalogNumberId = 3, VendorId = 4, PriceId = 5,
            QuantityId = 6, StateId = 7, ValueId = 8, SourceId = 9, StatusId = 10, DescriptionId = 11;
        private static readonly string[] names =
            { "", "Name", "ProductID", "CatalogNumber", "Vendor", "Price", "Quantity", "State", "Value", "Source", "Status", "Description" };

        public HostProperty(int id, string name) : base(HostClass.NreApiProperty)
        {
            Id = id;
            Name = name;
        }

        public int Id { get; private set; }
        public string Name { get; private set; }
        public object Value { get; set; }

        public static string NameOf(int id)
        {
            return id > 0 && id < names.Length ? names[id] : "Property" + id;
        }

        public static int IdOf(string name)
        {
            int i = Array.FindIndex(names, n => string.Equals(n, name, StringComparison.OrdinalIgnoreCase));
            return i > 0 ? i : 0;
        }
    }

    public enum HostAttributeType
    {
        String = 0,
        Int = 1,
        Float = 2,
        Bool = 3
    }

    /// <summary>A user attribute of a host device (name, value as text, type, read-only flag).</summary>
    public class HostAttribute : HostObject
    {
        public HostAttribute(HostDevice device, string name, HostAttributeType type)
            : base(HostClass.NreApiAttribute)
        {
            Device = device;
            Name = name;
            Type = type;
        }

        public HostDevice Device { get; private set; }
        public string Name { get; private set; }
        public HostAttributeType Type { get; set; }
        public bool ReadOnly { get; set; }
        public virtual string Value { get; set; }
        /// <summary>Kept for the session only, not saved with the project.</summary>
        public bool Transient { get; set; }
    }

    /// <summary>Every device's built-in "Name" attribute: the device name.</summary>
    public class HostNameAttribute : HostAttribute
    {
        public HostNameAttribute(HostDevice device) : base(device, "Name", HostAttributeType.String) { }
        public override string Value { get { return Device.Name; } set { Device.Name = value; } }
    }

    /// <summary>Valid flag and quantity limits the host keeps for an option (ElterixErrorPreventionData).</summary>
    public class HostErrorPrevention
    {
        public HostErrorPrevention()
        {
            IsValid = true;
            MaximumQuantity = -1;
            MinimumQuantity = -1;
        }

        public bool IsValid { get; set; }
        public int MaximumQuantity { get; set; }
        public int MinimumQuantity { get; set; }
    }
}

namespace Host
{
    /// <summary>An option the engine offers for a device (ElterixAction): a library item and its limits.</summary>
    public class HostAction : HostObject
    {
        public HostAction(LibraryEntry item) : base(HostClass.NXIBase)
        {
            Item = item;
            ErrorPrevention = new HostErrorPrevention();
        }

        public LibraryEntry Item { get; private set; }
        public HostErrorPrevention ErrorPrevention { get; private set; }
        /// <summary>The device the item would be attached to, and the option classes leading to it.</summary>
        public HostDevice Parent { get; set; }
        public List<int> ItemPath { get; set; }
        /// <summary>The rules that turned the option down, and the messages they gave.</summary>
        public List<string> FailedRules { get; } = new List<string>();
        public List<string> Errors { get; set; } = new List<string>();
    }
}
