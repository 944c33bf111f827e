// Stand-in for the running host as ImportNIF (088) reaches it through COM (NeteditLib.NApplication and the
// NXDBIntfLib objects): the project the host has open, or the one the import creates, its drawings, devices made
// from the host's device library (DeviceLibrary.txt), pictures, labels and links, kept as managed objects. The host
// itself is not here: the project file it would have open is named by NETEDIT_PROJECT when the tool runs as its own
// process, and when the import ends its action (ActionEnd) the project is written to that file, in the form
// HostProject.Load reads, with each shape's place on its page.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;
using Host;
using NXDBIntfLib;

namespace NeteditLib
{
    public class ImportApplication : NApplication, NGUI
    {
        private readonly string path = Environment.GetEnvironmentVariable("NETEDIT_PROJECT");
        private readonly DeviceLibrary library;
        private HostProject project;
        private ProjectObject active;

        /// <summary>The application the last `new NApplication()` made (components are attached through its library).</summary>
        internal static ImportApplication Current { get; private set; }

        public ImportApplication()
        {
            project = NativeHost.Project;
            if (project == null && !string.IsNullOrEmpty(path) && System.IO.File.Exists(path))
                project = HostProject.Load(path, DeviceLibrary.LoadDefault());
            library = project != null ? project.Library : DeviceLibrary.LoadDefault();
            Current = this;
        }

        internal DeviceLibrary Library { get { return library; } }

        public NDatabase Database { get { return new LibraryDatabase(this); } }
        public NGUI GUI { get { return this; } }
        public NProject ActiveProject { get { return project == null ? null : active ?? (active = new ProjectObject(project, this)); } }

        public NProject CreateProject(string name)
        {
            project = new HostProject(name, library) { FilePath = path };
            active = null;
            return ActiveProject;
        }

        public NDevice CreateUserDevice(string name, string fileName, string folder, ref NDrawing drawing, object a5, object a6, object a7, object a8, object a9, object a10, object a11, int bStencil)
        {
            return new LibraryDeviceObject(UserEntry(name), fileName);
        }

        /// <summary>A device type of the user's own library (My Library), made once per name.</summary>
        internal LibraryEntry UserEntry(string name)
        {
            LibraryEntry entry = library.Entries.FirstOrDefault(e => e.Vendor == "My Library" && e.Name == name);
            if (entry == null)
            {
                entry = new LibraryEntry { ProductId = library.Entries.Max(e => e.ProductId) + 1, Name = name, Vendor = "My Library", CatalogNumber = name, Ports = new List<string>() };
                library.Entries.Add(entry);
            }
            return entry;
        }

        public void ActionEnd()
        {
            if (project != null && !string.IsNullOrEmpty(project.FilePath) && !project.ReadOnly && active != null)
                active.Save(project.FilePath);
        }

        // The host's console and progress bar: messages go to standard output.
        public void Enable(int bEnable) { }
        public void PrintMessage(string message, int type = 0) { Console.WriteLine(message); }
        public void PrintProgressMessage(string message) { Console.WriteLine(message); }
        public void EndProgressBar() { }
    }
}

namespace NXDBIntfLib
{
    internal class ShapeList : NCollection
    {
        private readonly IList items;
        public ShapeList(IList items) { this.items = items; }
        public int Count { get { return items.Count; } }
        public object Item(ref object index)
        {
            int i = Convert.ToInt32(index, CultureInfo.InvariantCulture);
            return i >= 0 && i < items.Count ? items[i] : null;
        }
        public IEnumerator GetEnumerator() { return items.GetEnumerator(); }
    }

    internal class LibraryDatabase : NDatabase
    {
        private readonly NeteditLib.ImportApplication app;
        public LibraryDatabase(NeteditLib.ImportApplication app) { this.app = app; }
        public NCollection Devices { get { return new LibraryList(app.Library); } }
        public NCollection Components { get { return new LibraryList(app.Library); } }
    }

    /// <summary>The library's device types; Item finds one by name or catalog number, or gives null.</summary>
    internal class LibraryList : NCollection
    {
        private readonly DeviceLibrary library;
        public LibraryList(DeviceLibrary library) { this.library = library; }
        public int Count { get { return library.Entries.Count; } }
        public object Item(ref object index)
        {
            LibraryEntry entry = index is string ? library.Find((string)index) : library.Find(Convert.ToInt32(index, CultureInfo.InvariantCulture));
            return entry == null ? null : new LibraryDeviceObject(entry, null);
        }
        public IEnumerator GetEnumerator() { return library.Entries.Select(e => new LibraryDeviceObject(e, null)).GetEnumerator(); }
    }

    internal class LibraryDeviceObject : NDevice
    {
        public LibraryDeviceObject(LibraryEntry entry, string picture) { Entry = entry; Picture = picture; }
        public LibraryEntry Entry { get; private set; }
        public string Picture { get; private set; }
        public string Name { get { return Entry.Name; } set { } }
        public NShape Shape { get { return null; } }
        public viewID ActiveView { get; set; }
        public object AttachDevice(ref NDevice libraryDevice) { return null; }
    }

    internal class ProjectObject : NProject
    {
        private readonly HostProject project;
        private readonly NeteditLib.ImportApplication app;
        internal readonly List<DrawingObject> All = new List<DrawingObject>();

        public ProjectObject(HostProject project, NeteditLib.ImportApplication app)
        {
            this.project = project;
            this.app = app;
            foreach (HostDrawing d in project.Drawings)
                All.Add(new DrawingObject(d, null, this));
        }

        internal HostProject Project { get { return project; } }
        internal NeteditLib.ImportApplication App { get { return app; } }
        public string Name { get { return project.Name; } }
        public NCollection this[int bRecursive] { get { return new ShapeList(All.Where(d => d.Parent == null || bRecursive != 0).ToList()); } }

        public NDrawing CreateDrawing(string name)
        {
            DrawingObject d = new DrawingObject(project.AddDrawing(name), null, this);
            All.Add(d);
            return d;
        }

        public NSubnet CreateSubnet(string address, string mask) { return new SubnetObject(address, mask); }

        public NLink CreateLink(ref NDevice device1, ref NDevice device2)
        {
            DeviceObject d1 = device1 as DeviceObject, d2 = device2 as DeviceObject;
            if (d1 == null || d2 == null || d1 == d2) return null;
            HostPort p1 = d1.Device.Ports.FirstOrDefault(p => p.Link == null), p2 = d2.Device.Ports.FirstOrDefault(p => p.Link == null);
            HostLink link = project.Link(p1, p2);
            if (link == null) return null;
            LinkObject obj = new LinkObject(link);
            obj.Shape = ((ShapeObject)d1.Shape).Drawing.Add(new PathShape(obj, d1.Shape, d2.Shape));
            return obj;
        }


        /// <summary>Writes the project as HostProject.Load reads it, each shape with its place on the page (millimetres).</summary>
        internal void Save(string file)
        {
            var root = new XElement("Project", new XAttribute("Name", project.Name));
            foreach (DrawingObject d in All)
            {
                var x = new XElement("Drawing", new XAttribute("Name", d.Name), new XAttribute("Width", d.cx / 10), new XAttribute("Height", d.cy / 10));
                if (d.Parent != null) x.Add(new XAttribute("Parent", d.Parent.Name));
                List<ShapeObject> shapes = d.Layers.SelectMany(l => l).ToList();
                foreach (HostDevice device in d.Drawing.Root.Sons)
                    x.Add(DeviceElement(device, shapes.FirstOrDefault(s => s.NObject is DeviceObject && ((DeviceObject)s.NObject).Device == device)));
                foreach (ShapeObject s in shapes)
                {
                    if (s.NObject is DeviceObject)
                        continue;
                    else if (s is TextShape)
                        x.Add(new XElement("Text", new XAttribute("Value", ((TextShape)s).Text), Place(s)));
                    else if (!(s is PathShape) && !(s.NObject is SubnetObject))
                        x.Add(new XElement(s.Target != null ? "Shortcut" : "Picture", new XAttribute("Name", s.Target != null ? s.Target.Name : s.Picture ?? ""), Place(s)));
                }
                root.Add(x);
            }
            foreach (HostLink l in project.Links)
                root.Add(new XElement("Link", new XAttribute("From", l.From.Device.Name + "/" + l.From.Name), new XAttribute("To", l.To.Device.Name + "/" + l.To.Name)));
            new XDocument(root).Save(file);
        }

        private static XElement DeviceElement(HostDevice device, ShapeObject shape)
        {
            var x = new XElement("Device", new XAttribute("Product", device.Entry.CatalogNumber), new XAttribute("Name", device.Name));
            if (shape != null) x.Add(Place(shape));
            foreach (HostAttribute a in device.Attributes)
                x.Add(new XElement("Attribute", new XAttribute("Name", a.Name), new XAttribute("Value", a.Value ?? "")));
            foreach (HostDevice son in device.Sons)
                x.Add(DeviceElement(son, null));
            return x;
        }

        private static object[] Place(ShapeObject s)
        {
            Func<double, string> f = v => v.ToString("0.##", CultureInfo.InvariantCulture);
            return new object[] { new XAttribute("X", f(s.PinX)), new XAttribute("Y", f(s.PinY)), new XAttribute("SizeX", f(s.Width)), new XAttribute("SizeY", f(s.Height)) };
        }
    }

    internal class DrawingObject : NDrawing, NSize
    {
        internal readonly List<ShapeObject>[] Layers = { new List<ShapeObject>(), new List<ShapeObject>() };

        public DrawingObject(HostDrawing drawing, DrawingObject parent, ProjectObject project)
        {
            Drawing = drawing; Parent = parent; Owner = project;
            cx = 2970; cy = 2100;
        }

        internal HostDrawing Drawing { get; private set; }
        internal DrawingObject Parent { get; private set; }
        internal ProjectObject Owner { get; private set; }
        public string Name { get { return Drawing.Name; } }
        public NSize PageSize { get { return this; } }
        public double cx { get; private set; }
        public double cy { get; private set; }
        public NCollection this[layerType layer] { get { return new ShapeList(Layers[(int)layer]); } }
        public void SetPageSize(double width, double height) { cx = width * 10; cy = height * 10; }
        public void Open() { }

        internal T Add<T>(T shape) where T : ShapeObject
        {
            shape.Drawing = this;
            Layers[(int)layerType.FOREGROUND_LAYER].Add(shape);
            return shape;
        }

        public NDrawing CreateSubDrawing(string name)
        {
            DrawingObject child = new DrawingObject(Owner.Project.AddDrawing(name), this, Owner);
            Owner.All.Add(child);
            Add(new ShapeObject(null)).Target = child;
            return child;
        }

        public object CreatePictureShape(string fileName) { return Add(new ShapeObject(null) { Picture = fileName }); }

        public NDevice CreateUserDevice(string name, string fileName)
        {
            return Place(Owner.App.UserEntry(name), fileName);
        }

        public NDevice CreateDevice(ref NDevice libraryDevice)
        {
            LibraryDeviceObject lib = libraryDevice as LibraryDeviceObject;
            return lib == null ? null : Place(lib.Entry, lib.Picture);
        }

        /// <summary>A new device on the page; the host names it after its type, numbered when the name is taken.</summary>
        private NDevice Place(LibraryEntry entry, string picture)
        {
            HostDevice device = Drawing.Root.Attach(entry);
            int taken = Owner.Project.Devices.Count(d => d != device && d.Name.StartsWith(entry.Name, StringComparison.Ordinal));
            if (taken > 0) device.Name = entry.Name + " " + (taken + 1);
            DeviceObject obj = new DeviceObject(device);
            obj.Shape = Add(new ShapeObject(obj) { Picture = picture });
            return obj;
        }

        public NDevice HitDevice(double x, double y)
        {
            ShapeObject hit = Layers.SelectMany(l => l).LastOrDefault(s => s.NObject is DeviceObject && s.Contains(x, y));
            return hit == null ? null : (NDevice)hit.NObject;
        }

        public int AddSubnet(ref NSubnet subnet)
        {
            SubnetObject s = subnet as SubnetObject;
            if (s == null) return 0;
            s.Shape = Add(new ShapeObject(s));
            return 1;
        }

        public NTextShape CreateTextShape(string text) { return Add(new TextShape { Text = text }); }
    }

    internal class HostPoint : NPoint
    {
        public HostPoint(float x, float y) { this.x = x; this.y = y; }
        public float x { get; private set; }
        public float y { get; private set; }
    }

    /// <summary>A shape on a page: its size and centre in millimetres, its picture or the drawing it leads to.</summary>
    internal class ShapeObject : NShape
    {
        public ShapeObject(NObject obj) { NObject = obj; }
        public NObject NObject { get; private set; }
        internal DrawingObject Drawing { get; set; }
        internal string Picture { get; set; }
        internal DrawingObject Target { get; set; }
        internal double Width, Height, PinX, PinY;

        public void SetPosition(double width, double height, double pinX, double pinY, measurementUnits units = measurementUnits.UNITS_OF_MILLIMETERS)
        {
            double mm = units == measurementUnits.UNITS_OF_INCHES ? 25.4 : units == measurementUnits.UNITS_OF_CENTIMETERS ? 10 : units == measurementUnits.UNITS_OF_METERS ? 1000 : units == measurementUnits.UNITS_OF_POINTS ? 25.4 / 72 : 1;
            Width = width * mm; Height = height * mm; PinX = pinX * mm; PinY = pinY * mm;
        }

        internal bool Contains(double x, double y)
        {
            return Math.Abs(x - PinX) <= Width / 2 && Math.Abs(y - PinY) <= Height / 2;
        }

        public NPoint Center { get { return new HostPoint((float)PinX, (float)PinY); } }
        public NCollection this[shapeFilter filter = shapeFilter.ALL_SHAPES] { get { return new ShapeList(new List<ShapeObject>()); } }

        public void MoveToBack() { SetZOrder(0); }

        public int SetZOrder(int index)
        {
            List<ShapeObject> layer = Drawing == null ? null : Drawing.Layers.FirstOrDefault(l => l.Contains(this));
            if (layer == null) return 0;
            layer.Remove(this);
            layer.Insert(Math.Max(0, Math.Min(index, layer.Count)), this);
            return index;
        }
    }

    internal class TextShape : ShapeObject, NTextShape
    {
        public TextShape() : base(null) { }
        public string Text { get; set; }
        public double Angle { get; set; }
    }

    internal class PathShape : ShapeObject, NPathShape
    {
        internal readonly float[] Ends = new float[4];

        public PathShape(NObject link, NShape from, NShape to) : base(link)
        {
            Connect1 = from; Connect2 = to;
            Ends[0] = from.Center.x; Ends[1] = from.Center.y; Ends[2] = to.Center.x; Ends[3] = to.Center.y;
        }

        public NShape Connect1 { get; private set; }
        public NShape Connect2 { get; private set; }

        public void MoveConnectionPoint(ref NShape shape, int x, int y)
        {
            int end = shape == Connect1 ? 0 : shape == Connect2 ? 2 : -1;
            if (end < 0) return;
            Ends[end] = x; Ends[end + 1] = y;
        }
    }

    internal class DeviceObject : NDevice
    {
        public DeviceObject(HostDevice device) { Device = device; }
        internal HostDevice Device { get; private set; }
        public string Name { get { return Device.Name; } set { Device.Name = value; } }
        public NShape Shape { get; internal set; }
        public viewID ActiveView { get; set; }

        public object AttachDevice(ref NDevice libraryDevice)
        {
            LibraryDeviceObject lib = libraryDevice as LibraryDeviceObject;
            return lib == null ? null : new DeviceObject(Device.Attach(lib.Entry));
        }
    }

    internal class LinkObject : NLink
    {
        public LinkObject(HostLink link) { Link = link; }
        internal HostLink Link { get; private set; }
        public string Name
        {
            get { return Link.From.Device.Name + "/" + Link.From.Name + " - " + Link.To.Device.Name + "/" + Link.To.Name; }
            set { Link.Description = value; }
        }
        public NPathShape Shape { get; internal set; }
    }

    internal class SubnetObject : NSubnet
    {
        public SubnetObject(string address, string mask) { Name = address + "/" + mask; }
        public string Name { get; set; }
        public NShape Shape { get; internal set; }
    }

    /// <summary>
    /// A component (blade) read from the NIF, to be attached inside the chassis drawn under its centre once every
    /// device of the drawing exists.
    /// </summary>
    public class ComponentForChassis
    {
        public string VisioName { get; private set; }
        public string LibraryName { get; private set; }
        public float PosX { get; private set; }
        public float PosY { get; private set; }
        public float SizeToX { get; private set; }
        public float SizeToY { get; private set; }
        public int GetDeviceId { get; private set; }
        public int ShapeID { get; private set; }

        public void CreateComponent(ref string libraryName, float posX, float posY, float sizeX, float sizeY, int deviceId, int shapeId, string visioName)
        {
            LibraryName = libraryName; PosX = posX; PosY = posY; SizeToX = sizeX; SizeToY = sizeY;
            GetDeviceId = deviceId; ShapeID = shapeId; VisioName = visioName;
        }

        /// <summary>True when a chassis lies under the component's centre and the component was attached inside it.</summary>
        public object DrawComponent(ref NDrawing drawing)
        {
            NDevice chassis = drawing.HitDevice(PosX, PosY);
            object name = LibraryName;
            NDevice component = chassis == null || NeteditLib.ImportApplication.Current == null ? null
                : (NDevice)NeteditLib.ImportApplication.Current.Database.Components.Item(ref name);
            return component != null && chassis.AttachDevice(ref component) != null;
        }
    }
}
