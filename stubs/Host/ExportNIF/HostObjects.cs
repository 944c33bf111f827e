// Stand-in for the running host as ExportNIF (050) reaches it through COM (NeteditLib.NApplication and the
// NXDBIntfLib objects): the project the host stand-in has open, its drawings, devices and links as shapes.
// The host itself is not here; the project file it would have open is named by NETEDIT_PROJECT when the
// tool runs as its own process. Devices are laid out on a grid (the host stand-in keeps no geometry).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Host;
using NXDBIntfLib;

namespace NeteditLib
{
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
            drawings = project.Drawings.Select((d, i) => new HostDrawingObject(d, i)).ToList();
        }
        public string Name { get; private set; }
        public NDrawing ActiveDrawing { get { return drawings.FirstOrDefault(); } }
        public NCollection this[int bRecursive] { get { return new ShapeCollection(drawings); } }
    }

    internal class HostDrawingObject : NDrawing, NSize
    {
        private readonly List<HostShape> shapes = new List<HostShape>();

        public HostDrawingObject(HostDrawing drawing, int index)
        {
            Name = drawing.Name;
            UniqueID = "DRW-" + (index + 1);
            var byDevice = new Dictionary<HostDevice, HostShape>();
            int n = 0;
            foreach (HostDevice d in drawing.Root.Sons)
            {
                var shape = new HostShape(new HostDeviceObject(d), 100 + 150 * (n % 5), 100 + 120 * (n / 5));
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
            Shapes = new Indexed<layerType, NCollection>(layer => new ShapeCollection(layer == layerType.FOREGROUND_LAYER ? shapes : new List<HostShape>()));
        }

        public string Name { get; private set; }
        public string FullName { get { return Name; } }
        public string UniqueID { get; private set; }
        public NSize PageSize { get { return this; } }
        public double cx { get { return 2970; } }
        public double cy { get { return 2100; } }
        public double DrawingScale { get { return 10; } }
        public Indexed<layerType, NCollection> Shapes { get; private set; }
        public NCollection this[int bRecursive] { get { return new ShapeCollection(Enumerable.Empty<object>()); } }
        public NCollection GetConstraints(constraintType type) { return new ShapeCollection(Enumerable.Empty<object>()); }
        public void Open() { }
    }

    internal class HostPoint : NPoint
    {
        public HostPoint(float x, float y) { this.x = x; this.y = y; }
        public float x { get; private set; }
        public float y { get; private set; }
    }

    internal class HostShape : NShape, NRect
    {
        private readonly float cx, cy;
        public HostShape(NObject obj, float cx, float cy)
        {
            NObject = obj; this.cx = cx; this.cy = cy;
            Angle = new Indexed<rotationUnits, double>(u => 0.0);
        }
        public NObject NObject { get; private set; }
        public int IsComposite { get { return 0; } }
        public NRect Rect { get { return this; } }
        public double left { get { return cx - 40; } }
        public double top { get { return cy - 30; } }
        public double right { get { return cx + 40; } }
        public double bottom { get { return cy + 30; } }
        public NPoint Center { get { return new HostPoint(cx, cy); } }
        public NCollection this[shapeFilter filter] { get { return new ShapeCollection(Enumerable.Empty<object>()); } }
        public Indexed<rotationUnits, double> Angle { get; private set; }
        double IShape.get_Angle(rotationUnits units) { return 0.0; }
        public virtual string XML { get { return "<shape/>"; } }
        public int Visible { get { return -1; } }
        public int Export(string fileName, shapeFilter filter) { return 0; }
        public string Constraints { get { return ""; } }
    }

    internal class HostPathShape : HostShape, NPathShape
    {
        public HostPathShape(HostLink link, HostShape from, HostShape to)
            : base(new HostLinkObject(link), (from.Center.x + to.Center.x) / 2, (from.Center.y + to.Center.y) / 2)
        {
            Connect1 = from; Connect2 = to;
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
            DeviceDefinition = new Indexed<int, NDevice>(bLib => this);
        }
        public string UniqueID { get { return "DEV-" + device.Index; } }
        public string Name { get { return device.Name; } set { device.Name = value; } }
        public NCollection this[int bRecursive] { get { return new ShapeCollection(device.Attributes.Cast<object>()); } }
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
