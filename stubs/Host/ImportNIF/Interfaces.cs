// Stand-in for the host's COM type libraries NXDBIntfLib and NeteditLib as ImportNIF (088) calls them: the coclass
// interfaces, declared plainly (Mono has no COM) over the part's own embedded IShape and enums, with the calls that
// build a project: drawings and sub-drawings, devices from the library or user-made, pictures, labels and links.
using System.Collections;
using System.Runtime.InteropServices;

namespace NXDBIntfLib
{
    public interface IBaseObject { }
    public interface NObject : IBaseObject
    {
        string Name { get; set; }
    }
    public interface NShape : IShape
    {
        /// <summary>The device, link or subnet the shape draws; null for a picture or a text.</summary>
        NObject NObject { get; }
    }
    public interface NTextShape : NShape
    {
        string Text { get; set; }
        double Angle { get; set; }
    }
    public interface NPathShape : NShape
    {
        NShape Connect1 { get; }
        NShape Connect2 { get; }
        /// <summary>Moves the end of the path that is glued to the shape to the point.</summary>
        void MoveConnectionPoint(ref NShape shape, int x, int y);
    }
    public interface NPoint
    {
        float x { get; }
        float y { get; }
    }
    public interface NSize
    {
        double cx { get; }
        double cy { get; }
    }
    public interface NCollection : IEnumerable
    {
        int Count { get; }
        object Item(ref object index);
    }
    public interface NDevice : NObject
    {
        NShape Shape { get; }
        viewID ActiveView { get; set; }
        /// <summary>Attaches a new device made from the library device inside this one; null when it does not fit.</summary>
        object AttachDevice(ref NDevice libraryDevice);
    }
    public interface NSubnet : NObject
    {
        NShape Shape { get; }
    }
    public interface NLink : NObject
    {
        NPathShape Shape { get; }
    }
    public interface NDrawing : IBaseObject
    {
        string Name { get; }
        /// <summary>Page size in tenths of a millimetre.</summary>
        NSize PageSize { get; }
        /// <summary>The shapes of a layer.</summary>
        NCollection this[layerType layer] { get; }
        /// <summary>Page size in millimetres.</summary>
        void SetPageSize(double width, double height);
        void Open();
        /// <summary>A new drawing under this one; its shortcut shape is the last on this drawing's foreground.</summary>
        NDrawing CreateSubDrawing(string name);
        object CreatePictureShape(string fileName);
        NDevice CreateUserDevice(string name, string fileName);
        NDevice CreateDevice(ref NDevice libraryDevice);
        NDevice HitDevice(double x, double y);
        int AddSubnet(ref NSubnet subnet);
        NTextShape CreateTextShape(string text);
    }
    public interface NProject : IBaseObject
    {
        string Name { get; }
        /// <summary>The project's top drawings (VB: Drawings(0)).</summary>
        NCollection this[int bRecursive] { get; }
        NDrawing CreateDrawing(string name);
        NSubnet CreateSubnet(string address, string mask);
        /// <summary>Links two devices through a free port of each, drawn on the page of the first; null when either has none.</summary>
        NLink CreateLink(ref NDevice device1, ref NDevice device2);
    }
    /// <summary>The host's library database: its devices and components by name.</summary>
    public interface NDatabase : IBaseObject
    {
        NCollection Devices { get; }
        NCollection Components { get; }
    }
}
namespace NeteditLib
{
    public interface NGUI
    {
        void Enable(int bEnable);
        void PrintMessage(string message, int type = 0);
        void PrintProgressMessage(string message);
        void EndProgressBar();
    }
    /// <summary>`new NApplication()` makes the stand-in application (the coclass) on the host's open project.</summary>
    [ComImport, Guid("6A1B0C51-2E7A-4E43-9F63-6E5D1A2B3C40"), CoClass(typeof(ImportApplication))]
    public interface NApplication
    {
        NXDBIntfLib.NDatabase Database { get; }
        NGUI GUI { get; }
        NXDBIntfLib.NProject ActiveProject { get; }
        NXDBIntfLib.NProject CreateProject(string name);
        /// <summary>Adds a device type of its own picture to the user's library (My Library).</summary>
        NXDBIntfLib.NDevice CreateUserDevice(string name, string fileName, string folder, ref NXDBIntfLib.NDrawing drawing, object a5, object a6, object a7, object a8, object a9, object a10, object a11, int bStencil);
        /// <summary>Ends the user action: the host keeps the project (the stand-in writes its file).</summary>
        void ActionEnd();
    }
}
