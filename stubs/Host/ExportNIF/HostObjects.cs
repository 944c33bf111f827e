// Stand-in for the running host as ExportNIF (050) reaches it through COM (NeteditLib.NApplication and the
// NXDBIntfLib objects): the project the host stand-in has open, its drawings and sub-drawings, and on each page its
// devices (each with its name as its label), the links between them, its texts and the shortcut shapes of its
// sub-drawings. The host itself is not here; the project file it would have open is named by NETEDIT_PROJECT when the
// tool runs as its own process. Pages and places come from that file as ImportNIF's stand-in writes it (a drawing's
// Parent, Width and Height in millimetres; X, Y, SizeX and SizeY of devices, texts and shortcuts); a device without
// a place is laid out on a grid. Drawing IDs are numbers, as the NIF's UID fields keep them. A shape's picture is
// exported as a PNG image of a box with its name.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;
using Host;
using NXDBIntfLib;

namespace NeteditLib
{
    /// <summary>
    /// Builds the object tree once, when ActiveProject is first read: HostApplication wraps the
    /// project NativeHost holds, or else loads the file NETEDIT_PROJECT names, and
    /// HostProjectObject pairs each drawing with the file's Drawing element at the same position,
    /// then hangs each drawing under the first other drawing its Parent attribute names. Each
    /// HostDrawingObject keeps its shapes in one list, in this order: device boxes with a label
    /// below, a path for each link taken at its From port and kept only when both ends are on that
    /// page, texts, then shortcuts AddChild appends. Only the foreground layer returns them.
    /// </summary>
    public class HostApplication : NApplication, NGUI
    {
        private readonly HostProject project;
        private HostProjectObject active;

        public HostApplication()
        {
            project = NativeHost.Project;
            string path = Environment.GetEnvironmentVariable("NETEDIT_PROJECT");
            if (project == null && !string.IsNullOrEmpty(path))
                project = HostProject.Load(path, DeviceLibrary.LoadDefault());
        }

        public NDatabase Database { get { return project == null ? null : new HostDatabase(); } }
        public NGUI GUI { get { return this; } }
        public NProject ActiveProject { get { return project == null ? null : active ?? (active = new HostProjectObject(project)); } }
        public NCollection GetSelectedDevices() { return new ShapeCollection(Enumerable.Empty<object>()); }
        public void ActionEnd() { }

        // The host's console and progress bar: messages go to standard output.
        public void Enable(int bEnable) { }
        public void PrintMessage(string message, int type) { Console.WriteLine(message); }
        public void PrintProgressMessage(string message) { Console.WriteLine(message); }
        public void StartProgressBar() { }
        public void SetProgressRange(int lower, int upper, int step) { }
        public void StepProgressBar() { }
        public void EndProgressBar() { }
    }

    internal class HostDatabase : NDatabase { }
}

namespace NXDBIntfLib
{
    internal class ShapeCollection : NCollection
    {
        private readonly List<object> items;
        public ShapeCollection(IEnumerable<object> items) { this.items = items.ToList(); }
        public int Count { get { return items.Count; } }
        public object Item(ref object index) { return items[Convert.ToInt32(index)]; }
        public IEnumerator GetEnumerator() { return items.GetEnumerator(); }
    }

    internal class HostProjectObject : NProject
    {
        private readonly List<HostDrawingObject> drawings;

        public HostProjectObject(HostProject project)
        {
            Name = project.Name;
            // The project file's Drawing elements, in the order HostProject.Load made the drawings.
            List<XElement> pages = System.IO.File.Exists(project.FilePath ?? "")
                ? XDocument.Load(project.FilePath).Root.Elements("Drawing").ToList() : new List<XElement>();
            drawings = project.Drawings.Select((d, i) => new HostDrawingObject(d, i, i < pages.Count ? pages[i] : new XElement("Drawing"))).ToList();
            foreach (HostDrawingObject d in drawings)
            {
                HostDrawingObject parent = drawings.FirstOrDefault(p => p != d && p.Name == (string)d.Page.Attribute("Parent"));
                if (parent != null)
                    parent.AddChild(d);
            }
        }

        public string Name { get; private set; }
        public NDrawing ActiveDrawing { get { return drawings.FirstOrDefault(d => d.Parent == null); } }
        public NCollection this[int bRecursive] { get { return new ShapeCollection(drawings.Where(d => d.Parent == null || bRecursive != 0)); } }
    }

    internal class HostDrawingObject : NDrawing, NObject, NSize
    {
        private readonly List<HostShape> shapes = new List<HostShape>();
        private readonly List<HostDrawingObject> children = new List<HostDrawingObject>();

        public HostDrawingObject(HostDrawing drawing, int index, XElement page)
        {
            Name = drawing.Name;
            Page = page;
            UniqueID = (index + 1).ToString(CultureInfo.InvariantCulture);
            cx = ((double?)page.Attribute("Width") ?? 297) * 10;
            cy = ((double?)page.Attribute("Height") ?? 210) * 10;
            Picture = new Indexed<viewID, NPicture>(v => new HostPicture("Sub-Drawing"));
            var byDevice = new Dictionary<HostDevice, HostShape>();
            List<XElement> places = page.Elements("Device").ToList();
            int n = 0;
            foreach (HostDevice d in drawing.Root.Sons)
            {
                XElement place = places.FirstOrDefault(x => (string)x.Attribute("Name") == d.Name);
                var shape = Place(new HostShape(new HostDeviceObject(d)), place, 40 + 60 * (n % 4), 40 + 50 * (n / 4), 40, 30);
                shape.Children.Add(new HostTextShape(d.Name, shape.CenterX, shape.CenterY + shape.Height / 2 + 4));
                byDevice[d] = shape;
                shapes.Add(shape);
                n++;
            }
            foreach (HostDevice d in drawing.Root.Sons)
                foreach (HostPort port in d.Ports.Where(p => p.Link != null && p.Link.From == p))
                {
                    HostShape to;
                    if (byDevice.TryGetValue(port.Link.To.Device, out to))
                        shapes.Add(new HostPathShape(port.Link, byDevice[d], to));
                }
            foreach (XElement text in page.Elements("Text"))
                shapes.Add(Place(new HostTextShape((string)text.Attribute("Value") ?? "", 0, 0), text, 0, 0, 60, 8));
            Shapes = new Indexed<layerType, NCollection>(layer => new ShapeCollection(layer == layerType.FOREGROUND_LAYER ? shapes : new List<HostShape>()));
        }

        private static HostShape Place(HostShape shape, XElement place, double x, double y, double width, double height)
        {
            Func<string, double, double> get = (name, value) => place == null ? value : (double?)place.Attribute(name) ?? value;
            shape.CenterX = get("X", x); shape.CenterY = get("Y", y); shape.Width = get("SizeX", width); shape.Height = get("SizeY", height);
            return shape;
        }

        /// <summary>A sub-drawing: its shortcut shape on this page, placed as the page's Shortcut element of that name says.</summary>
        internal void AddChild(HostDrawingObject child)
        {
            child.Parent = this;
            children.Add(child);
            XElement place = Page.Elements("Shortcut").FirstOrDefault(x => (string)x.Attribute("Name") == child.Name);
            shapes.Add(Place(new HostShape(child), place, 250, 180, 40, 30));
        }

        internal XElement Page { get; private set; }
        internal HostDrawingObject Parent { get; private set; }
        public string Name { get; private set; }
        public string FullName { get { return Name; } }
        public string UniqueID { get; private set; }
        public NSize PageSize { get { return this; } }
        public double cx { get; private set; }
        public double cy { get; private set; }
        public double DrawingScale { get { return 10; } }
        public Indexed<layerType, NCollection> Shapes { get; private set; }
        public NCollection this[int bRecursive] { get { return new ShapeCollection(children); } }
        public NCollection GetConstraints(constraintType type) { return new ShapeCollection(Enumerable.Empty<object>()); }
        public void Open() { }
        public Indexed<viewID, NPicture> Picture { get; private set; }
        NPicture INObject.get_Picture(viewID viewID) { return Picture[viewID]; }
        void INObject.set_Picture(viewID viewID, ref NPicture pVal) { }
    }

    internal class HostPoint : NPoint
    {
        public HostPoint(float x, float y) { this.x = x; this.y = y; }
        public float x { get; private set; }
        public float y { get; private set; }
    }

    /// <summary>A shape on a page: its centre and size in millimetres, its object, and the shapes inside it (a device's label).</summary>
    internal class HostShape : NShape, NRect
    {
        internal readonly List<HostShape> Children = new List<HostShape>();
        internal double CenterX, CenterY, Width, Height;

        public HostShape(NObject obj)
        {
            NObject = obj;
            Angle = new Indexed<rotationUnits, double>(u => 0.0);
        }
        public NObject NObject { get; private set; }
        public int IsComposite { get { return 0; } }
        public NRect Rect { get { return this; } }
        public double left { get { return CenterX - Width / 2; } }
        public double top { get { return CenterY - Height / 2; } }
        public double right { get { return CenterX + Width / 2; } }
        public double bottom { get { return CenterY + Height / 2; } }
        public NPoint Center { get { return new HostPoint((float)CenterX, (float)CenterY); } }
        public NCollection this[shapeFilter filter]
        {
            get { return new ShapeCollection(Children.Where(c => (filter & (c is NTextShape ? shapeFilter.TEXT_SHAPES : shapeFilter.REGULAR_SHAPES)) != 0)); }
        }
        public Indexed<rotationUnits, double> Angle { get; private set; }
        double IShape.get_Angle(rotationUnits units) { return 0.0; }
        public virtual string XML { get { return "<shape/>"; } }
        public int Visible { get { return -1; } }

        /// <summary>Writes the shape's picture: a box with its object's name (a PNG image; the host writes a metafile).</summary>
        public int Export(string fileName, shapeFilter filter)
        {
            using (var picture = new Bitmap(Math.Max(8, (int)(Width * 4)), Math.Max(8, (int)(Height * 4))))
            using (Graphics g = Graphics.FromImage(picture))
            {
                g.Clear(Color.White);
                g.DrawRectangle(Pens.Black, 0, 0, picture.Width - 1, picture.Height - 1);
                if (NObject != null)
                    g.DrawString(NObject.Name, SystemFonts.DefaultFont, Brushes.Black, 2, 2);
                picture.Save(fileName, ImageFormat.Png);
            }
            return 0;
        }
        public string Constraints { get { return ""; } }
    }

    internal class HostTextShape : HostShape, NTextShape
    {
        public HostTextShape(string text, double x, double y) : base(null)
        {
            Text = text; CenterX = x; CenterY = y; Width = Math.Max(10, text.Length * 2.5); Height = 5;
        }
        public string Text { get; private set; }
    }

    internal class HostPathShape : HostShape, NPathShape
    {
        public HostPathShape(HostLink link, HostShape from, HostShape to) : base(new HostLinkObject(link))
        {
            Connect1 = from; Connect2 = to;
            CenterX = (from.CenterX + to.CenterX) / 2; CenterY = (from.CenterY + to.CenterY) / 2;
            Points = new ShapeCollection(new object[] { from.Center, to.Center });
        }
        public NShape Connect1 { get; private set; }
        public NShape Connect2 { get; private set; }
        public NCollection Points { get; private set; }
        public int Color { get { return 0; } }
        public int Style { get { return 0; } }
        public int Thickness { get { return 1; } }
        public override string XML { get { return "<path><line linePattern=\"PS_SOLID\" lineWeight=\"1\" color=\"0\"/></path>"; } }
    }

    internal class HostPicture : NPicture
    {
        public HostPicture(string name) { Name = name; }
        public string Name { get; private set; }
    }

    internal class HostLinkObject : NObject, NLink
    {
        private readonly HostLink link;
        public HostLinkObject(HostLink link)
        {
            this.link = link;
            Picture = new Indexed<viewID, NPicture>(v => null);
        }
        public string Name { get { return link.From.Device.Name + "/" + link.From.Name + " - " + link.To.Device.Name + "/" + link.To.Name; } }
        public string UniqueID { get { return "LNK-" + link.GetHashCode(); } }
        public Indexed<viewID, NPicture> Picture { get; private set; }
        NPicture INObject.get_Picture(viewID viewID) { return null; }
        void INObject.set_Picture(viewID viewID, ref NPicture pVal) { }
    }

    internal class HostDeviceObject : NDevice
    {
        private readonly HostDevice device;
        public HostDeviceObject(HostDevice device)
        {
            this.device = device;
            Picture = new Indexed<viewID, NPicture>(v => new HostPicture(device.Entry == null ? device.Name : device.Entry.CatalogNumber));
            DeviceDefinition = new Indexed<int, NDevice>(bLib => device.Entry == null ? null : new HostLibraryDevice(device.Entry));
        }
        public string UniqueID { get { return "DEV-" + device.Index; } }
        public string Name { get { return device.Name; } set { device.Name = value; } }
        public NCollection this[int bRecursive] { get { return new ShapeCollection(device.Attributes.Cast<object>()); } }
        public viewID ActiveView { get; set; }
        public Indexed<int, NDevice> DeviceDefinition { get; private set; }
        NDevice IDevice.get_DeviceDefinition(int bLib) { return DeviceDefinition[bLib]; }
        public deviceFilter PlatformType { get { return deviceFilter.STANDALONE_TYPE; } }
        public int IsBundle { get { return 0; } }
        public int GetHiddenFlag(short HiddenFlag) { return 0; }
        public int IsPreConfig { get { return 0; } }
        public Indexed<viewID, NPicture> Picture { get; private set; }
        NPicture INObject.get_Picture(viewID viewID) { return Picture[viewID]; }
        void INObject.set_Picture(viewID viewID, ref NPicture pVal) { }
    }

    /// <summary>A device type of the host's library (a device's definition): its library name.</summary>
    internal class HostLibraryDevice : NDevice
    {
        private readonly LibraryEntry entry;
        public HostLibraryDevice(LibraryEntry entry)
        {
            this.entry = entry;
            Picture = new Indexed<viewID, NPicture>(v => new HostPicture(entry.CatalogNumber));
            DeviceDefinition = new Indexed<int, NDevice>(bLib => this);
        }
        public string UniqueID { get { return "LIB-" + entry.ProductId; } }
        public string Name { get { return entry.Name; } set { } }
        public NCollection this[int bRecursive] { get { return new ShapeCollection(Enumerable.Empty<object>()); } }
        public viewID ActiveView { get; set; }
        public Indexed<int, NDevice> DeviceDefinition { get; private set; }
        NDevice IDevice.get_DeviceDefinition(int bLib) { return this; }
        public deviceFilter PlatformType { get { return deviceFilter.STANDALONE_TYPE; } }
        public int IsBundle { get { return 0; } }
        public int GetHiddenFlag(short HiddenFlag) { return 0; }
        public int IsPreConfig { get { return 0; } }
        public Indexed<viewID, NPicture> Picture { get; private set; }
        NPicture INObject.get_Picture(viewID viewID) { return Picture[viewID]; }
        void INObject.set_Picture(viewID viewID, ref NPicture pVal) { }
    }
}
